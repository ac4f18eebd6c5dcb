using UnityEngine;


using TeamUtility.IO;

public class Loadtutorial : MonoBehaviour
{
	void Start()
	{		
		DestroyAllGameObjects();
	}
	
	// Update is called once per frame
	void Update ()
	{			
		GameObject.Destroy(GameObject.Find("Player"));
		
		// Runs every frame, so the Player removal and the fade-load request repeat until this
		// scene unloads.
		AutoFade.LoadLevel (2, 2, 1, Color.black);
	}
	
	public void DestroyAllGameObjects()
	{
		GameObject[] allGO = GameObject.FindObjectsOfType<GameObject>();
		for (var i = 0; i < allGO.Length; i++)
		{
			// This loader's own object stays, so its Update goes on to load the tour.
			if(allGO[i] == gameObject)
			{
				continue;
			}
			GameObject.Destroy(allGO[i]);
		}
	}
}
