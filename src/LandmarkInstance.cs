/*
 * When an object named "Player" or "Graphics" enters this trigger, the landmark's record is loaded
 * from XMLStorage and its title, description and picture are shown through LandmarkInterface; the
 * cursor is freed and the game is paused. Leaving the trigger relocks the cursor and restores
 * control and time. While inside, Update writes landmarkName into the loaded record every frame.
 */
using UnityEngine;

public class LandmarkInstance : MonoBehaviour {

    public string landmarkName;
    XMLStorage landmark;


    [SerializeField]
    Texture2D landmarkPicture;
    public GameObject Player;
    /// <summary>
    /// True only between trigger enter and exit; OnTriggerEnter assigns landmark before setting it,
    /// so Update never reaches a null landmark.
    /// </summary>
    bool enter;        



    void Awake()
    {
        Player = GameObject.Find("Player");
    }

	// Use this for initialization
	void Start () {
      
        enter = false;
	
	}
	
	// Update is called once per frame
	void Update () {
    if(enter)
        {
            landmark.TName = landmarkName;
        }
    
	
	}



    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Player" || other.name == "Graphics")
        {
            Screen.lockCursor = false;
            Screen.showCursor = true;

            GUIManager.instance._locatorCurrentIndex = 0;

             landmark = new XMLStorage(landmarkName, "landmark");
            LandmarkInterface.instance.displayOnOff(true, landmark.Title,landmark.Description);
            LandmarkInterface.instance.landmarkPic = landmarkPicture;
            enter = true;
            DisableOtherComponents(false);
        }
    
    }



    void OnTriggerExit(Collider other)
    {
        if (other.name == "Player" || other.name == "Graphics")
        {
            Screen.lockCursor = true;
            Screen.showCursor = false;
            
            enter = false;
            DisableOtherComponents(true);
           NPC_Interface.instance.showNPCDialog = false;
         
        }

    }




    /// <summary>
    /// False hides the GUI and NPC interface, disables mouse look and movement, and sets timeScale
    /// to 0; true undoes each step.
    /// </summary>
    public void DisableOtherComponents(bool choice)
    {
        GUIManager.instance.show = choice;

        
        NPC_Interface.instance.showInterface(choice, null, null, null);
        Player.GetComponent<MouseLook>().enabled = choice;
        Player.GetComponent<PlayerMovement>().enabled = choice;
        GUIManager.instance.show = choice;
        
        if (choice)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
        }
    }




}
