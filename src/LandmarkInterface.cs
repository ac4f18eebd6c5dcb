/*
 * Draws a full-screen landmark info panel with OnGUI whenever isEnabled is set. The panel shows a
 * title and then either the description text or the landmark picture. displayOnOff sets the title,
 * text and visibility, and clicks on the prev and next buttons switch isNext between text and
 * picture. The close button hides the panel and re-enables the player by setting time scale to 1,
 * turning the GUIManager display back on and enabling the player's MouseLook and PlayerMovement.
 * One instance is kept across scene loads.
 */
using UnityEngine;

public class LandmarkInterface : MonoBehaviour 
{
	public GameObject Player;
	/// <summary>
	/// The panel size is read from the screen once, when the component is created, using integer
	/// halving: a 1920x1081 screen gives a width of 1820 and a height of 540 + 150 = 690.
	/// </summary>
	private float InfoHeight 	= Screen.height/2 + 150;
	private float InfoWidth 	= Screen.width - 100;
	private float InfoXpos 		= 50;
	private float InfoYpos 		= 100;

	private string LTitle;
	private string LDesc;
	private string virtualBELLAZO 	= "Virtual BELLAZO";
	private string	onlinecampustour	= "online campus tour";

	public bool isEnabled;
	public bool isNext;

	public Texture2D landmarkPic;
	private Rect rectPic;
	
	[SerializeField]
	private Texture2D bg;

	[SerializeField]
	private Texture2D bginfo;

	[SerializeField]
	private Texture2D infobar;


	public GUIStyle styleHeader;
	public GUIStyle styleInfo;
	public GUIStyle styleTitle1;
	public GUIStyle styleTitle2;
	public GUIStyle styleUIDesign1;
	public GUIStyle styleUIDesign2;
	public GUIStyle styleBtn;
	private static LandmarkInterface _instance;
	public static LandmarkInterface instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<LandmarkInterface>();
				DontDestroyOnLoad (_instance.gameObject); 
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// The first instance to wake becomes the shared one and survives scene loads, and any later
	/// copy destroys its own GameObject. Player is looked up by name here so the close button can
	/// re-enable its controls.
	/// </summary>
	void Awake()
	{
		Player = GameObject.Find ("Player");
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
	}


	// Use this for initialization
	private void Start () 
	{
		isEnabled = false;
		isNext = false;

		LTitle = "Xavier Hall";
		LDesc = "Lore ipsum hahha hahaha hahaLore ipsum hahha hahaha hahaLore ipsum hahha hah" +
				" ha h h hahaha hahaLore ipsum hahha hahaha hahaLore ipsum hahha hahaha haha" + 
				"\\t";
	}
	
	private void OnGUI()
	{
		// The picture fills the description area, and because it is drawn inside the GUILayout
		// area below, (0,0) is that area's corner rather than the screen's.
		rectPic = new Rect(0,0, InfoWidth , InfoHeight -120);
		if(isEnabled == true)
		{
			GUI.DrawTexture(new Rect(-2, -2, Screen.width + 10, Screen.height + 10), bg);
			GUI.Label (new Rect (InfoXpos, InfoYpos - 65, InfoWidth, InfoHeight), virtualBELLAZO, styleTitle1);
			GUI.Label (new Rect (InfoXpos + 173, InfoYpos - 60, InfoWidth, InfoHeight), onlinecampustour, styleTitle2);
			GUI.DrawTexture(new Rect(InfoXpos, InfoYpos, InfoWidth, InfoHeight), bginfo);
			GUI.DrawTexture(new Rect(InfoXpos, InfoYpos + 75, InfoWidth, 1), infobar);
			
			GUI.Label (new Rect (InfoXpos, InfoYpos + 15, InfoWidth, InfoHeight), LTitle, styleHeader);

			Rect prevButton  = new Rect (InfoXpos, InfoYpos + 25, 50, 50);
			// The close and next buttons sit 100 px from the right edge, for example at x = 1820
			// on a 1920 px screen.
			var closeButton = new Rect (Screen.width - InfoXpos *2, InfoYpos - 75, 50, 50);
			var nextButton = new Rect (Screen.width - InfoXpos *2, InfoYpos + 25, 50, 50);

			// Clicks are found by testing the mouse position and the MouseDown event directly, and
			// the button call only draws the hover or normal label.
			if (nextButton.Contains(Event.current.mousePosition))
			{
				if (Event.current.type == EventType.MouseDown && Event.current.button == 0)
				{
					isNext = true;
				}
				
				GUI.Button(nextButton, "h", styleUIDesign2);
			}
			else
			{
				GUI.Button(nextButton, "g", styleUIDesign2);
			}

			if (prevButton.Contains(Event.current.mousePosition))
			{
				if (Event.current.type == EventType.MouseDown && Event.current.button == 0)
				{
					isNext = false;
				}
				
				GUI.Button(prevButton, "e", styleUIDesign2);
			}
			else
			{
				GUI.Button(prevButton, "f", styleUIDesign2);
			}


			if (closeButton.Contains(Event.current.mousePosition))
			{
				if (Event.current.type == EventType.MouseDown && Event.current.button == 0)
				{
					isNext = false;
					isEnabled = false;
					Time.timeScale = 1;
					GUIManager.instance.show = true;
					Player.GetComponent<MouseLook>().enabled =  true;
					
					Player.GetComponent<PlayerMovement>().enabled =  true;


				}			
				
				GUI.Button(closeButton, "X", styleBtn);
			}
			else
			{
				GUI.Button(closeButton, "x", styleBtn);
			}

			
			if(isNext == false)
			{
				GUILayout.BeginArea(new Rect(InfoXpos, InfoYpos + 100, InfoWidth, InfoHeight -120));
		    	GUILayout.TextArea (LDesc, styleInfo, GUILayout.Width(InfoWidth));
		    	GUILayout.EndArea ();
		   	}	

			if(isNext == true)
			{
				GUILayout.BeginArea(new Rect(InfoXpos, InfoYpos + 100, InfoWidth, InfoHeight -120));
				GUI.DrawTexture(rectPic, landmarkPic);
		    	GUILayout.EndArea ();
		   	}		
		}
	}


	/// <summary>
	/// The title and text are replaced even when choice is false.
	/// </summary>
	public void displayOnOff(bool choice, string title, string desc)
	{
		isEnabled = choice;
		LDesc = desc;
		LTitle = title;
	}
}
