/*
 * Builds each scene from code by creating GameObjects and adding components whose fields Add fills
 * by reflection, the way a scene file would supply them. Register puts one builder per scene
 * number into Host.Scenes. The tour builder shares the player, the six music objects and the
 * landmarks among several components. It also creates the objects that Loading switches on,
 * deactivates them, and hands them to Loading by field name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TeamUtility.IO;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The five scenes, built in code as the Unity editor would load them: 0 title, 1 tutorial,
	/// 2 the tour, 3 and 4 loading. A component's serialized fields are set before its Awake; texture
	/// fields left unassigned get blank placeholders named after the field, GUIStyle fields plain styles.
	/// </summary>
	public static class Scenes
	{
		/// <summary>The tour's landmarks, in the order of the bundled XML, and where they stand.</summary>
		public static readonly (string name, Vector3 at)[] Landmarks =
		{
			("FourPillars", new Vector3(310, 0, 200)),
			("XavierHall", new Vector3(180, 0, 300)),
			("Library", new Vector3(450, 0, 260)),
			("Chapel", new Vector3(420, 0, 110)),
		};

		/// <summary>
		/// Scenes 0, 3 and 4 are each a single object carrying one component.
		/// </summary>
		public static void Register()
		{
			Host.Scenes[0] = () => Make("Title").AddComponent<titleContinue>();
			Host.Scenes[1] = Tutorial;
			Host.Scenes[2] = Tour;
			Host.Scenes[3] = () => Make("Loader").AddComponent<LoadVirtualBELLAZO>();
			Host.Scenes[4] = () => Make("Loader").AddComponent<Loadtutorial>();
		}

		static void Tutorial()
		{
			GameObject player = Player(new Vector3(0, 0, 0));
			Add<TutorialManager>(Make("TutorialManager"), ("player", player),
				("introMessage", "Welcome to the virtual campus tour!"),
				("tutorialMessage1", "Move your mouse to look around."),
				("tutorialMessage2", "Good! Now let's walk."),
				("tutorialMessage3", "Use the arrow keys to move."),
				("tutorialMessage4", "Great, you can walk!"),
				("tutorialMessage5", "Right click to free the pointer, left click to look around again."),
				("tutorialMessage6", "Ask the people around you: they will show you the tour."));
			Add<TutorialGuide>(Make("TutorialGuide"));
			Add<tutorialSkip>(Make("tutorialSkip"));
			Make("InputManager").AddComponent<InputManager>();
			// Each guide's object name is also passed on as its npcName.
			Guide("boy", new Vector3(0, 0, 10), "Hi! I am always here at the Old Library if you need me.");
			Guide("GUIboy", new Vector3(-8, 0, 12), "Hi! Let's talk about the Heads-Up Display.");
			Guide("Locatorboy", new Vector3(8, 0, 12), "Oh Hi there! I will show you how to use the Landmark Locator!");
			Guide("BoyExit", new Vector3(0, 0, 20), "Talk to my two friends first, then come back to me.");
		}

		/// <summary>
		/// Builds a guide: an object at the given point with an Animation and a TutorialNpcInstance
		/// that gets its name and message.
		/// </summary>
		static void Guide(string name, Vector3 at, string message)
		{
			GameObject guide = Make(name, at);
			guide.AddComponent<Animation>();
			Add<TutorialNpcInstance>(guide, ("npcName", name), ("message", message));
		}

		static void Tour()
		{
			GameObject player = Player(new Vector3(300, 0, 60));
			GameObject flight = Make("FlightCamera", new Vector3(310, 120, -40));
			Camera flightCamera = flight.AddComponent<Camera>();
			flight.AddComponent<Animation>();

			// The XML files are read from the folder of the running program, so a missing file
			// throws while the scene is being built.
			Add<XMLParser>(Make("XMLParser"), ("xmlDocument", Text("virtualBELLAZO.xml")));
			Add<BulletinXMLParser>(Make("BulletinXMLParser"), ("xmlDocument", Text("BulletinBoard.xml")));
			Add<GUIManager>(Make("GUIManager"));
			// One blank picture per landmark, in Landmarks order, named like "FourPillarsPicture".
			Add<GUILocator>(Make("GUILocator"), ("player", player),
				("images", Landmarks.Select(l => Blank(l.name + "Picture")).ToArray()));
			Add<GUIHelp>(Make("GUIHelp"));

			// The six music sources sit under the MusicManager, so they are kept with it across loads.
			GameObject musicManager = Make("MusicManager");
			// Range(1, 6) yields 1 to 6, which gives Music1 to Music6, each a child of the
			// MusicManager.
			GameObject[] music = Enumerable.Range(1, 6).Select(i => Make("Music" + i, default(Vector3), musicManager.transform)).ToArray();
			foreach (GameObject m in music) m.AddComponent<AudioSource>();
			// SettingsConfig and SoundManager get the same six objects; SoundManager sits on the
			// MusicManager itself.
			Add<SettingsConfig>(Make("SettingsConfig"), ("music1", music[0]), ("music2", music[1]), ("music3", music[2]),
				("music4", music[3]), ("music5", music[4]), ("music6", music[5]));
			Add<SoundManager>(musicManager,
				("Soundtracks", new[] { new AudioClip("Campus Theme", 20), new AudioClip("Morning Walk", 16), new AudioClip("Evening Song", 18) }),
				("Source1", music[0]), ("Source2", music[1]), ("Source3", music[2]),
				("Source4", music[3]), ("Source5", music[4]), ("Source6", music[5]));

			// What Loading activates after two seconds: the landmarks, the NPCs and the models.
			string[] fields = Enumerable.Range(1, 27).Where(i => i != 10).Select(i => "l" + i).Concat(new[] { "npc", "models" }).ToArray();
			// Holds objects index for index with fields: the four landmarks take l1 to l4,
			// placeholders follow, then npc and models, 28 in all.
			List<GameObject> activated = new List<GameObject>();
			foreach (var (name, at) in Landmarks)
			{
				GameObject landmark = Make(name, at);
				Add<LandmarkInstance>(landmark, ("landmarkName", name));
				activated.Add(landmark);
			}
			while (activated.Count < 26) activated.Add(Make(fields[activated.Count]));
			GameObject npc = Make("NPCs");
			// The walker starts on its first waypoint and has three of them; the guard has an
			// empty route.
			NPC(npc, "npcWalker", "dialogue_walk", new Vector3(200, 0, 120), new Vector3(200, 0, 120), new Vector3(206, 0, 120), new Vector3(206, 0, 126));
			NPC(npc, "npcGuard", "dialogue_idle", new Vector3(260, 0, 90));
			GameObject models = Make("Models");
			// Boards and signs are children of Models, which Loading receives as its models field.
			Add<BulletinInstance>(Make("InfoBoard", new Vector3(330, 0, 80), models.transform),
				("bulletName", "infoBoard"), ("localName", "Announcements"), ("bulletType", "info"));
			Add<BulletinInstance>(Make("DeptBoard", new Vector3(340, 0, 80), models.transform),
				("bulletName", "deptBoard"), ("localName", "Departments"), ("bulletType", "department"));
			Add<ShowTextInstance>(Make("RegistrarSign", new Vector3(190, 0, 290), models.transform),
				("txtXMLCode", "registrar"), ("type", "office"));
			// HintSign gets no txtXMLCode, so that field keeps whatever the component gives it.
			Add<ShowTextInstance>(Make("HintSign", new Vector3(300, 0, 70), models.transform), ("type", "trigger"));
			Add<SoundTrigger>(Make("ChapelBells", new Vector3(420, 0, 120), models.transform),
				("soundManager", musicManager), ("sound", new AudioClip("Chapel Bells", 6)));
			// Appending npc and models last lines them up with the last two names in fields.
			activated.Add(npc);
			activated.Add(models);
			foreach (GameObject go in activated) go.SetActive(false);

			// Each field name is paired with the object at the same index; activated must be at
			// least as long as fields.
			Add<Loading>(Make("Loading"), fields.Select((f, i) => (f, (object)activated[i])).ToArray());

			Add<LandmarkInterface>(Make("LandmarkInterface"));
			Add<BulletinBoardInterface>(Make("BulletinBoardInterface"),
				("urlImage", new[] { Blank("poster1"), Blank("poster2"), Blank("poster3") }));
			Add<NPC_Interface>(Make("NPC_Interface"));
			Add<NPC_Disabler>(Make("NPC_Disabler"));
			// Each travel point stands 12 units toward negative z from its landmark, so
			// FourPillars at (310, 0, 200) gets one at (310, 0, 188).
			Add<FastTravel>(Make("FastTravel"), ("TravelPoints",
				Landmarks.Select(l => Make(l.name + "TravelPoint", l.at + new Vector3(0, 0, -12))).ToList()));
			// camera1 is the "Main Camera" child that Player creates, and GetComponentInChildren
			// finds it.
			Add<CameraSwitch>(Make("CameraSwitch"),
				("camera1", player.GetComponentInChildren<Camera>()), ("camera2", flightCamera));
			Make("InputManager").AddComponent<InputManager>();
			// The HUD camera starts 500 units above the tour's start, and MinimapCameraFollow is
			// given the player's transform as its Target.
			GameObject hud = Make("HUD", new Vector3(300, 500, 60));
			hud.AddComponent<Camera>();
			Add<MinimapCameraFollow>(hud, ("Target", player.transform));
		}

		/// <summary>
		/// The waypoints are siblings of the NPC under parent, named from 1, for example
		/// "npcWalkerWaypoint1", and go to destination as a Transform array in order.
		/// </summary>
		static void NPC(GameObject parent, string name, string type, Vector3 at, params Vector3[] waypoints)
		{
			GameObject npc = Make(name, at, parent.transform);
			npc.AddComponent<NavMeshAgent>();
			npc.AddComponent<Animation>();
			Transform[] route = waypoints.Select((p, i) => Make(name + "Waypoint" + (i + 1), p, parent.transform).transform).ToArray();
			Add<NPC_Instance>(npc, ("NPCType", type), ("destination", route));
		}

		/// <summary>The Player: a controller, movement, mouse look and the SFX source, with a camera child.</summary>
		static GameObject Player(Vector3 at)
		{
			GameObject player = Make("Player", at);
			player.AddComponent<CharacterController>();
			Add<PlayerMovement>(player);
			Add<MouseLook>(player);
			player.AddComponent<AudioSource>();
			// The camera is a child of the player and sits 1.6 units above the player's position.
			GameObject eyes = Make("Main Camera", at + new Vector3(0, 1.6f, 0), player.transform);
			eyes.AddComponent<Camera>();
			Add<BloomAndLensFlares>(eyes);
			eyes.AddComponent<AudioListener>();
			return player;
		}

		static GameObject Make(string name, Vector3 at = default(Vector3), Transform parent = null)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			go.transform.position = at;
			return go;
		}

		/// <summary>
		/// The texture's name is all that a GUI draw record shows of it.
		/// </summary>
		static Texture2D Blank(string name) { return new Texture2D(1, 1) { name = name }; }

		static TextAsset Text(string file)
		{
			// The asset is named without the extension, so "virtualBELLAZO.xml" becomes
			// "virtualBELLAZO".
			return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file))) { name = Path.GetFileNameWithoutExtension(file) };
		}

		/// <summary>Adds the component with its serialized fields set, as a scene file gives them.</summary>
		static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component, new()
		{
			T component = go.AddComponent<T>();
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			// Every given name must be a field of T whose type accepts the value, or GetField or
			// SetValue throws.
			foreach (var (field, value) in fields)
				typeof(T).GetField(field, all).SetValue(component, value);
			// This pass runs after the given values are set, so only fields still null get a
			// filler, and value-type fields are never touched.
			foreach (FieldInfo f in typeof(T).GetFields(all))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(component) == null)
				{
					// Fields typed Texture2D or a base of it, such as Texture, get a blank
					// texture; array fields do not match and stay null unless passed in.
					if (f.FieldType.IsAssignableFrom(typeof(Texture2D))) f.SetValue(component, Blank(f.Name));
					else if (f.FieldType == typeof(GUIStyle)) f.SetValue(component, new GUIStyle { name = f.Name });
				}
			return component;
		}
	}
}
