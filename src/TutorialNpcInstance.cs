using UnityEngine;
using System.Collections;
/// <summary>
/// Drives one guide NPC; which branch runs depends on the npcName string ("boy", "GUIboy",
/// "Locatorboy", "BoyExit"). Each tutorial's progress is a chain of step flags that
/// MoveNextBoolTutorial advances.
/// </summary>
public class TutorialNpcInstance : MonoBehaviour {
	
	//VARIABLES
	//GUI=HUD==BOTTOMLEFT
	//LOCATOR=LOCATOR==TOPRIGHT
	//SERIALIZED DOES NOT MEAN STATIC :)
	[SerializeField]
	private string npcName; //NPC_NAME to use in IF CONDITIONs
	[SerializeField]
	private Texture2D npcDialogTexture; //npc dialog image
	
	[SerializeField]
	private Texture2D buttons, map, disableMap, helpNSettings; //images for the GUIboy
	[SerializeField]
	private Texture2D locatr, intrface, btnFunctions, minimapNtravel; //images for the Locatorboy
	
	[SerializeField]
	private bool TutIntro; //start tutorial boolean
	/// <summary>
	/// Keeps the inspector message so pressing F can put it back after a tutorial has replaced it
	/// step by step.
	/// </summary>
	private string IntroMsg; //USE FOR IF THE GUI/LOCATOR TUTORIAL IS DONE AND IF THE PLAYER REPEATEDLY CALLS THE NPC
	//both tutorial are interchangable so use two counter
	[SerializeField]
	private int Counter1, Counter2; //use to add count for GUI/LOCATOR TUTORIAL and put in the TUTORIAL MANAGER.CS script
	
	[SerializeField]
	private string message; //string to add when you use GUIdrawGUI function
	private GameObject player; //go to the player for disabling components when talking
	
	//For coroutine FADEIN/FADEOUT,COLOR - alpha
	private float duration; //time between fade in and fade out
	private float alpha; //color,default alpha value
	
	[SerializeField]
	private bool showDialog; //GUI.DRAW a dialog box
	[SerializeField]
	private bool changeAnimation; //do not reset the animation when in a middle of an animation for Locatorboy
	[SerializeField]
	private bool startTutorialNPC; //enter the collider box
	
	//tutorials
	//GUI tutorial
	private bool GUITutIntro, GUITutOne, GUITutTwo, GUITutThree, GUITutFour, GUITutFive;
	//LOCATOR tutorial
	[SerializeField]
	private bool LOCATORTutIntro, LOCATORTutOne, LOCATORTutTwo, LOCATORTutThree, LOCATORTutFour, LOCATORTutFive;
	
	/// <summary>
	/// Cleared as the first action of GUITutorial, LocatorTutorial and endTutorial, so repeated
	/// OnGUI passes start the sequence only once. resetNPCTut sets it back.
	/// </summary>
	private bool guiStart = true; //skip the guistart function
	
	//rectangle
	private Rect rectDialogBox, rectTutorialImgBox, rectText;
	
	//rotation for the NPC
	public Quaternion rotation = Quaternion.identity;
	
	//UNITY FUNCTIONS
	void Awake () {initComponents();}
	
	//FUNCTIONS
	private void initComponents () {
		// The scene needs an object named "Player" with PlayerMovement, MouseLook and a child
		// AudioListener, because enableComponents uses all of them.
		player=GameObject.Find("Player"); //player variable
		startTutorialNPC=false; //enable NPC
		showDialog=false; //no dialog for int8 strings and textures
		resetNPCTut(); //reset Booleans of GUIboy and LOCATORboy
		//for fadein/fadeout
		duration=0.2f;
		alpha=0.0f;
		//animations
		changeAnimation=true; //start changing animations
		LOCATORTutIntro=true; //my animation is not synced, so i opt for a approach, like disable cache the message,image and place something invisible in between the messages to synced it up
		//disable or enable variables
		rectTutorialImgBox= new Rect(600, 75, 400, 400);
		TutIntro=false;
		// Runs in Awake, so TutorialManager.instance must already be reachable here.
		TutorialManager.instance.Tut1=false;
		TutorialManager.instance.Tut2=false;
		IntroMsg=message; //intro message cache
	}
	private void resetNPCTut () {
		GUITutIntro=true;
		GUITutOne=false;
		GUITutTwo=false;
		GUITutThree=false;
		GUITutFour=false;
		//START
		LOCATORTutIntro=true;
		LOCATORTutOne=false;
		LOCATORTutTwo=false;
		LOCATORTutThree=false;
		LOCATORTutFour=false;
		//fadeout fadein
		guiStart=true;
		changeAnimation=true;
	}
	void OnGUI () {
		// The alpha applies to everything drawn after it in this pass, so the dialog box and step
		// images fade together.
		GUI.color=new Color(1,1,1,alpha); //fadein/fadeout
		//TUTORIAL GUI==HUD== for the the dialog box at the bottom - used for TUTORIAL
		rectDialogBox = new Rect(-5, -5, Screen.width+10, 80); //fix the screen goodness whatever good enough to see the whole box
		
		//===================TUTORIAL===================
		//make the tutorial run once
		if(showDialog==true)
			if(startTutorialNPC == true){
				//====================================================
				//THIS IS THE TUTORIAL_NPC_BOY that is always located at the Old Nat Lib.
				if (npcName == "boy") {
					//where the player can call me usually at Old Nat Lib.
					TutorialManager.instance.drawGUI(message,rectDialogBox,npcDialogTexture);
				}
				//====================================================
				//GUI TUTORIAL_NPC_BOY BOOLEAN SWITCH FOR DISPLAYING IMAGE/MESSAGE/ANIMATION's
				else if (npcName == "GUIboy") {
					StartCoroutine(FadeIn());
					//BOOLEAN CONDTIONS
					if(GUITutIntro==true){
						TutorialManager.instance.drawGUI(message, rectDialogBox, npcDialogTexture);
						animation.CrossFade("NPC_Wave");
					}
					if(GUITutOne==true){
						animation.CrossFade("NPC_Talk");	
					}
					if(GUITutTwo==true){
						animation.CrossFade("NPC_Talk");
					}
					if(GUITutFour==true){
						animation.CrossFade("NPC_TalkbackAndYoureDead");
					}
					//to start
					if(guiStart==true)
						StartCoroutine(GUITutorial());
					startTutorialNPC=true; //ENABLE once
				}
				//====================================================
				//LOCATOR TUTORIAL_NPC_BOY BOOLEAN SWITCH FOR DISPLAYING IMAGE/MESSAGE/ANIMATION's
				else if (npcName == "Locatorboy") {
					StartCoroutine(FadeIn());
					//FIRST BOOLEAN
					if(LOCATORTutIntro==true){
						TutorialManager.instance.drawGUI(message, rectDialogBox, npcDialogTexture);
					}
					//ENABLE COROUTINE FOR TUTORIAL
					if(guiStart==true)
						StartCoroutine(LocatorTutorial());
					if(LOCATORTutFive==true)
						animation.CrossFade("NPC_idle");	
					// changeAnim clears this flag on entry and sets it again when it finishes, so
					// only one animation switch runs at a time.
					if(changeAnimation==true)
						StartCoroutine(changeAnim("locator"));
				}
				//====================================================

                if(GUITutOne == true || GUITutTwo == true || GUITutThree == true || GUITutFour == true
                || GUITutFive == true){ //passed on all GUI tutorial
					ShowHintExit();
					TutorialManager.instance.drawGUI(message, rectDialogBox, npcDialogTexture);
					//BOOLEAN SETS AND INTERCHANGING TEXTURES AND MSG.
					if(GUITutOne==true)
						TutorialManager.instance.drawGUI(string.Empty, rectTutorialImgBox, buttons);
					else if(GUITutTwo==true)
						TutorialManager.instance.drawGUI(string.Empty, rectTutorialImgBox, map);
					else if(GUITutThree==true)
						TutorialManager.instance.drawGUI(string.Empty, rectTutorialImgBox, disableMap);
					else if(GUITutFour==true)
						TutorialManager.instance.drawGUI(string.Empty, rectTutorialImgBox, helpNSettings);	
				}
				if(LOCATORTutOne == true || LOCATORTutTwo == true || LOCATORTutThree == true || LOCATORTutFour == true
				||LOCATORTutFive == true){ //passed all LOCATOR  tutorial
					ShowHintExit();
					TutorialManager.instance.drawGUI(message, rectDialogBox, npcDialogTexture);
					//BOOLEAN SETS AND INTERCHANGING TEXTURES AND MSG.
					if(LOCATORTutOne==true)
						TutorialManager.instance.drawGUI(string.Empty, rectTutorialImgBox, locatr);
					else if(LOCATORTutTwo==true)
						TutorialManager.instance.drawGUI(string.Empty, rectTutorialImgBox, intrface);	
					else if(LOCATORTutThree==true)
						TutorialManager.instance.drawGUI(string.Empty, rectTutorialImgBox, btnFunctions);
					else if(LOCATORTutFour==true)
						TutorialManager.instance.drawGUI(string.Empty, rectTutorialImgBox, minimapNtravel);
				}
				//display the complete Tutorial text
				else if(npcName == "BoyExit"){
				   // The closing text and the scene change need Tut1, Tut2 and TutIntro all true.
				   // Otherwise the NPC repeats its own message.
				   if(TutorialManager.instance.Tut1 == false || TutorialManager.instance.Tut2 == false || TutIntro == false)
						TutorialManager.instance.drawGUI(message, rectDialogBox, npcDialogTexture);
				   else
				   {
					   TutorialManager.instance.drawGUI("Congratulations! now you know the basics of virtual bellazo, you can now start your virtual tour!, \n I will send you now to Virtual BellaZo!! Good luck and have fun!", rectDialogBox, npcDialogTexture);
					   if(guiStart==true)
						   StartCoroutine(endTutorial(15.0f));
				   }
				}
			
			}
		
	}
	private void Update () {
		// While a talk runs, movement, mouse look and the audio listener are switched off again
		// every frame.
		if(startTutorialNPC == true){
			if (npcName == "GUIboy")
				enableComponents(false);
			if(npcName == "Locatorboy")
				enableComponents(false);
		}
		// F ends any talk. It gives control back, stops every coroutine on this component (step
		// timers and fades included) and clears the later Locator step flags.
		if( TeamUtility.IO.InputManager.GetKeyDown(KeyCode.F) ) { // loaded via the Input Manager
			enableComponents(true);
			startTutorialNPC=false;
			StopAllCoroutines(); //enable script back
			
			// A counter is cleared only while its tutorial is unfinished, so a completed tutorial
			// keeps its count.
			if(TutorialManager.instance.Tut1 == false)
				Counter1=0;
			if(TutorialManager.instance.Tut2 == false)
				Counter2=0;
			//stop all booleans for GUIboy && LOCATORboy
			LOCATORTutTwo=false;
			LOCATORTutThree=false;
			LOCATORTutFour=false;
			LOCATORTutFive=false;
			//message revert back to old message since tutorial sequence is over!
			message=IntroMsg;
		}
		// Only ever set to true here, never cleared.
		if(TutorialManager.instance.Tutorial6 == true) //enable at the end 
			TutIntro = true; //enable
		
		//===================CONDITION FOR TUTORIAL===================
		if (Counter1 >= 5) {//tut1 *GUI/HUD*BOTTOM LEFT
			//enable alternative script to TutorialManager.cs
			TutorialManager.instance.Tut1 = true;
		}
		if (Counter2 >= 5) {//tut2 *LOCATOR*TOP RIGHT
			//enable alternative script to TutorialManager.cs
			TutorialManager.instance.Tut2 = true;
		}
	
	}
	/// <summary>
	/// The player object is destroyed before scene 2 loads with a black fade. Destroy(this) removes
	/// only this component.
	/// </summary>
	IEnumerator endTutorial(float seconds) { //exit everything
		guiStart=false; //start once
		yield return new WaitForSeconds(seconds);
		Destroy(player); //destroy unity's first person controller
		AutoFade.LoadLevel(2,2,1,Color.black);
		Destroy(this); //destroy the script
	}
	private void ShowHintExit () {
		rectText = new Rect(0, 500, 200, 100);
		TutorialManager.instance.drawText(rectText, "Press F to Stop NPC");	
	}
	//locator and GUI Tutorial
	IEnumerator LocatorTutorial () {
		// Each step starts 1 s after the previous one and then waits its own delay. Locator steps
		// switch at 6, 14 (1+13), 23 (2+21), 32 (3+29) and 46 (4+42) s, and the sequence ends at
		// 54 (4+50) s.
		guiStart=false; //enable once
		StartCoroutine(MoveNextTutorial("Locator1",6.0f,"First, this button is for finding landmarks that you want to tour."));
		yield return new WaitForSeconds(1f);
		StartCoroutine(MoveNextTutorial("Locator2",13.0f,"Next, This is the interface of Landmark Locator, landmarks \n are listed out here. This will help you to familiarize the place." ));
		yield return new WaitForSeconds(1f);
		StartCoroutine(MoveNextTutorial("Locator3",21.0f,"After Selecting a landmark you can choose from this two functions,\n Fast Travel and Show in Minimap the minimap. these two are our cool feature."));
		yield return new WaitForSeconds(1f);
		StartCoroutine(MoveNextTutorial("Locator4",29.0f,"Fast Travel, Teleports you to your selected landmark, the default landmark is the Four Pillars \n and \"The Show in minimiap\" shows Landmark Pointer on the minimap where you can follow."));
		yield return new WaitForSeconds(1f);
		StartCoroutine(MoveNextTutorial("Locator5",42.0f,"Thank you for hearing me out I hope I help you alot, have fun with your tour! "));
		yield return new WaitForSeconds(50f);
		MoveNextEndTutorial("Locator5");
		message="Oh Hi there! I will show you how to use the Landmark Locator!";
		revertAnimation();
		// "haha" matches none of the names checked in OnGUI, Update or MoveNextTutorial, so the
		// NPC stops running its tutorial branch.
		npcName="haha";
		enableComponents(true);
	}
	/// <summary>
	/// Same staggering as LocatorTutorial. GUI steps switch at 5, 15, 24, 37 and 44 s, and the
	/// sequence ends at 49 s.
	/// </summary>
	IEnumerator GUITutorial () {
		guiStart=false; //enable once
		StartCoroutine(MoveNextTutorial("GUI1",5.0f,"Firstly, This is the 5 buttons that you will use. \n each button has its own functions."));
		yield return new WaitForSeconds(1f);
		StartCoroutine(MoveNextTutorial("GUI2",14.0f,"Next, is the MINIMAP!, if you want to go somewhere \n you can just look at the minimap." ));
		yield return new WaitForSeconds(1f);
		StartCoroutine(MoveNextTutorial("GUI3",22.0f,"If you see this icon at the Upper Right of your screen then \n the minimap is disabled. just click the enable minimap button."));
		yield return new WaitForSeconds(1f);
		StartCoroutine(MoveNextTutorial("GUI4",34.0f,"If you need any help, you can always consult this HELP button \n and on its side is the Settings Button where you can customize your settings."));
		yield return new WaitForSeconds(1f);
		StartCoroutine(MoveNextTutorial("GUI5",40.0f,"That's it! you can also talk to my friend over there for more info. Thanks!"));
		yield return new WaitForSeconds(45f);
		MoveNextEndTutorial("GUI5");
		message="Hi! now that you know the basics, Let's talk about the Heads-Up Display";
		enableComponents(true);
		revertAnimation();
		npcName="haha";
	}
	/// <summary>
	/// Fades out at once, then after the delay switches the step and fades back in. Only GUIboy and
	/// Locatorboy add to their counters.
	/// </summary>
	IEnumerator MoveNextTutorial (string step, float seconds, string msg) {
		StartCoroutine(FadeOut());
		yield return new WaitForSeconds(seconds); //wait sometime before going next...
		MoveNextBoolTutorial(step, msg);
		//add to counter
		if(npcName == "Locatorboy"){ //ADD COUNTER2
			Counter2++; 
		}
		if(npcName == "GUIboy"){ //ADD COUNTER1
			Counter1++;
		}
	}
	private void MoveNextEndTutorial (string step) {
		if(step =="GUI5")
			GUITutFive=false;
		if(step =="Locator5")
			LOCATORTutFive=false;
	}
	/// <summary>
	/// Each step clears the one before it, so while the steps run in order one step flag is set per
	/// tutorial. Any name updates the message.
	/// </summary>
	private void MoveNextBoolTutorial (string step, string msg) {
		//===========GUI BOOLEAN SETTERS==============
		if(step == "GUI1"){
			GUITutIntro=false;
			GUITutOne = true;
		}
		if(step == "GUI2"){
			GUITutOne=false;
			GUITutTwo = true;
		}
		if(step == "GUI3"){
			GUITutTwo=false;
			GUITutThree = true;
		}
		if(step == "GUI4"){
			GUITutThree=false;
			GUITutFour = true;
		}
		if(step == "GUI5"){
			GUITutFour=false;
			GUITutFive = true;
		}
		//===========LOCATOR BOOLEAN SETTERS==============
		if(step == "Locator1"){
			LOCATORTutIntro=false;
			LOCATORTutOne = true;
		}
		if(step == "Locator2"){
			LOCATORTutOne=false;
			LOCATORTutTwo = true;
		}
		if(step == "Locator3"){
			LOCATORTutTwo=false;
			LOCATORTutThree = true;
		}
		if(step == "Locator4"){
			LOCATORTutThree=false;
			LOCATORTutFour = true;
		}
		if(step == "Locator5"){
			LOCATORTutFour=false;
			LOCATORTutFive = true;
		}
		message=msg;
		StartCoroutine(FadeIn());
	}
	private void enableComponents (bool choice) {
		player.GetComponent<PlayerMovement>().enabled=choice;
		player.GetComponentInChildren<AudioListener>().enabled=choice;
		player.GetComponent<MouseLook>().enabled=choice;
		if(choice == true)
			startTutorialNPC=false; //revert back
	}
	/// <summary>
	/// Runs as a coroutine. The dialog fades in, then fades out after 13 s for BoyExit or 3 s for
	/// the others, while showDialog stays true.
	/// </summary>
	IEnumerator OnTriggerEnter ( Collider enter ) {
		if(TutorialManager.instance.enableNPC == true) {
			if(enter.name == "Player" || enter.name == "Graphics") { //if the player
				//CALLED FOR THE TUTORIAL ALSO FOR THE REGULAR CALL
				Debug.Log("enter");
				StartCoroutine(FadeIn());
				showDialog=true; //PASS SANA SA KING NPC TO DISPLAY IMAGE
				startTutorialNPC=true; //for IF STATEMENT ENABLE TUTORIAL
				//NPC_BOY FIRST DIALOG
				if(npcName == "BoyExit")
					yield return new WaitForSeconds(13.0f);
				else
					yield return new WaitForSeconds(3.0f);
				StartCoroutine(FadeOut());
			}
		}
	}
	/// <summary>
	/// Clearing the step flags makes the next entry start again from the intro step.
	/// </summary>
	void OnTriggerExit ( Collider enter ) {
		if(enter.name == "Player" || enter.name == "Graphics") { 
			if(TutorialManager.instance.enableNPC == true) { //when its not the tutorial
				Debug.Log("exit");
				StartCoroutine(FadeOut());
				showDialog=false;
				startTutorialNPC=false;
				resetNPCTut(); //reset booleans
				//revert back animation to idle
				revertAnimation();
			}
		}
	}
	IEnumerator changeAnim (string name) {
		changeAnimation=false;
		if(name == "locator"){
			//conditionals
			if(LOCATORTutOne == true)
				animation.CrossFade("NPC_Talk");
			else if(LOCATORTutTwo == true)
				animation.CrossFade("NPC_ScratchHead");
			else if(LOCATORTutThree == true)
				animation.CrossFade("NPC_LookWatch");
			else if(LOCATORTutFour == true)
				animation.CrossFade("NPC_Talk");
			else if(LOCATORTutFive == true){
				animation.CrossFade("NPC_Wave");
				// Lets the wave play for 2.4 s before returning to idle.
				yield return new WaitForSeconds(2.4f);
				animation.Stop();
				animation.CrossFade("NPC_idle");
			}
			changeAnimation=true;
		}
	}
	private void revertAnimation () {
		if(npcName == "GUIboy"){
			animation.Stop();
			animation.CrossFade("NPC_TalkbackAndYoureDead");	
		}
		if(npcName == "Locatorboy"){
			animation.Stop();
			animation.CrossFade("NPC_idle");	
		}
	}
	IEnumerator FadeIn () { //lower the time the faster the fade in
		// With duration 0.2 the rate is 0.3/0.2 = 1.5 per second, so a fade from 0 to 1 takes
		// about 0.67 s.
		float rate = 0.3f/duration; //change the value for adjusting whatever
		while (alpha < 1.0f) {
			alpha += Time.deltaTime * rate;
			yield return null;
		}
	}
	IEnumerator FadeOut () {
		float rate = 0.3f/duration;
		while (alpha > 0.0f) {
			alpha -= Time.deltaTime * rate;
			yield return null;
		}
	}
}
