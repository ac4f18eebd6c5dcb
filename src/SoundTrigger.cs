using UnityEngine;

public class SoundTrigger : MonoBehaviour 
	{
	public GameObject soundManager; // the global soundmanager class
	public AudioClip sound; // sound to implement
	/// <summary>
	/// Any collider entering triggers this, not only the player; the manager must handle
	/// "Interrupt" and "EndInterrupt", otherwise SendMessage logs an error.
	/// </summary>
	void OnTriggerEnter(Collider other) 
		{
		//Send the command of interrupt with the sound
		this.soundManager.SendMessage("Interrupt",this.sound);
		}//when entered, send message
	void OnTriggerExit(Collider other) 
		{
			this.soundManager.SendMessage("EndInterrupt");	
		}//when not entered, then end the sound
	}//class trigger
