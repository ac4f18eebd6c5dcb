/*
 * Keeps the NPC dialog state in one scene-persistent instance and draws it with OnGUI.
 * showInterface sets visibility, name, type and message in a single call. OnGUI draws only the
 * message, over a background texture, at fixed pixel positions.
 */
using UnityEngine;

public class NPC_Interface : MonoBehaviour 
{
	/*
	 * Class Description
	 * --- This class controls the UI of the npc 
	 * 
	 * Exceptions
	 * --- NONE
	 * 
	 * Class constant/s
	 * --- NONE
	 * 
	 */
	
	#region Variable

	[SerializeField]
	private GUIStyle npcDialogStyle;	
	[SerializeField]
	private Texture2D npcDialogTexture;
	private string npcName;
	private string npcType;
	private string npcMessage;

	public bool showNPCDialog;
	
	private Rect rectDialogBox;
	private Rect rectDialogText;
	
	private static NPC_Interface _instance;
	public static NPC_Interface instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<NPC_Interface>();
				DontDestroyOnLoad (_instance.gameObject); 
			}
			return _instance;
		}
	}
	
	#endregion
	
	#region Functions
	
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad (this); 
		}
		else
		{
			if (this != _instance)
			{  
				Destroy (this.gameObject);
			}
		}
	}

	// Use this for initialization
	void Start () 
	{
		initComponents ();
	}
	
	// initialize things
	void initComponents()
	{
		npcName = " ";
		npcType = " ";
		showNPCDialog = false;
	}
	
	void OnGUI ()
	{
		if (showNPCDialog == true)
		{
			// Positions are absolute pixels and are not scaled to the screen; the text rectangle
			// starts 15 px inside the 353 px box and is 320 px wide.
			rectDialogBox = new Rect(652, 290, 353, 206);
			rectDialogText = new Rect(667, 290, 320, 206);
			
			GUI.DrawTexture(rectDialogBox, npcDialogTexture);
			GUI.Box(rectDialogText, npcMessage, npcDialogStyle);
		}
	}

	/// <summary>
	/// Closing passes null for name, type and message, so the stored values are cleared as the box
	/// hides.
	/// </summary>
	public void showInterface(bool choice, string name, string type, string message)
	{
		enableDialogBox(choice);
		setNPCName(name);
		setNPCType(type);
		setNPCMessage (message);
	}

	public void enableDialogBox (bool choice)
	{
		showNPCDialog = choice;
	
	}

	public bool returnInterface()
	{
		return showNPCDialog;
	}

	void setNPCName(string name)
	{
		npcName = name;
	}

	void setNPCType(string type)
	{
		npcType = type;
	}

	void setNPCMessage(string message)
	{
		npcMessage = message;
	}
	#endregion
}
