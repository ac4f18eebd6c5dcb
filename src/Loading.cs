/*
 * Shows a spinning loading screen while landmarks, NPCs and models are switched on and the XML,
 * bulletin, help and landmark-name data finish loading. Awake starts one timed coroutine per
 * object, and each one activates its object after 2 seconds and adds one to buildingcount. Update
 * reads the other singletons' load flags to speed up the spinner. Once every flag is set and all
 * 28 objects are active, it ends loading, starts the sound and disables itself.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour 
{
	public GameObject models, npc;

	/// <summary>
	/// These are assigned in the inspector, and since there is no l10 they are 26 objects.
	/// </summary>
	public GameObject l1, l2, l3, l4, l5, l6, l7, l8, l9, l11, l12,
						   l13, l14, l15, l16, l17, l18, l19, l20, l21,
						   l22, l23, l24, l25, l26, l27;
	/// <summary>
	/// Counts the activated objects: 26 landmarks plus npc and models make the 28 that Update waits
	/// for.
	/// </summary>
	private int buildingcount;



	[SerializeField]
	private Texture	loadingTexture1;
	
	[SerializeField]
	private Texture	loadingTexture2;
	
	[SerializeField]
	private Texture	loadingBG;

	[SerializeField]
	private Texture	BG;

	public bool loading = true;
	
	private static Loading _instance;
	public static Loading instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<Loading>();
				DontDestroyOnLoad (_instance.gameObject); 
			}
			return _instance;
		}
	}
	
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad (this); 
		}
		else
		{
			if (this != _instance)
			{  
				Destroy (this.gameObject);
			}
		}

		// All 28 coroutines wait the same 2 seconds, so the objects appear together.
		StartCoroutine(enableLandmark(2, l1));
		StartCoroutine(enableLandmark(2, l2));
		StartCoroutine(enableLandmark(2, l3));
		StartCoroutine(enableLandmark(2, l4));
		StartCoroutine(enableLandmark(2, l5));
		StartCoroutine(enableLandmark(2, l6));
		StartCoroutine(enableLandmark(2, l7));
		StartCoroutine(enableLandmark(2, l8));
		StartCoroutine(enableLandmark(2, l9));
		StartCoroutine(enableLandmark(2, l11));
		StartCoroutine(enableLandmark(2, l12));
		StartCoroutine(enableLandmark(2, l13));
		StartCoroutine(enableLandmark(2, l14));
		StartCoroutine(enableLandmark(2, l15));
		StartCoroutine(enableLandmark(2, l16));
		StartCoroutine(enableLandmark(2, l17));
		StartCoroutine(enableLandmark(2, l18));
		StartCoroutine(enableLandmark(2, l19));
		StartCoroutine(enableLandmark(2, l20));
		StartCoroutine(enableLandmark(2, l21));
		StartCoroutine(enableLandmark(2, l22));
		StartCoroutine(enableLandmark(2, l23));
		StartCoroutine(enableLandmark(2, l24));
		StartCoroutine(enableLandmark(2, l25));
		StartCoroutine(enableLandmark(2, l26));
		StartCoroutine(enableLandmark(2, l27));

		StartCoroutine(enableLandmark(2, npc));
		StartCoroutine(enableLandmark(2, models));
	}

	private float 	spinnerSize		= 50f;
	private float 	loadingBGSize	= 180f;
	[SerializeField]
	private float	rotAngle		= 90.0f;
	[SerializeField]
	private float	rotSpeed		= 300.0f;
	
	// Update is called once per frame
	void Update () 
	{
		//check if xml is loaded for switching textures
		if(XMLParser.instance.loadXML && !BulletinXMLParser.instance.loadBulletinXML)
		{
			// When the main XML is done but the bulletin is not, the spinner switches texture and
			// speeds up from 300 to 500 degrees per second.
			loadingTexture1 = loadingTexture2;
			rotSpeed = 500.0f;
		}

		if(GUILocator.instance.loadLandmarkNames)
		{
			rotSpeed = 1000.0f;
		}

		//loading complete
		if(XMLParser.instance.loadXML && BulletinXMLParser.instance.loadBulletinXML && GUIHelp.instance.loadHelpImages && GUILocator.instance.loadLandmarkNames)
		{
			if(buildingcount == 28)
			{
				loading = false; //disable loading screen
				SoundManager.instance.startPlaying = true;
				// Disabling the component stops its Update and OnGUI, so the loading screen is not
				// drawn again.
				this.enabled = false;
			}
		}
		else
		{
			// Until loading completes, the GUIManager display is hidden again every frame.
			GUIManager.instance.show = false;
			loading = true;
		}
		
		
		if(loading)
		{
			rotAngle 		+= rotSpeed * Time.deltaTime; // Rotate
		}
	}
	
	
	IEnumerator setActiveAfterSomeTime(int seconds)
	{
		loading = true; 
		yield return new WaitForSeconds(seconds);
		
		npc.SetActive (true);
	}

	IEnumerator enableLandmark(float seconds, GameObject game)
	{
		yield return new WaitForSeconds(seconds);
		game.SetActive (true);
		buildingcount++;
	}

	private void OnGUI()
	{		
		if(loading)
		{
			Vector2 pivot		= new Vector2((Screen.width / 2), (Screen.height / 2));
			
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BG);
			GUI.DrawTexture (new Rect ((Screen.width - loadingBGSize)/2, (Screen.height - loadingBGSize)/2, 
			                           loadingBGSize, loadingBGSize), loadingBG);	
			
			// rotAngle keeps growing, and the remainder keeps the pivot angle between 0 and 360;
			// for example, 725 becomes 5.
			GUIUtility.RotateAroundPivot(rotAngle % 360, pivot);
			GUI.DrawTexture (new Rect ((Screen.width - spinnerSize)/2, (Screen.height - spinnerSize)/2, 
			                           spinnerSize, spinnerSize), loadingTexture1);			
		}
	}
}
