/*
 * Holds game settings in one component that survives scene loads. Every frame it pushes volume,
 * field of view and quality level into the audio sources, the camera and QualitySettings. Keyboard
 * bindings live separately in InputManager's "Keyboard" configuration. RestoreDefaultKeySettings
 * and HandleKeyScanResult rewrite those bindings, and Save and Load store them as XML in
 * PlayerPrefs. Awake must find an active "Player" with a child Camera before Update or the update
 * methods run, since they read player and mainCamera.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using TeamUtility.IO;

public class SettingsConfig : MonoBehaviour 

	{
	//Settings related
	public int LandmarkCount;
	public float masterVolume;
	public float sfxVolume;
	public float musicVolume;
	public float fieldOfView;
	public int QualityLevel;
	public string ForwardKey;
	public string BackwardKey;
	public string LeftKey;
	public string RightKey;
	public Camera mainCamera;
	public GameObject player;
	//music objects
	[SerializeField]
	private GameObject music1;
	[SerializeField]
	private GameObject music2;
	[SerializeField]
	private GameObject music3;
	[SerializeField]
	private GameObject music4;
	[SerializeField]
	private GameObject music5;
	[SerializeField]
	private GameObject music6;
	//instance of class
	private static SettingsConfig _instance;
	
	/// <summary>
	/// Falls back to a scene search when no Awake has registered an instance yet, and marks the
	/// found object persistent as Awake does.
	/// </summary>
	public static SettingsConfig instance
		{
		get
			{
			if (_instance == null)
				{
				_instance = FindObjectOfType<SettingsConfig>();
				DontDestroyOnLoad(_instance.gameObject);
				}
			
			return _instance;
			}
		}
	// Use this for initialization
	void Awake()
		{
		// The first instance registers itself. A later duplicate destroys its object, but Destroy
		// takes effect at frame end, so the rest of Awake still runs for it.
		if (_instance == null)
			{
			_instance = this;
			DontDestroyOnLoad(this);
			}
		else if (this != _instance)
			{
			Destroy(gameObject);
			}
		defaultSettings();
		// Precondition: an active object named "Player" must exist, or the camera lookup on the
		// next line fails.
		player = GameObject.Find("Player");
		mainCamera = player.GetComponentInChildren<Camera>();
		// The kept instance takes them too, so a reloaded scene's new Player gets the stored
		// settings.
		_instance.player = player;
		_instance.mainCamera = mainCamera;
		}
	// Update is called once per frame
	void Update()
		{
		// Reapplying every frame means any change to these public fields shows up on the next
		// frame without an explicit update call.
		updateFieldOfView(fieldOfView);
		updateQualitySettings(QualityLevel);
		updateAudio(masterVolume, sfxVolume, musicVolume);
	}
	public void updateFieldOfView(float fov)
		{
		mainCamera.fieldOfView = fov;
	}
	public void updateAudio(float master, float sfx,float music)
		{
		//Change the audio settings
		AudioListener.volume = master;
		// The sfx volume is set only on the AudioSource attached to the Player object itself. All
		// six music objects must be assigned in the Inspector and carry an AudioSource.
		player.GetComponent<AudioSource>().volume = sfx;
		music1.GetComponent<AudioSource>().volume = music;
		music2.GetComponent<AudioSource>().volume = music;
		music3.GetComponent<AudioSource>().volume = music;
		music4.GetComponent<AudioSource>().volume = music;
		music5.GetComponent<AudioSource>().volume = music;
		music6.GetComponent<AudioSource>().volume = music;
	}
	public void updateQualitySettings(int level)
		{
		//Change quality level and disable any post processing ecffects
		QualitySettings.SetQualityLevel(level,true);
		// Only 0 and 1 have their own branches; every other value, including the default 3 and any
		// negative number, takes the last branch. For example, 3 enables bloom with threshold 0.5,
		// 2 blur iterations and spread 1.5.
		if(level == 0)
			{
			mainCamera.GetComponent<BloomAndLensFlares>().enabled = false;
			}//if low, disable the bloom effect
		else if(level == 1)
			{
			mainCamera.GetComponent<BloomAndLensFlares>().enabled = true;
			mainCamera.GetComponent<BloomAndLensFlares>().bloomThreshhold = 0.73f;
			mainCamera.GetComponent<BloomAndLensFlares>().bloomBlurIterations = 3;
			mainCamera.GetComponent<BloomAndLensFlares>().sepBlurSpread = 5.11f;
			}//else if medium, set the bloom values to medium
		else
			{
			mainCamera.GetComponent<BloomAndLensFlares>().enabled = true;
			mainCamera.GetComponent<BloomAndLensFlares>().bloomThreshhold = 0.5f;
			mainCamera.GetComponent<BloomAndLensFlares>().bloomBlurIterations = 2;
			mainCamera.GetComponent<BloomAndLensFlares>().sepBlurSpread = 1.5f;
			}//Else set the bloom values for the higher levels
		}
	/// <summary>
	/// Only records the key names; InputManager bindings are left untouched. Note the parameter
	/// order is right before left.
	/// </summary>
	public void updateKeySettings(string forward, string backward, string right, string left)
		{
		//Update the keys
		ForwardKey = forward;
		BackwardKey = backward;
		LeftKey = left;
		RightKey = right;
		}
	/// <summary>
	/// Resets the fields only; the camera, audio and quality take the new values on the next
	/// Update. InputManager bindings are unaffected.
	/// </summary>
	public void defaultSettings()
		{
		//Change settings back to defaut
		sfxVolume = 0.3f;
		masterVolume = 1;
		musicVolume = 1;
		fieldOfView = 60f;
		QualityLevel = 3;
		ForwardKey = "W";
		BackwardKey = "S";
		LeftKey = "A";
		RightKey = "D";
		}

	public void RestoreDefaultKeySettings()
        {
            // Arrows become the primary keys and WASD the alternates; up and right fill the
            // positive side, down and left the negative side.
            var forwardAxis = InputManager.GetAxisConfiguration("Keyboard", "Vertical");
            var backwardAxis = InputManager.GetAxisConfiguration("Keyboard", "Vertical");
            var leftAxis = InputManager.GetAxisConfiguration("Keyboard", "Horizontal");
            var rightAxis = InputManager.GetAxisConfiguration("Keyboard", "Horizontal");

            SetKey(forwardAxis, KeyCode.UpArrow, true);
            SetKey(backwardAxis, KeyCode.DownArrow, false);
            SetKey(leftAxis, KeyCode.LeftArrow, false);
            SetKey(rightAxis, KeyCode.RightArrow, true);

            SetAltKey(forwardAxis, KeyCode.W, true);
            SetAltKey(backwardAxis, KeyCode.S, false);
            SetAltKey(leftAxis, KeyCode.A, false);
            SetAltKey(rightAxis, KeyCode.D, true);
        }
        /// <summary>
        /// args[0] must be the axis name string and args[1] the positive flag, or the casts throw.
        /// A rejected key returns false and leaves the scan index as it was. KeyCode.None is
        /// accepted but binds nothing.
        /// </summary>
        public bool HandleKeyScanResult(KeyCode key, params object[] args)
        {
            if (!IsValidKeyboardKey(key))
            {
                return false;
            }

            string axisName = (string)args[0];
			bool positive = (bool)args[1];

			if (key != KeyCode.None)
			{
				AxisConfiguration axisConfig = InputManager.GetAxisConfiguration("Keyboard", axisName);

				// An unknown axis name is skipped silently, yet the scan still ends and returns
				// true.
				if (axisConfig != null)
				{
					SetKey(axisConfig, key, positive);
				}
			}
			
			GUIManager.instance._ScanIndex = 0;
			return true;
		}

		public bool IsValidKeyboardKey(KeyCode key)
		{
			// Rejects every joystick button code, which are ordered from JoystickButton0 upward in
			// the enum.
			if (key >= KeyCode.JoystickButton0)
			{
				return false;
			}
			
			// non-valid keyboard keys for axis configurations
			if (key == KeyCode.LeftApple || key == KeyCode.RightApple)
			{
				return false;
			}
			if (key == KeyCode.LeftWindows || key == KeyCode.RightWindows)
			{
				return false;
			}
			if (key == KeyCode.Mouse0 || key == KeyCode.Mouse1)
			{
				return false;
			}
			
			return true;
		}

		public void SetKey(AxisConfiguration axisConfig, KeyCode key, bool positive)
		{
			if (positive)
			{
				// Backspace clears the binding by storing KeyCode.None instead of binding
				// Backspace itself.
				axisConfig.positive = (key == KeyCode.Backspace) ? KeyCode.None : key;
			}
			else
			{
				axisConfig.negative = (key == KeyCode.Backspace) ? KeyCode.None : key;
			}
		}
		public void SetAltKey(AxisConfiguration axisConfig, KeyCode key, bool positive)
		{
			if (positive)
			{
				axisConfig.altPositive = (key == KeyCode.Backspace) ? KeyCode.None : key;
			}
			else
			{
				axisConfig.altNegative = (key == KeyCode.Backspace) ? KeyCode.None : key;
			}
		}

		/// <summary>
		/// Reads only the primary keys, not the alternates. Returns an empty string both when the
		/// axis is missing and when that side is unbound.
		/// </summary>
		public string GetKeyName(string axisName, bool positive)
		{
			var axisConfig = InputManager.GetAxisConfiguration("Keyboard", axisName);

			if (axisConfig != null)
			{
				if (positive)
				{
					return (axisConfig.positive != KeyCode.None) ? axisConfig.positive.ToString() : string.Empty;
				}
				else
				{
					return (axisConfig.negative != KeyCode.None) ? axisConfig.negative.ToString() : string.Empty;
				}
			}

			return string.Empty;
		}
		public void Load()
		{
			// Without a saved entry, the current InputManager configuration is left as it is.
			if (PlayerPrefs.HasKey("ControlsMenu.InputConfig"))
			{
				string xmlString = PlayerPrefs.GetString("ControlsMenu.InputConfig");
				using(var stringReader = new System.IO.StringReader(xmlString))
				{
					var inputLoader = new InputLoaderXML(stringReader);
					InputManager.Load(inputLoader);
				}
			}
		}
		public void Save()
		{
			var outputStringBuilder = new StringBuilder();
			var inputSaver          = new InputSaverXML(outputStringBuilder);
			
			InputManager.Save(inputSaver);
			
			// Overwrites any earlier saved configuration under the same key that Load reads.
			PlayerPrefs.SetString("ControlsMenu.InputConfig", outputStringBuilder.ToString());
		}
	}
