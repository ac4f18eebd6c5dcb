using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Scene-wide holder for the fast-travel point objects. It is kept across scene loads like the
/// other singletons.
/// </summary>
public class FastTravel : MonoBehaviour {
	private static FastTravel _instance;
	public static FastTravel instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<FastTravel>();
				//Tell unity not to destroy this object when loading a new scene!
				DontDestroyOnLoad(_instance.gameObject);
			}
			
			return _instance;
		}
	}
	
	void Awake()
	{
		if (_instance == null)
		{
			//If I am the first instance, make me the Singleton
			_instance = this;
			DontDestroyOnLoad(this);
		}else{
			//If a Singleton already exists and you find
			//another reference in scene, destroy it!
			if(this != _instance)
				Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Public so it can be set in the Inspector. The list keeps points in the order they are given.
	/// </summary>
	public List<GameObject> TravelPoints = new List<GameObject>(); 
}
