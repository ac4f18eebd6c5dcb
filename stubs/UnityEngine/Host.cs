// Stand-in for the Unity engine's player loop (UnityEngine namespace), and the calls that the start
// (example/) makes in the editor's place: registering the scene builders, starting a scene, running
// frames and feeding the player's input. One frame is 0.02 s:
// Start of new behaviours, trigger messages, input, Update, coroutines, LateUpdate, OnGUI (an event
// pass when the frame has a mouse or key event, then a Repaint pass whose draws are recorded),
// deferred destroys, then a pending scene load.
// Frames run faster than real time, so a frame whose coroutine waits on a WWW waits for the download.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;

		/// <summary>The scene builders by level index; Application.LoadLevel builds through them.</summary>
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

		/// <summary>The last Repaint pass's draws, one line each: the renderer's stand-in.</summary>
		public static readonly List<string> Draws = new List<string>();

		/// <summary>Every exception and error printed since the scene started.</summary>
		public static readonly List<string> Errors = new List<string>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<(string name, bool enter)> triggers = new List<(string, bool)>();
		static HashSet<string> reportedLastFrame = new HashSet<string>(), reportedThisFrame = new HashSet<string>();
		static bool building;
		static int? pendingLevel;

		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static Vector2 mouse, mouseDelta;
		static Vector2 lastMouse;

		sealed class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal int frame;
			internal double until;
			internal bool done;
		}

		// ----- the start's calls -----

		/// <summary>Clears everything, then builds that scene, as pressing Play in it.</summary>
		public static void Start(int level)
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			routines.Clear();
			destroyQueue.Clear();
			triggers.Clear();
			held.Clear(); down.Clear(); up.Clear();
			mouse = lastMouse = new Vector2(Screen.width / 2, Screen.height / 2);
			mouseDelta = Vector2.zero;
			pendingLevel = null;
			Time.Reset();
			Screen.lockCursor = false;
			Screen.showCursor = true;
			AudioListener.volume = 1;
			QualitySettings.SetQualityLevel(3, true);
			Draws.Clear();
			Errors.Clear();
			reportedLastFrame.Clear();
			reportedThisFrame.Clear();
			Load(level);
		}

		public static void Wait(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--) Frame();
		}

		/// <summary>Each input call below runs the frame that carries it.</summary>
		public static void MoveMouse(float x, float y)
		{
			mouse = new Vector2(x, y);
			Frame();
		}

		/// <summary>A mouse button goes down at that point for one frame and comes up in the next.</summary>
		public static void Click(float x, float y, int button)
		{
			mouse = new Vector2(x, y);
			Press(KeyCode.Mouse0 + button);
		}

		public static void Press(KeyCode key)
		{
			Hold(key);
			Release(key);
		}

		public static void Hold(KeyCode key)
		{
			if (held.Add(key)) down.Add(key);
			Frame();
		}

		public static void Release(KeyCode key)
		{
			if (held.Remove(key)) up.Add(key);
			Frame();
		}

		/// <summary>The Player enters or leaves the trigger of the active object of that name.</summary>
		public static void Trigger(string objectName, bool enter)
		{
			triggers.Add((objectName, enter));
			Frame();
		}

		public static void Frame()
		{
			Time.Step();
			foreach (MonoBehaviour b in Live())
				if (!b.started && b.enabled)
				{
					b.started = true;
					Call(b, "Start");
				}
			DeliverTriggers();
			mouseDelta = mouse - lastMouse;
			lastMouse = mouse;
			Run("Update");
			foreach (GameObject go in objects.ToArray())
				foreach (NavMeshAgent agent in go.components.OfType<NavMeshAgent>())
					if (go.activeInHierarchy && agent.enabled) agent.Step();
			foreach (Routine r in routines.ToArray())
				if (!r.done && Alive(r.owner) && Ready(r)) Step(r);
			routines.RemoveAll(r => r.done || !Alive(r.owner));
			Run("LateUpdate");
			RunGUI();
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingLevel.HasValue)
			{
				int level = pendingLevel.Value;
				pendingLevel = null;
				Load(level);
			}
			down.Clear();
			up.Clear();
			triggers.Clear();
			reportedLastFrame = reportedThisFrame;
			reportedThisFrame = new HashSet<string>();
		}

		// ----- objects and the lifecycle -----

		internal static IEnumerable<GameObject> Objects() { return objects; }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(MonoBehaviour b)
		{
			behaviours.Add(b);
			if (!building) Wake();
		}

		/// <summary>Awake for every behaviour that is active and has not woken; held back while a scene builds.</summary>
		internal static void Wake()
		{
			if (building) return;
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.awoken && Alive(b) && b.gameObject.activeInHierarchy)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
		}

		internal static void QueueDestroy(Object o)
		{
			if (!destroyQueue.Contains(o)) destroyQueue.Add(o);
		}

		static void DestroyNow(Object o)
		{
			o.destroyed = true;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			behaviours.RemoveAll(b => b.destroyed);
		}

		static bool Alive(MonoBehaviour b) { return !b.destroyed && !b.gameObject.destroyed; }

		static List<MonoBehaviour> Live()
		{
			return behaviours.Where(b => b.awoken && Alive(b) && b.gameObject.activeInHierarchy).ToList();
		}

		static void Run(string method)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && b.enabled && Alive(b) && b.gameObject.activeInHierarchy) Call(b, method);
		}

		internal static void RequestLoad(int level) { pendingLevel = level; }

		/// <summary>Destroys every object that is not kept, then builds the scene; its Awakes run once it is built.</summary>
		static void Load(int level)
		{
			Action build;
			if (!Scenes.TryGetValue(level, out build))
			{
				LogError("Level " + level + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.kept && go.transform.parent == null) DestroyNow(go);
			routines.RemoveAll(r => !Alive(r.owner));
			Application.loadedLevel = level;
			building = true;
			try { build(); }
			finally { building = false; }
			Wake();
		}

		// ----- calls into the scripts -----

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (!methods.TryGetValue((type, name), out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name);
				methods[(type, name)] = m;
			}
			return m;
		}

		/// <summary>Calls the method if the behaviour has it; one that returns IEnumerator runs as a coroutine.</summary>
		static bool Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator routine) StartCoroutine(b, routine);
			}
			catch (Exception e)
			{
				Report(e);
			}
			return true;
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
		{
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
				if (Alive(b)) received |= hasValue ? Call(b, name, value) : Call(b, name);
			if (!received) LogError("SendMessage " + name + " has no receiver!");
		}

		static void DeliverTriggers()
		{
			foreach (var (name, enter) in triggers.ToArray())
			{
				GameObject target = GameObject.Find(name), player = GameObject.Find("Player");
				if (target == null || player == null)
				{
					LogError("No active " + (target == null ? "object named " + name : "Player") + " for the trigger.");
					continue;
				}
				Collider collider = player.GetComponent<Collider>();
				foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
					if (b.awoken && Alive(b)) Call(b, enter ? "OnTriggerEnter" : "OnTriggerExit", collider);
			}
		}

		// ----- coroutines -----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine(() => r.done || !Alive(r.owner));
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Routine r in routines)
				if (r.owner == owner) r.done = true;
		}

		static void Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
				{
					r.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				r.done = true;
				Report(e);
				return;
			}
			r.frame = Time.frameCount;
			if (r.body.Current is WaitForSeconds wait) r.until = Time.now + wait.seconds;
		}

		/// <summary>null, a number and WaitForFixedUpdate wait one frame; WaitForSeconds counts scaled time.</summary>
		static bool Ready(Routine r)
		{
			if (Time.frameCount <= r.frame) return false;
			object wait = r.body.Current;
			if (wait is WaitForSeconds) return Time.now >= r.until - 1e-6;
			if (wait is WWW www) www.Finish();
			if (wait is Coroutine c) return c.Finished();
			return true;
		}

		// ----- IMGUI -----

		static void RunGUI()
		{
			List<MonoBehaviour> guis = Live().Where(b => b.started && Method(b.GetType(), "OnGUI") != null).ToList();
			Event input = InputEvent();
			if (input != null)
				foreach (MonoBehaviour b in guis.OrderBy(b => b.guiDepth)) CallGUI(b, input);
			Draws.Clear();
			foreach (MonoBehaviour b in guis.OrderByDescending(b => b.guiDepth))
				CallGUI(b, new Event(EventType.Repaint, mouse));
		}

		static void CallGUI(MonoBehaviour b, Event e)
		{
			if (!b.enabled || !Alive(b) || !b.gameObject.activeInHierarchy) return;
			Event.current = e;
			GUI.Begin(b.guiDepth);
			Call(b, "OnGUI");
			b.guiDepth = GUI.depth;
		}

		static Event InputEvent()
		{
			foreach (KeyCode k in down)
				return k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6
					? new Event(EventType.MouseDown, mouse) { button = k - KeyCode.Mouse0 }
					: new Event(EventType.KeyDown, mouse);
			foreach (KeyCode k in up)
				if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6)
					return new Event(EventType.MouseUp, mouse) { button = k - KeyCode.Mouse0 };
			return null;
		}

		// ----- the console -----

		/// <summary>Prints the exception as Unity's console does: its type and message, then the script's frame.</summary>
		static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			MethodBase frame = new StackTrace(e).GetFrames().Select(f => f.GetMethod()).FirstOrDefault(IsScript);
			LogError(e.GetType().Name + ": " + e.Message
				+ (frame == null ? "" : "\n  at " + frame.DeclaringType.FullName.Replace('+', '.') + "." + frame.Name + " ()"));
		}

		static bool IsScript(MethodBase m)
		{
			Type t = m == null ? null : m.DeclaringType;
			return t != null && t.Namespace != "UnityEngine" && !t.Assembly.GetName().Name.StartsWith("System");
		}

		/// <summary>Prints to standard error; the same text on following frames is collapsed.</summary>
		internal static void LogError(string text)
		{
			bool repeated = reportedLastFrame.Contains(text) | !reportedThisFrame.Add(text);
			if (repeated) return;
			Errors.Add(text);
			Console.Error.WriteLine(text);
		}
	}
}
