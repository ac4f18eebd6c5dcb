/*
 * Holds one shared, scene-persistent flag saying an NPC conversation is active, along with the
 * name of that NPC, so NPCs can stop a second one from starting.
 */
using UnityEngine;

public class NPC_Disabler : MonoBehaviour
{
	public string usingNpcName;
	public bool usingNPC;
	
	private static NPC_Disabler _instance;
	public static NPC_Disabler instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<NPC_Disabler>();
				DontDestroyOnLoad (_instance.gameObject); 
			}
			return _instance;
		}
	}
	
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
}
