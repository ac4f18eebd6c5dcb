// Replacement for the third-party TeamUtility.IO input asset, written from its callers in src/
// (SettingsConfig, GUIManager, MouseLook, PlayerMovement, TutorialManager, TutorialNpcInstance).
// One configuration, "Keyboard", by default: axes Horizontal and Vertical from the arrow keys with
// WASD as alternates, Mouse X and Mouse Y from the pointer, and the button Jump on Space. A key scan
// hands each key pressed to its handler until the handler takes one, or gives it KeyCode.None at
// the timeout, counted in unscaled time. An InputManager component in the scene holds the
// configurations and is kept across scene loads; its Update runs the scan.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using UnityEngine;

namespace TeamUtility.IO
{
	public delegate bool KeyScanHandler(KeyCode key, object[] args);

	public sealed class AxisConfiguration
	{
		public string name;
		public KeyCode positive, negative, altPositive, altNegative;
		/// <summary>0 for the pointer's x, 1 for its y; -1 for an axis read from keys.</summary>
		public int mouseAxis = -1;

		internal float Value()
		{
			if (mouseAxis >= 0) return Input.GetAxisRaw(mouseAxis == 0 ? "Mouse X" : "Mouse Y");
			return (Held(positive, altPositive) ? 1 : 0) - (Held(negative, altNegative) ? 1 : 0);
		}

		internal static bool Held(KeyCode key, KeyCode alt)
		{
			return key != KeyCode.None && Input.GetKey(key) || alt != KeyCode.None && Input.GetKey(alt);
		}
	}

	public sealed class InputConfiguration
	{
		public string name;
		public List<AxisConfiguration> axes = new List<AxisConfiguration>();
	}

	public class InputManager : MonoBehaviour
	{
		static InputManager _instance;
		static readonly KeyCode[] keys = Enum.GetValues(typeof(KeyCode)).Cast<KeyCode>().Where(k => k != KeyCode.None).Distinct().ToArray();
		List<InputConfiguration> configurations;
		KeyScanHandler scanHandler;
		object[] scanArgs;
		float scanEnd;

		void Awake()
		{
			if (_instance == null)
			{
				_instance = this;
				DontDestroyOnLoad(this);
				configurations = new List<InputConfiguration> { DefaultConfiguration() };
			}
			else if (this != _instance)
			{
				Destroy(gameObject);
			}
		}

		static InputConfiguration DefaultConfiguration()
		{
			InputConfiguration keyboard = new InputConfiguration { name = "Keyboard" };
			keyboard.axes.Add(new AxisConfiguration { name = "Horizontal", positive = KeyCode.RightArrow, negative = KeyCode.LeftArrow, altPositive = KeyCode.D, altNegative = KeyCode.A });
			keyboard.axes.Add(new AxisConfiguration { name = "Vertical", positive = KeyCode.UpArrow, negative = KeyCode.DownArrow, altPositive = KeyCode.W, altNegative = KeyCode.S });
			keyboard.axes.Add(new AxisConfiguration { name = "Mouse X", mouseAxis = 0 });
			keyboard.axes.Add(new AxisConfiguration { name = "Mouse Y", mouseAxis = 1 });
			keyboard.axes.Add(new AxisConfiguration { name = "Jump", positive = KeyCode.Space });
			return keyboard;
		}

		void Update()
		{
			if (scanHandler == null) return;
			if (Time.realtimeSinceStartup >= scanEnd)
			{
				KeyScanHandler handler = scanHandler;
				scanHandler = null;
				handler(KeyCode.None, scanArgs);
				return;
			}
			foreach (KeyCode key in keys)
				if (scanHandler != null && Input.GetKeyDown(key) && scanHandler(key, scanArgs))
					scanHandler = null;
		}

		static AxisConfiguration Axis(string name)
		{
			AxisConfiguration axis = GetAxisConfiguration("Keyboard", name);
			if (axis == null) throw new ArgumentException("Input Axis " + name + " is not setup.");
			return axis;
		}

		/// <summary>-1, 0 or 1 from the axis' keys held now; the pointer's movement for a mouse axis.</summary>
		public static float GetAxis(string name) { return Axis(name).Value(); }

		public static bool GetButton(string name)
		{
			AxisConfiguration button = Axis(name);
			return AxisConfiguration.Held(button.positive, button.altPositive);
		}

		public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }

		public static bool GetMouseButtonUp(int button) { return Input.GetMouseButtonUp(button); }

		/// <summary>The live axis, so that changing its keys changes what GetAxis reads; null when unknown.</summary>
		public static AxisConfiguration GetAxisConfiguration(string inputConfigName, string axisName)
		{
			InputConfiguration configuration = _instance.configurations.FirstOrDefault(c => c.name == inputConfigName);
			return configuration == null ? null : configuration.axes.FirstOrDefault(a => a.name == axisName);
		}

		public static bool IsScanning { get { return _instance.scanHandler != null; } }

		public static void StartKeyScan(KeyScanHandler scanHandler, float timeout, string cancelScanButton, params object[] userData)
		{
			_instance.scanHandler = scanHandler;
			_instance.scanArgs = userData;
			_instance.scanEnd = Time.realtimeSinceStartup + timeout;
		}

		public static void CancelScan() { _instance.scanHandler = null; }

		public static void Save(InputSaverXML saver) { saver.Save(_instance.configurations); }

		/// <summary>The loaded configurations take the place of the current ones.</summary>
		public static void Load(InputLoaderXML loader) { _instance.configurations = loader.Load(); }
	}

	/// <summary>Writes every configuration's axes and keys as XML.</summary>
	public sealed class InputSaverXML
	{
		readonly StringBuilder output;
		public InputSaverXML(StringBuilder output) { this.output = output; }

		internal void Save(List<InputConfiguration> configurations)
		{
			XElement root = new XElement("Input", configurations.Select(c => new XElement("InputConfiguration",
				new XAttribute("name", c.name),
				c.axes.Select(a => new XElement("AxisConfiguration",
					new XAttribute("name", a.name),
					new XAttribute("positive", a.positive), new XAttribute("negative", a.negative),
					new XAttribute("altPositive", a.altPositive), new XAttribute("altNegative", a.altNegative),
					new XAttribute("mouseAxis", a.mouseAxis))))));
			output.Append(root.ToString());
		}
	}

	/// <summary>Reads what InputSaverXML wrote.</summary>
	public sealed class InputLoaderXML
	{
		readonly TextReader input;
		public InputLoaderXML(TextReader input) { this.input = input; }

		internal List<InputConfiguration> Load()
		{
			return XElement.Load(input).Elements("InputConfiguration").Select(c => new InputConfiguration
			{
				name = (string)c.Attribute("name"),
				axes = c.Elements("AxisConfiguration").Select(a => new AxisConfiguration
				{
					name = (string)a.Attribute("name"),
					positive = Key(a, "positive"),
					negative = Key(a, "negative"),
					altPositive = Key(a, "altPositive"),
					altNegative = Key(a, "altNegative"),
					mouseAxis = (int)a.Attribute("mouseAxis")
				}).ToList()
			}).ToList();
		}

		static KeyCode Key(XElement axis, string attribute)
		{
			return (KeyCode)Enum.Parse(typeof(KeyCode), (string)axis.Attribute(attribute));
		}
	}
}
