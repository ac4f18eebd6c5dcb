using UnityEngine;
using System.Collections;
using TeamUtility.IO;
using System.Collections.Generic;

/// <summary>
/// Runs the fading tutorial steps in order. TutorialNumber selects the next step, and inUse stops
/// Update from starting it a second time.
/// </summary>
public class TutorialManager : MonoBehaviour
{
   #region Declarations
  //Textures, GUIStyle, and Player game object
		[SerializeField]
		Texture2D tutBGtexturetop;
		public GUIStyle styleText;
		[SerializeField]
		GameObject player;
		
	//alpha value for fading and other basic bool values
		float alpha;
		public bool inUse;
		public bool enableNPC;
		[SerializeField]
		int TutorialNumber;

	//bool values each for tutorials / step
		public bool intro;
		public bool Tutorial1;
		public bool Tutorial2;
		public bool Tutorial3;
		public bool Tutorial4;
		public bool Tutorial5;
		public bool Tutorial6;

	//bool value to show that the npc has been interacted with twice
		[SerializeField]
		public bool Tut1;
		[SerializeField]
		public bool Tut2;

	//message strings for each step
		[SerializeField]
		string introMessage;
		[SerializeField]
		string tutorialMessage1;
		[SerializeField]
		string tutorialMessage2;
		[SerializeField]
		string tutorialMessage3;
		[SerializeField]
		string tutorialMessage4;
		[SerializeField]
		string tutorialMessage5;
		[SerializeField]
		string tutorialMessage6;
	//singleton setup
		static TutorialManager _instance;
	//Rect values
		Rect rectBGtop = new Rect(-5, -5, Screen.width + 10, 80);
		Rect rectTexttop = new Rect(-5, -5, Screen.width + 10, 80);
	//Fading values
		float duration = 0.2f;
	//end
	#endregion
	public static TutorialManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<TutorialManager>();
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
				
				} else
				{
				//If a Singleton already exists and you find
				//another reference in scene, destroy it!
				if (this != _instance)
					{
					Destroy(this.gameObject);
					}//destroy
				}//ifelse
		//Setup scripts needed
		initComponents();
	}//awake

	/// <summary>
	/// Tutorial6 is not reset here; it relies on its default value of false.
	/// </summary>
	void initComponents()
		{
		//Set all to false
		intro = true;
		TutorialNumber = 0;
		Tutorial1 = false;
		Tutorial2 = false;
		Tutorial3 = false;
		Tutorial4 = false;
		Tutorial5 = false;
		inUse = false;
		}//initcomponents

	void Update()
		{
		//if 0, start these coroutines
			if(TutorialNumber == 0 && inUse == false)
				{
				StartCoroutine(showTutorial(0.5f, "intro"));
				}//intro

			if(TutorialNumber == 1 && inUse == false)
				{
				StartCoroutine(showTutorial(2.0f, "Tutorial1"));
				}//tut 1

			if(TutorialNumber == 2 && inUse == false)
				{
				StartCoroutine(showTutorial(0.5f, "Tutorial2"));
				}//tut 2

			if(TutorialNumber == 3 && inUse == false)
				{
				StartCoroutine(showTutorial(2.0f, "Tutorial3"));
				}//tut 3

			if(TutorialNumber == 4 && inUse == false)
				{
				StartCoroutine(showTutorial(0.5f, "Tutorial4"));
				}//tut 4

			if(TutorialNumber == 5 && inUse == false)
				{
				StartCoroutine(showTutorial(3.0f, "Tutorial5"));
				}//tut 5

			if(TutorialNumber == 6 && inUse == false)
				{
				StartCoroutine(showTutorial(3.5f, "Tutorial6"));
				}//tut 6

			}//update
	void OnGUI()
		{
		//GUI Color for fading
		GUI.color = new Color(1.0f,1.0f,1.0f, alpha);
		//Basic intro part
			if(intro == true)
				{
				GUI.DrawTexture(rectBGtop,tutBGtexturetop);
				GUI.Box(rectBGtop, introMessage, styleText);
				}//intro

		//Different parts to the guide
			if(Tutorial1 == true)
				{
				drawGUI(tutorialMessage1, rectBGtop, tutBGtexturetop);
				}//tut1
				
			if(Tutorial2 == true)
				{
				drawGUI(tutorialMessage2, rectBGtop, tutBGtexturetop);
				}//tut2
				
			if(Tutorial3 == true)
				{
				drawGUI(tutorialMessage3, rectBGtop, tutBGtexturetop);
				}//tut3
				
			if(Tutorial4 == true)
				{
				drawGUI(tutorialMessage4, rectBGtop, tutBGtexturetop);
				}//tut4
				
			if(Tutorial5 == true)
				{
				drawGUI(tutorialMessage5, rectBGtop, tutBGtexturetop);
				}//tut5
				
			if(Tutorial6 == true)
				{
				drawGUI(tutorialMessage6, rectBGtop, tutBGtexturetop);
				}//tut6
		}//on gui

	public void drawGUI(string message, Rect rect, Texture2D tex)
		{
		//Draw each gui
		GUI.DrawTexture(rect, tex);
		GUI.Box(rect, message, styleText);
		}//draw gui

	public void drawText(Rect rect, string message)
		{
		//Same as above, another function for draw for normal gui style
		GUI.Box(rect,message, styleText);
		}//draw text

	#region IEnumerator Methods
	// FadeIn //

	IEnumerator FadeIn()
		{
		
		// With duration at 0.2, the rate is 1.5 alpha per second, so a full fade takes about 0.67
		// seconds.
		float rate = 0.3f/ duration; // create the value to be lerped
		while( alpha < 1)
			{
			alpha += Time.deltaTime * rate; // update the alpha value at the specified speed
			yield return 0;
			}//while
		}//IEnumerator FadeIn 

	// FadeOut //

	IEnumerator FadeOut(string tut)
		{
		float rate = 0.3f/ duration; // create the value to be lerped
		// Alpha can overshoot below 0 or above 1, but GUI.color clamps it.
		while( alpha > 0)
			{
			alpha -= Time.deltaTime * rate; // update the alpha value at the specified speed
			yield return 0;
			}//while
		StartCoroutine(MoveToNextTutorial(tut));
		}//IEnumerator FadeOut 

	// go to next tutorial guide instance //

	IEnumerator MoveToNextTutorial(string tut)
		{
		//Disable tutorial guide
		enableTutorial(tut, false);
		//Switch in the case of the tutorial number / step for each lesson and go to guid4
		if(tut == "intro")
			{
			TutorialNumber = 1;
			inUse = false;
			}else if(tut == "Tutorial1")
			{
			TutorialNumber = 2;
			//When guide1 is done, the mouse must move before continuing
			// Blocks the next step until the mouse actually rotates the view.
			while(MouseLook.instance.RotationVelocity.x == 0 && MouseLook.instance.RotationVelocity.y == 0)
				{
				yield return null;
				}//wait for mouse to move
			inUse = false;
			}
			//move to part 3
			else if(tut =="Tutorial2")
			{
			TutorialNumber = 3;
			inUse = false;
			}else if(tut == "Tutorial3")
			{
			// Polls every frame until one of the arrow keys is pressed. WASD does not count, even
			// though those keys also move the player.
			while(TutorialNumber == 3)
				{
				if(InputManager.GetKeyDown(KeyCode.UpArrow) || InputManager.GetKeyDown(KeyCode.DownArrow) 
					|| InputManager.GetKeyDown(KeyCode.RightArrow) || InputManager.GetKeyDown(KeyCode.LeftArrow))
					{
					TutorialNumber = 4;
					inUse = false;
					}//if any of the arrow keys are down, continue
				yield return null;
				}//while
			}else if(tut =="Tutorial4")
			{
			TutorialNumber = 5;
			inUse = false;
			}else if(tut == "Tutorial5")
			{
			//Enable player to interact with npc
			TutorialNumber = 6;
			enableNPC = true;
			inUse = false;
			}//end guide 5 and go to npc
		else if(tut == "Tutorial6")
			{
			//when player finishes npc, go back to reading camera mode
			TutorialNumber = 7;
			enableNPC = true;
			inUse = false;
			}//end guide and go to reading

		}//move t

	// start the tutorial with cooldown and wait //

	IEnumerator showTutorial(float seconds, string tut)
		{
		// Set before the wait so that the Update calls during the delay do not start duplicates.
		inUse = true;
		//wait time before beginning
		yield return new WaitForSeconds(seconds);
		//enable tutorial
		enableTutorial(tut, true);
		StartCoroutine(FadeIn());
		// Each step stays on screen for its delay plus 3 seconds, for example 5 seconds for the
		// 2-second steps, before fading out.
		yield return new WaitForSeconds(seconds + 3.0f);
		StartCoroutine(FadeOut(tut));
		}
		
	#endregion End Tutorial guide
	
	#region Tutorial Checkers
	// Enable or disable nessesary booleans each step //
	private void enableTutorial(string tut, bool choice)
		{
		// Unknown names are ignored, so a misspelled step name never shows and never hides.
		switch(tut)
			{
			case "intro":
			intro = choice;
			break;
			case "Tutorial1":
			Tutorial1 = choice;
			break;
			case "Tutorial2":
			Tutorial2 = choice;
			break;
			case "Tutorial3":
			Tutorial3 = choice;
			break;
			case "Tutorial4":
			Tutorial4 = choice;
			break;
			case "Tutorial5":
			Tutorial5 = choice;
			break;
			case "Tutorial6":
			Tutorial6 = choice;
			break;
			}//switch
		}//checker
	#endregion
}//class
