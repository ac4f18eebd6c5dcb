using UnityEngine;

public class titleContinue : MonoBehaviour {

	void Update () {
		// Holding any of the three mouse buttons moves on to scene 1 with a white fade.
		if(Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2)) {
			AutoFade.LoadLevel(1,2,1,Color.white);
			Destroy(this);
		}
		//tutorial for destroy
		Destroy(GameObject.Find("Player")); //red cross didnt worked temporarily fix
	}

}
