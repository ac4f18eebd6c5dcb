/*
 * Draws a full-screen bulletin board overlay with Unity's immediate-mode GUI, but only while
 * isEnabled is true. The content is pushed in from outside: BulletinInstance sets BulletinType,
 * the row list, the scroll height and the board name, then switches the overlay on or off through
 * displayBulletinInterface. An "info" board shows three poster textures from urlImage, each with a
 * pin drawn over it, and a "department" board shows a scrolling list of text rows. A left click on
 * the close button resumes time, hides the overlay and re-enables the GUIManager, player look and
 * player movement.
 */
using UnityEngine;
using System.Collections.Generic;
public class BulletinBoardInterface : MonoBehaviour {
	/// <summary>
	/// Lazily finds the scene object on first access and marks it persistent, so a
	/// BulletinBoardInterface must exist in the scene before anything reads this property.
	/// </summary>
	public static BulletinBoardInterface instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<BulletinBoardInterface>();
				//Tell unity not to destroy this object when loading a new scene!
				DontDestroyOnLoad(_instance.gameObject);
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// The first instance to wake claims the singleton, and any later duplicate destroys its own
	/// GameObject so that only one overlay draws.
	/// </summary>
	void Awake()
	{
		if (_instance == null)
		{
			//If I am the first instance, make me the Singleton
			_instance = this;
			DontDestroyOnLoad(this);
		}else{
			//If a Singleton already exists and you find
			//another reference in scene, destroy it!
			if(this != _instance)
				Destroy(this.gameObject);
		}
	}
	
	private static BulletinBoardInterface _instance;
	public string BulletinBoardName = "";
	public string BulletinType = "";
	
	
	
	[SerializeField]
	public GameObject Player;
	
	
	
	/// <summary>
	/// Used only by the department list, where each row is rowHeight tall and placed at rowSpacing
	/// times its index.
	/// </summary>
	float rowHeight = 35;
	float rowSpacing = 40;	
	
	[SerializeField]
	private Texture2D bg;
	[SerializeField]
	private Texture2D bgBulletin;
	[SerializeField]
	private Texture2D pinTexture;
	
	
	[SerializeField]
	private Texture2D inputBGnormal;
	
	
	private string virtualBELLAZO = "Virtual BELLAZO" ;
	private string onlinecampustour = "online campus tour";
	/// <summary>
	/// BulletinInstance.updatePosterImages writes indices 0 to 2, and the info view reads those
	/// same three, so the array needs at least three slots.
	/// </summary>
	public Texture2D[] urlImage;
	
	/// <summary>
	/// BulletinInstance replaces this reference with its own list on entry and sets it to null on
	/// exit, so it is only read while the department view is showing.
	/// </summary>
	public List<string> ListofFaculities = new List<string>();
	Vector2 scrollViewVector = Vector2.zero;
	public List<Rect> Rects = new List<Rect>();
	
	
	public bool isEnabled;
	
	
	/// <summary>
	/// Field initializers run when the component is created, so these use the screen size at that
	/// moment. With Screen.height 600, the integer division gives 300 and InfoHeight is 450.
	/// </summary>
	float InfoHeight = Screen.height/2 + 150;
	float InfoWidth = Screen.width - 100;
	float InfoXpos = 50f;
	float InfoYpos = 100f;
	
	[SerializeField]
	private GUIStyle styleHeader;
	[SerializeField]
	private GUIStyle styleInfo;
	[SerializeField]
	private GUIStyle styleBtn;
	
	[SerializeField]
	private GUIStyle styleTitle1;
	[SerializeField]
	private GUIStyle styleTitle2;
	[SerializeField]
	private GUIStyle scrollbar;
	[SerializeField]
	private GUIStyle gui;
	private Rect closeBtn;
	
	// posters rectangles
	
	private Rect poster1;
	private Rect poster2;
	private Rect poster3;
	
	// for scroll bar
	public float heightofInput;
	public int posterLength;
	public int facultyLen;
	
	
	// Use this for initialization
	void Start ()
	{
		initComponents ();
	}
	
	
	
	void initComponents(){
		isEnabled = false;
		Player = GameObject.Find("Player");
		BulletinType = "Info";
	}
	
	
	
	/// <summary>
	/// OnGUI runs several times per frame, once for each GUI event, so the button and poster rects
	/// are rebuilt on every call.
	/// </summary>
	void OnGUI(){	
		closeBtn = new Rect(Screen.width - InfoXpos*2, InfoYpos-75, 50, 50);
		poster1 = new Rect(230, 210, 180, 250);
		poster2 = new Rect(430, 210, 180, 250);
		poster3 = new Rect(630, 210, 180, 250);
		
		
		if(isEnabled){			
			// Oversized by a few pixels on each side so the backdrop covers the screen edges.
			GUI.DrawTexture(new Rect(-2, -2, Screen.width+10, Screen.height+10), bg);
			GUI.Label (new Rect(InfoXpos, InfoYpos-65, InfoWidth, InfoHeight), virtualBELLAZO, styleTitle1);
			GUI.Label (new Rect(InfoXpos+173, InfoYpos-60, InfoWidth, InfoHeight), onlinecampustour, styleTitle2);
			GUI.DrawTexture(new Rect(InfoXpos, InfoYpos, InfoWidth, InfoHeight), bgBulletin);
			
			
			//poster1
			if(BulletinType == "info"){
				GUI.DrawTexture(poster1, urlImage[0]);
				GUI.DrawTexture(poster1, pinTexture);
				//poster2
				GUI.DrawTexture(poster2, urlImage[1]);
				GUI.DrawTexture(poster2, pinTexture);
				//poster3
				GUI.DrawTexture(poster3, urlImage[2]);
				GUI.DrawTexture(poster3, pinTexture);
			}else if(BulletinType == "department"){
				Rect posterZone = new Rect();
				
				float width = Screen.width;
				float halfWidth = width/2;
				float quarterWidth = halfWidth/2;
				float eighthWidth = quarterWidth/2;
				
				// With Screen.width 1024, halfWidth is 512, quarterWidth 256 and eighthWidth 128,
				// which gives a view 923 wide and 234 high. The content rect has width 0 and
				// height heightofInput, so only the vertical scroll range depends on the rows.
				scrollViewVector = GUI.BeginScrollView(new Rect (-40,205, width-quarterWidth+155, halfWidth-eighthWidth-150), scrollViewVector, new Rect (0, 0,0, heightofInput ));
				int counter = 0;
				//show the list of faculties
				foreach(string faculty in ListofFaculities){
					// Rows are rowSpacing (40) apart but only rowHeight (35) tall, which leaves a 5 px
					// gap. For example, row index 3 starts at y = 120.
					posterZone = new Rect(180, rowSpacing*counter, 718, rowHeight);
					GUI.DrawTexture (posterZone, inputBGnormal);
					GUIManager.instance.printText(posterZone,faculty, gui);
					
					counter++;
				}
				
				
				
				GUI.EndScrollView();
			}
			
			// InfoYpos minus itself leaves y = -66.
			GUI.Label (new Rect(InfoXpos, InfoYpos-InfoYpos-66, InfoWidth, InfoHeight), BulletinBoardName, styleHeader);
			
			
			// The click is read from the raw event rather than from GUI.Button's return value. The
			// button call only draws "X" while the mouse hovers and "x" otherwise.
			if(closeBtn.Contains(Event.current.mousePosition)){
				if(Event.current.type == EventType.mouseDown && Event.current.button == 0){
					// This restores normal time, because BulletinInstance sets Time.timeScale to 0
					// when the overlay opens.
					Time.timeScale = 1;
					isEnabled = false;
					GUIManager.instance.show = true;
					Player.GetComponent<MouseLook>().enabled = true;
					Player.GetComponent<PlayerMovement>().enabled = true;
				}
				GUI.Button(closeBtn, "X", styleBtn);
			}else{
				GUI.Button(closeBtn, "x", styleBtn);
			}
		}
		
	}
	//methods
	# region method to show menu buttons
	
	public void displayBulletinInterface(bool choice){
		isEnabled = choice;
	}
	
	
	
	#endregion
}
