using UnityEngine;
using System.Collections;
public class tutorialSkip : MonoBehaviour {
	void Update () {
		// Holding Escape loads scene 3 with a black fade. Destroying the component stops the load
		// from repeating every frame.
		if (Input.GetKey(KeyCode.Escape)) {
			AutoFade.LoadLevel(3,2, 1, Color.black);
			Destroy(this);
		}
	}
	void OnGUI () {
		GUI.depth=99; //1=up 99=down
		StartCoroutine(skipTutorial());
		GUI.Box(new Rect(805,500,200,100), "press ESCAPE to continue tour",TutorialManager.instance.styleText);
	}
	
	IEnumerator skipTutorial () {
		yield return new WaitForSeconds(10.0f);
	}
}
