/*
 * Acts as the trigger volume for one bulletin board. Once BulletinXMLParser reports that its XML
 * has loaded, an "info" board downloads three poster images from URLs in the XML, and a
 * "department" board reads a row count and its row texts. When an object named "Player" or
 * "Graphics" enters the trigger, the cursor is freed, this board's data is copied into the
 * BulletinBoardInterface singleton, the overlay opens, time is paused and player look and movement
 * are disabled. Leaving the trigger reverses each of these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BulletinInstance : MonoBehaviour {

	
	public Texture2D[] urlImages;
	int facultyLenght;
	
	
	public float height;
	public string bulletName;
	[SerializeField]
	string localName;
	XMLStorage bulletinboard;
	XMLStorage bulletinboardiNFO;
	[SerializeField]
	string bulletType = "";
	public List<string> ListofInput  = new List<string>();
	
	public GameObject Player;
	
	public bool loadBulletImages;
	[SerializeField]
	bool enter;
	[SerializeField]
	bool duplicateEnter;
	// Use this for initialization
	void Awake (){
		// Player is found in Awake so it is set before any trigger callback can run.
		Player = GameObject.Find ("Player");
	}
	void Start (){	
		initComponents ();
		
	}	
	
	void initComponents (){
		// The three slots match the three poster keys, Img1 to Img3.
		urlImages = new Texture2D[3];
		enter = false;
		facultyLenght = 0;
		if(bulletType == "department"){
			StartCoroutine(updateContent());
		}
		bulletinboard = new XMLStorage(bulletName, bulletType);
		if(bulletType == "info"){
			StartCoroutine(loadimages());	
		}		
	}
	
	IEnumerator loadimages(){
		// Polls once per frame until the parser's loaded flag is set.
		while(!BulletinXMLParser.instance.loadBulletinXML){
			yield return null;
		}
		bulletinboardiNFO = new XMLStorage(bulletName, bulletType);
		setUpImages(bulletName);
	}
	
	IEnumerator updateContent(){
		while(!BulletinXMLParser.instance.loadBulletinXML){
			yield return null;
		}
		// The key is the board name plus "len". int.Parse throws on a missing or non-numeric
		// value, which ends this coroutine before any row is added.
		facultyLenght = int.Parse(BulletinXMLParser.instance.getXMLInfo(bulletName+"len"));
		
		// Adds 40 per row to the height set in the Inspector, matching the overlay's row spacing.
		// Five rows add 200.
		for(int i =0; i < facultyLenght; i++){
			height+= 40;
		}
		
		// Row keys are 1-based, running from the board name plus "c1" up to "cN".
		for (int i = 1; i <= facultyLenght; i++){
			ListofInput.Add (BulletinXMLParser.instance.getXMLInfo(bulletName+"c"+i));
		}
		
	}
	
	
	
	void updatePosterImages(){
		for(int i=0; i < 3; i++){
			// The array is shared on the interface, so the posters shown are those of the last
			// info board entered.
			BulletinBoardInterface.instance.urlImage[i] = urlImages[i];
		}
	}
	
	//events
	void OnTriggerEnter(Collider other) {
		if(other.name == "Player" || other.name == "Graphics"){
			Screen.lockCursor = false;
			Screen.showCursor = true;
			if(bulletType == "info"){
				updatePosterImages();
			}
			enter = true;
			passComponentsToInterface();
			// Passing false turns off look, movement and the menu GUI, and sets timeScale to 0.
			DisableOtherComponents(false);//disable playermovement
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.name == "Player" || other.name == "Graphics"){
			Screen.lockCursor = true;
			Screen.showCursor = false;
			enter = false;
			revertInterfaceComponents();
			DisableOtherComponents(true);//enable playermovement
		}
	}
	
	
	
	
	public void DisableOtherComponents(bool choice){
		Player.GetComponent<MouseLook>().enabled = choice;
		GUIManager.instance.show = choice;
		if(choice == true){
			Time.timeScale = 1;
		}else{
			Time.timeScale = 0;
		}
		Player.GetComponent<PlayerMovement>().enabled = choice;
	
	}
	
	
	void passComponentsToInterface(){
		// The list is passed by reference, so the interface reads this instance's ListofInput
		// directly.
		BulletinBoardInterface.instance.heightofInput = height;
		BulletinBoardInterface.instance.ListofFaculities = ListofInput ;
		BulletinBoardInterface.instance.BulletinType = bulletType;
		BulletinBoardInterface.instance.displayBulletinInterface(enter);
		BulletinBoardInterface.instance.BulletinBoardName = localName;
	}
	
	void revertInterfaceComponents(){
		BulletinBoardInterface.instance.heightofInput = 0;
		BulletinBoardInterface.instance.ListofFaculities = null ;
		// "none" matches neither view, so only the frame, title and close button draw.
		BulletinBoardInterface.instance.BulletinType = "none";
		BulletinBoardInterface.instance.displayBulletinInterface(enter);
	}
	
	
	
	
	public void setUpImages(string name){
		string url1 = BulletinXMLParser.instance.getXMLInfo(bulletName+"Img1"); 
		string url2 = BulletinXMLParser.instance.getXMLInfo(bulletName+"Img2");  
		string url3 = BulletinXMLParser.instance.getXMLInfo(bulletName+"Img3"); 
		// The three downloads run at the same time, and each fills its own slot as it finishes.
		StartCoroutine(loadImagesUpURL(url1, 0));
		StartCoroutine(loadImagesUpURL(url2, 1));
		StartCoroutine(loadImagesUpURL(url3, 2));
	}
	
	IEnumerator loadImagesUpURL (string url, int index){
		Debug.Log ("loading poster images...");
		WWW www = new WWW(url);
		yield return www;
		
		if(www.error == null){
			Debug.Log ("Loaded "+ url);
			urlImages[index] = www.texture;
			// The flag becomes true whether the download succeeded or failed. duplicateEnter
			// reflects whichever download finished last.
			loadBulletImages = true;
			duplicateEnter = true;
		}else{
			Debug.Log ("ERROR: "+ www.error);
			Debug.Log ("Loading temporary images...");
			loadBulletImages = true;
			duplicateEnter = false;
			
		}
	}
	
}
