/*
 * Drives one NPC. It reads its display name and message from XMLParser once the XML has loaded,
 * then patrols waypoints with a NavMeshAgent unless its NPCType is an idle type. When the player's
 * collider enters its trigger and no other NPC is in use, it claims the NPC_Disabler slot and
 * mutes sound effects after saving their volume. It then stops, faces the player, plays an
 * animation for its type and opens the NPC_Interface dialog. Leaving the trigger releases the
 * slot, restores the volume, animation and movement, and closes the dialog.
 */
using UnityEngine;
using System.Collections;

public class NPC_Instance : MonoBehaviour 
{
	/*
	 * Class Description
	 * --- This class controls the npc functionality
	 * 
	 * Exceptions
	 * --- NONE ---
	 * 
	 * Global Variables Manipulated
	 * --- NONE ---
	 * 
	 * Class constant/s
	 * --- NONE ---
	 * 
	 */
	
	#region Variables

	[SerializeField]
	private string NPCName;
	[SerializeField]
	private string NPCType;
	[SerializeField]
	private string NPCMessage;

	[SerializeField]
	private GameObject player;
	[SerializeField]
	private float walkSpeed = 0.8f;
	private float sFxVol;
	private Transform target;
	
	public Transform[] destination;
	private bool walk;
	[SerializeField]
	private float patrolTimer;
	[SerializeField]
	private int wayPointIndex;
	
	private NavMeshAgent nav;

	#endregion

	#region
	void Awake ()
	{
		initComponents();
	}

	void initComponents()
	{
		StartCoroutine(getInfoFromXml());
		nav = gameObject.GetComponent<NavMeshAgent>();
		player = GameObject.Find("Player");
		target = player.transform;
		// Only the four idle types stand still, and any other type, including an unset one,
		// patrols.
		if (NPCType == "idle1" || NPCType == "dialogue_idle" || NPCType == "idle2" || NPCType == "idle3")
		{
			walk = false;
		}
		else
		{
			walk = true;
		}
	}

	/// <summary>
	/// Checks once per frame until the XML is loaded, then reads entries keyed by the GameObject
	/// name and by that name plus "Msg".
	/// </summary>
	IEnumerator getInfoFromXml()
	{
		while(!XMLParser.instance.loadXML)
		{
			yield return null;
		}

		NPCName = XMLParser.instance.getXMLInfo(this.name);
		NPCMessage = XMLParser.instance.getXMLInfo(this.name + "Msg");
	}
	
	// Use this for initialization
	void Start () 
	{
		if(NPCType == "dialogue_walk" || NPCType == "snob" || NPCType == "friendly")
		{
			animation.Play("NPC_Walk");
		}
		else
		{
			animation.Play("NPC_idle");
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (walk)
		{
			Walking();
		}
	}
	#endregion

	#region On Trigger Enter
	void OnTriggerEnter (Collider other)
	{
		// The Player or its Graphics collider passes only while no NPC is in use, so a second NPC
		// neither talks nor saves the muted volume.
		if ((other.name == "Player" || other.name == "Graphics") && getNPCDisablerInfo() == false)
		{
			// The volume is saved before disableOtherNPC sets it to 0, so leaving the trigger can
			// put it back.
			sFxVol = SettingsConfig.instance.sfxVolume;
			disableOtherNPC(true);

			if(NPCType ==  "dialogue_walk" || NPCType ==  "dialogue_idle")
			{
				changeComponents(false);
				lookAtPlayer();
				StartCoroutine(changeAnim("NPC_Talk", 3.5f));
			}
			else if (NPCType == "snob")
			{
				changeComponents(false);
				lookAtPlayer();
				StartCoroutine(changeAnim("NPC_idle", 2.1f));		
			}
			else if (NPCType == "friendly")
			{
				changeComponents(false);
				lookAtPlayer();
				StartCoroutine(changeAnim("NPC_Wave", 3.0f));
			}
			
			// Every type other than idle1, idle2 and idle3 opens the dialog, whichever animation
			// branch ran above.
			if (NPCType != "idle1" && NPCType != "idle2" && NPCType != "idle3")
			{
				NPC_Interface.instance.showInterface(true, NPCName, NPCType, NPCMessage);
			}
		}
	}	

	IEnumerator WaitForAFewSeconds(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		
	}
	
	void disableOtherNPC(bool choice)
	{
		NPC_Disabler.instance.usingNPC = choice;
		if(choice == true)
		{
			NPC_Disabler.instance.usingNpcName = name;
			SettingsConfig.instance.sfxVolume = 0;
		}
		else
		{
			SettingsConfig.instance.sfxVolume = sFxVol;
		}
	}
	
	bool getNPCDisablerInfo()
	{
		return NPC_Disabler.instance.usingNPC;
	}
	
	void lookAtPlayer()
	{
		transform.LookAt(target);
		// After facing the player, the NPC moves 5 × deltaTime units toward it, which is a single
		// small step because this runs once per trigger entry.
		transform.rotation = Quaternion.Slerp (transform.rotation, 
		                                       Quaternion.LookRotation(target.position - transform.position), 3 * Time.deltaTime);
		transform.Translate(Vector3.forward * 5 * Time.deltaTime);
	}
	
	#endregion

	#region On Trigger Exit
	/// <summary>
	/// Unity runs this trigger handler as a coroutine. dialogue_walk and friendly wave for 1 second
	/// before walking again. Only the NPC in use is let go; leaving one that stayed out does nothing.
	/// </summary>
	IEnumerator OnTriggerExit (Collider other)
	{
		if((other.name == "Player" || other.name == "Graphics") && NPC_Disabler.instance.usingNpcName == name)
		{
			disableOtherNPC(false);
			animation.Stop();

			if(NPCType ==  "dialogue_walk" || NPCType == "friendly")
			{
				animation.CrossFade("NPC_Wave");
				yield return new WaitForSeconds(1f);
			}

			if(NPCType == "dialogue_walk" || NPCType == "friendly" || NPCType == "snob")
			{
				animation.CrossFade("NPC_Walk");
			}
			else
			{
				animation.CrossFade("NPC_idle");
			}

			changeComponents(true);
			if(NPCType != "idle1" && NPCType != "idle2" && NPCType != "idle3")
			{
				NPC_Interface.instance.showInterface(false, null, null, null);
			}
		}
	}
	#endregion

	#region 
	void changeComponents(bool choice)
	{
		if(choice == true)
		{
			nav.Resume();
		}
		else
		{
			nav.Stop();
		}
		player.GetComponent<PlayerMovement>().enabled = choice;

		// walk is switched only for patrolling types, so idle and dialogue_idle NPCs stay where
		// they are when released.
		if (NPCType != "idle1" && NPCType != "idle2" && NPCType != "idle3" && NPCType != "dialogue_idle")
		{
			walk = choice;
		}
	}
	
	/// <summary>
	/// The player stays frozen by changeComponents(false) only for the animation's length, for
	/// example 3.5 seconds for NPC_Talk, before movement comes back.
	/// </summary>
	IEnumerator changeAnim(string anim, float seconds)
	{
		animation.CrossFade(anim);
		yield return new WaitForSeconds(seconds);
		
		player.GetComponent<PlayerMovement>().enabled = true;
	}
	
	void Walking()
	{
		nav.speed = walkSpeed;
		// Within 1 unit of the current waypoint the index moves on and wraps around: with 3
		// destinations it goes 0, 1, 2, 0.
		if (nav.remainingDistance == 0 || nav.remainingDistance < 1)
		{
			if (wayPointIndex == destination.Length - 1)
			{
				wayPointIndex = 0;
			}
			else
			{
				wayPointIndex +=1;
			}
		}
		// The destination is set again every frame, which also sends the agent to the new waypoint
		// right after a switch.
		nav.destination = destination[wayPointIndex].position;
	}
	
	#endregion
}
