/*
 * Loads a help slideshow. After XMLParser has loaded, it reads HelpLength and downloads the image
 * for each HelpN key. A failed download falls back to tmpImg. Each finished download raises
 * loadHelpImagesCounter, and Update sets loadHelpImages once every image is done. During GUI
 * calls, displayHelpContent draws the current page and the left and right arrow buttons, which
 * step a 1-based _currentIndex through the range 1 to contentLength.
 */
using UnityEngine;
using System.Collections;

public class GUIHelp : MonoBehaviour {
	int contentLength;
	public int _currentIndex;
	
	Texture2D[] images;
	
	[SerializeField]
	Texture2D tmpImg;
	
	
	static GUIHelp _instance;
	
	public bool loadHelpImages;
	public int loadHelpImagesCounter;
	public static GUIHelp instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<GUIHelp>();
				//Tell unity not to destroy this object when loading a new scene!
				DontDestroyOnLoad(_instance.gameObject);
			}
			
			return _instance;
		}
	}
	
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
	
	void Update (){
		// The nonzero check keeps the flag false until HelpLength has been read, and also when
		// there are no pages.
		if(loadHelpImagesCounter == contentLength && contentLength != 0){
			loadHelpImages = true;
		}
	}
	
	// Use this for initialization
	void Start () {
		StartCoroutine(initComponents());
		
		
	}
	
	public IEnumerator initComponents(){
		loadHelpImages = false;
		loadHelpImagesCounter = 0;
		while(!XMLParser.instance.loadXML){
			yield return null;
		}
		// Pages are 1-based, so page n is drawn from images[n-1].
		_currentIndex = 1;
		contentLength = int.Parse(XMLParser.instance.getXMLInfo("HelpLength"));
		images = new Texture2D[contentLength];
		
		for (int i = 0; i < contentLength; i++){
			// Slot i is filled from the key "Help" followed by i+1.
			StartCoroutine(loadImagesUpURL(XMLParser.instance.getXMLInfo("Help" + (i+1)) , i));
		}

	}
	
	public void displayHelpContent(){
		float height = Screen.height;
		float halfHeight = height/2;
		float quarterHeight = halfHeight/2;
		float eighthHeight = quarterHeight/2;
		// x = -15 puts the left button partly off the screen edge.
		Rect btnLeft = new Rect (-15, halfHeight-40, 80, 80);
		// With Screen.height 800, halfHeight is 400 and eighthHeight is 100. The right button then
		// sits at x = 1240, and both buttons at y = 360.
		Rect btnRight = new Rect (halfHeight+eighthHeight*8+40, halfHeight-40, 80, 80);
		drawImages();
		if(btnLeft.Contains(Event.current.mousePosition)){
			if(Event.current.type == EventType.mouseDown && Event.current.button == 0){
				// Moves back only while above page 1. Event.current.Use consumes the click so no
				// other control reacts to it.
				if(_currentIndex > 1 && _currentIndex <= contentLength){
					_currentIndex--;
				}
				Event.current.Use();
			}
			// A hovered arrow uses virtualADNUfont3, and an arrow without the mouse over it uses
			// virtualADNUfont2.
			GUIManager.instance.printText(btnLeft, "f",GUIManager.instance.virtualADNUfont3);
		}else{
			GUIManager.instance.printText(btnLeft, "f",GUIManager.instance.virtualADNUfont2);
		}
		
		if(btnRight.Contains(Event.current.mousePosition)){
			if(Event.current.type == EventType.mouseDown && Event.current.button == 0){
				// Moves forward only while below the last page. With 4 pages, the index stops at
				// 4.
				if(_currentIndex > 0 && _currentIndex < contentLength){
					_currentIndex++;
				}
				Event.current.Use();
			}
			GUIManager.instance.printText(btnRight, "g",GUIManager.instance.virtualADNUfont3);
		}else{
			GUIManager.instance.printText(btnRight, "g", GUIManager.instance.virtualADNUfont2);
		}
	}
	
	IEnumerator loadImagesUpURL (string url, int index){
		Debug.Log ("loading help images...");
		WWW www = new WWW(url);
		yield return www;
		
		if(www.error == null){
			Debug.Log ("Loaded "+ url);
			images[index] = www.texture;
			// The counter rises on success and on failure alike, so loadHelpImages becomes true
			// even when some downloads fail.
			loadHelpImagesCounter += 1;
		}else{
			Debug.Log ("ERROR: "+ www.error);
			Debug.Log ("Loading temporary images...");
			images[index] = tmpImg;
			loadHelpImagesCounter += 1;
			
		}
	}
	
	
	void drawImages (){
		Rect imgPost = new Rect(90, 190, 414, 234);
		Rect imgDesc = new Rect (530, 190, 400, 50);
		if(GUIManager.instance.showHelp){
			// Finds the slot where i+1 equals the current page and draws its image with the
			// description stored under "Help{n}Desc".
			for (int i = 0; i < contentLength; i++){
				if(_currentIndex == (i+1)){
					
					GUI.DrawTexture(imgPost, images[i]);
					GUI.Label(imgDesc, XMLParser.instance.getXMLInfo("Help" + (i+1) + "Desc"),GUIManager.instance.helpGUIStyle);
				}
			}
			
		
		}
	}
}
