using UnityEngine;
using System.Collections;

/// <summary>
/// Draws the side banner for the current tutorial step. The message box moves down by 70 pixels at
/// each step, from y 93 up to 443.
/// </summary>
public class TutorialGuide : MonoBehaviour 
	{
	//The text to use currently
	string guideMessage;
	//The different textures to use for the top banner
	[SerializeField]
	Texture2D guideTutor;
	[SerializeField]
	Texture2D guideTutor1;
	[SerializeField]
	Texture2D guideTutor2;
	[SerializeField]
	Texture2D guideTutor3;
	[SerializeField]
	Texture2D guideTutor4;
	[SerializeField]
	Texture2D guideTutor5;
	[SerializeField]
	Texture2D guideTutor6;
	//Check if banner is shown
	bool showGuideText = true;
	//Banner and text rects
	Rect rectBG = new Rect(-1, -1, Screen.width + 1, Screen.height + 1);
	Rect rectTextMsg = new Rect(35f, 93f, 350, 51);

	void OnGUI()
		{
		if(showGuideText == true)
			{
			//Draw it to the screen and set up the text, purpose is for "what is it?" guide
			GUI.Box(rectTextMsg, " ");
			TutorialManager.instance.drawText(rectTextMsg, guideMessage);
			}//if texxt

		// The outer texture is drawn every frame, even when the text box is hidden.
		GUI.DrawTexture(rectBG, guideTutor);//outer rect

		//Setup each of the guide messages and their respective text and textures
		if (TutorialManager.instance.intro == true)
			{
			changeContents("Welcome!",true,guideTutor1,rectBG,guideTutor1,new Rect(35f,93f,350,51));
			}//intro tut
		else if(TutorialManager.instance.Tutorial1 == true)
			{
			changeContents("Move your mouse.",true,guideTutor2,rectBG,guideTutor2,new Rect(35f,163f,350,51));
			}//tut 1
		else if(TutorialManager.instance.Tutorial3 == true)
			{
			changeContents("    Use arrow keys to move.",true,guideTutor3,rectBG,guideTutor3,new Rect(35f,233f,350,51));
			}//tut 3
		else if(TutorialManager.instance.Tutorial5 == true)
			{
			changeContents("     Right Click to view pointer",true,guideTutor4,rectBG,guideTutor4,new Rect(35f,303f,350,51));
			}//5
		else if(TutorialManager.instance.Tutorial6 == true)
			{
			changeContents("    Ask people around you.",true,guideTutor5,rectBG,guideTutor5,new Rect(35f,373f,350,51));
			}//tut 6
		else if(TutorialManager.instance.Tut1 == true && TutorialManager.instance.Tut2 == true)
			{
			changeContents("  Thank you for your time!.",true,guideTutor6,rectBG,guideTutor6,new Rect(35f,443f,350,51));
			}//ending
		}//on gui
	IEnumerator ending()
		{
		yield return new WaitForSeconds(3.0f);
		changeContents("     Talk to NPC with white shirt.",true,guideTutor6,rectBG,guideTutor6,new Rect(35f,443f,350,51));
		}//end WaitForSeconds

	void changeContents(string msg, bool boolguide, Texture2D guideTut, Rect rectBg, Texture2D textureGuide, Rect rect)
		{
		//changes the different contents
		rectTextMsg = rect;
		guideMessage = msg;
		showGuideText = boolguide;
		guideTutor = guideTut;
		GUI.DrawTexture(rectBg, textureGuide);
		}//change contents
	}//class
