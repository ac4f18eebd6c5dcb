using UnityEngine;
using System.Collections;

/// <summary>
/// Sign-post trigger that shows a text box while the player is inside it; "office" entries take
/// their name from the XML data.
/// </summary>
public class ShowTextInstance : MonoBehaviour 
	{
	[SerializeField]
	string txtXMLCode;
	[SerializeField]
	string textDescription;
	[SerializeField]
	string type;
	[SerializeField]
	GUIStyle TextStyle; // GUI for activating office gui
	XMLStorage office; // XML loader for office
	bool enter; // check if "enter" 
	bool showOfficeDialog; // show textbox or not

	void Awake()
		{
		//set the threads
			StartCoroutine(initComponents());
		
		}//awake
	void Update()
		{
			//update the textbox depending on the style
			if (enter == true && type == "office")
				{
					office.Officename= textDescription;
				}//set type and textbox
		}//update
	IEnumerator initComponents()
		{
		//Start thread and set default
		showOfficeDialog = false;
			// Waits until the XML parser finishes, because the office lookup depends on the parsed
			// data.
			while(!XMLParser.instance.loadXML)
				{
				yield return null;
				}//wait for something
				if(type == "office")
					{
					office = new XMLStorage(txtXMLCode, "office");
					}//if office, load contents from the code name
		}//threads
	void OnGUI()
		{
		// The box is hidden while any other menu or dialog is open. Its top-left sits at a quarter
		// of the screen width and height, for example at (480, 270) on a 1920x1080 screen.
		if(showOfficeDialog == true && GUIManager.instance.showHelp == false && GUIManager.instance.showLocator == false && GUIManager.instance.showSettings == false && LandmarkInterface.instance.isEnabled == false && GUIManager.instance.DialogBoxEnable == false)
			{
			//Draw the text box and the rules for it
			GUIManager.instance.printText(new Rect(Screen.width / 2 - Screen.width / 2 / 2, Screen.height / 2 - Screen.height / 2 / 2, 500, 250), textDescription, TextStyle);
			}//on gui, show text or not
		}//gui
	void OnTriggerEnter(Collider other) 
		{
		//Set the box to come up if true
		if(other.name == "Player" || other.name == "Graphics")
			{
				showOfficeDialog = true;
				enter = true;
				if(type == "office")
					{
					// If the XML has not finished loading yet, office is still null and this line
					// throws.
					textDescription = office.Officename;
					}else if(type == "trigger")
					{
					textDescription = "move to sign post to view information";
					}else{textDescription= "please put a title here";}
			}//if player enters, show box
	}//on trigger enter
	void OnTriggerExit(Collider other) 
		{
		if(other.name == "Player" || other.name == "Graphics")
			{
			//turn the box to off
			showOfficeDialog = false;
			}//if game object, turn off box
		}//on trigger
	}//class
