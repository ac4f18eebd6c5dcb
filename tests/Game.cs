using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// The engine's state is global, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Starts the example's scenes and drives them with the player's commands.</summary>
	static class Game
	{
		public static StringWriter Log;
		static readonly string folder = Path.Combine(Path.GetTempPath(), "campus-tour-tests-" + Environment.ProcessId);

		static Game()
		{
			Scenes.Register();
			Directory.CreateDirectory(folder);
			PlayerPrefs.FilePath = Path.Combine(folder, "playerprefs.json");
		}

		public static void Start(int scene, bool keepPrefs = false)
		{
			if (!keepPrefs) File.Delete(PlayerPrefs.FilePath);
			Console.SetOut(Log = new StringWriter());
			Host.Start(scene);
		}

		/// <summary>Scene 2 after the intro flight, with the player in control.</summary>
		public static void Tour(bool keepPrefs = false)
		{
			Start(2, keepPrefs);
			Run("wait 9");
		}

		/// <summary>Scene 1 through the tutorial's steps until step 5 enables the guides.</summary>
		public static void TutorialToGuides()
		{
			Start(1);
			StepsToGuides();
		}

		/// <summary>The tutorial's steps, from its start until step 5 enables the guides.</summary>
		public static void StepsToGuides()
		{
			Run("wait 20", "mouse 700 360", "wait 14", "key UpArrow", "wait 16");
		}

		public static void Run(params string[] commands)
		{
			foreach (string command in commands) Commands.Run(command, TextWriter.Null);
		}

		public static string Screen { get { return string.Join("\n", Host.Draws); } }

		public static GameObject Find(string name) { return GameObject.Find(name); }

		public static Vector3 Player { get { return Find("Player").transform.position; } }

		/// <summary>The bundled XML with some of its text replaced, as a test's own data.</summary>
		public static TextAsset Xml(string file, params (string from, string to)[] changes)
		{
			string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file));
			return new TextAsset(changes.Aggregate(text, (t, c) => t.Replace(c.from, c.to)));
		}

		/// <summary>The bundled notice boards with the info board's three poster URLs replaced.</summary>
		public static TextAsset Posters(string first, string second, string third)
		{
			return Xml("BulletinBoard.xml",
				("http://www.campus.example/vBELLAZO/posters/enrollment.png", first),
				("http://www.campus.example/vBELLAZO/posters/foundation-week.png", second),
				("http://www.campus.example/vBELLAZO/posters/library-hours.png", third));
		}

		/// <summary>A file that a file:// URL can download.</summary>
		public static string FileUrl(string name)
		{
			string path = Path.Combine(folder, name);
			File.WriteAllBytes(path, new byte[] { 137, 80, 78, 71 });
			return new Uri(path).AbsoluteUri;
		}
	}
}
