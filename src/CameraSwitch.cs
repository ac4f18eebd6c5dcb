/*
 * Plays an intro camera animation and then gives control to the player. Player movement, the GUI
 * and the player camera stay off until Loading finishes. Six seconds after the animation starts,
 * they are switched on and the script disables itself.
 */
using UnityEngine;
using System.Collections;

public class CameraSwitch : MonoBehaviour {
	
	[SerializeField]
	Camera camera1;
	[SerializeField]
	Camera camera2;
	
	void Awake(){
		enableComponents(false);
	}
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(StartZoom());
		
	}
	
	public IEnumerator StartZoom(){
		
		enableComponents(false);
		while(Loading.instance.loading){
			yield return null;
		}
		camera2.animation.Play();
		StartCoroutine(StartTour());
		
	}
	
	IEnumerator StartTour(){
		yield return new WaitForSeconds(6);
		enableComponents(true);
		enabled = false;
		SoundManager.instance.startPlaying = true;
		
	}
	
	void enableComponents(bool choice){
		GameObject.Find("Player").GetComponent<PlayerMovement>().enabled = choice;
		GUIManager.instance.show = choice;
		GUIManager.instance.showMenubuttons = choice;
		camera1.enabled = choice;
		// The two cameras are always in opposite states, so exactly one of them renders.
		camera2.enabled = !choice;
		SoundManager.instance.startPlaying = choice;
	}
}
