// Stand-in for the Unity engine (UnityEngine namespace): the components, assets and services the
// scripts use. Physics is flat ground at y = 0; a NavMeshAgent walks straight to its destination;
// Animation and AudioSource keep what plays; textures are blank; WWW downloads for real (http, and
// file:// from disk); PlayerPrefs are kept in a plain JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		readonly Func<bool> finished;
		internal Coroutine(Func<bool> finished) { this.finished = finished; }
		internal bool Finished() { return finished(); }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public sealed class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
		public float length { get; private set; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void PlayOneShot(AudioClip clip)
		{
			this.clip = clip;
			isPlaying = true;
		}
		public void Play() { isPlaying = clip != null; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		string playing;
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		/// <summary>Plays the default clip.</summary>
		public void Play() { playing = ""; }
		public void Play(string animation) { playing = animation; }
		public void CrossFade(string animation) { playing = animation; }
		public void Stop() { playing = null; }
	}

	public class Collider : Component { }

	/// <summary>Moves its object and keeps it on or above the flat ground at y = 0.</summary>
	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded) p.y = 0;
			transform.position = p;
		}
	}

	/// <summary>Walks straight to its destination at its speed each frame unless stopped, facing the way it walks.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		bool stopped, hasDestination;
		Vector3 target;

		public Vector3 destination
		{
			get { return hasDestination ? target : transform.position; }
			set { target = value; hasDestination = true; }
		}
		public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }
		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }

		internal void Step()
		{
			if (stopped || !hasDestination) return;
			Vector3 from = transform.position;
			transform.position = Vector3.MoveTowards(from, target, speed * Time.deltaTime);
			Vector3 walked = transform.position - from;
			if (walked.magnitude > 0) transform.rotation = Quaternion.LookRotation(walked);
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Host.RequestLoad(index); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Host.LogError(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>Kept in a plain JSON file, so a later run reads what an earlier one saved.</summary>
	public static class PlayerPrefs
	{
		/// <summary>The file; tests point it at a temporary folder.</summary>
		public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CampusTour", "playerprefs.json");

		static Dictionary<string, string> Read()
		{
			return File.Exists(FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
				: new Dictionary<string, string>();
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }

		public static string GetString(string key)
		{
			string value;
			return Read().TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}
	}

	/// <summary>A real download: http through HttpClient, file:// from disk.</summary>
	public sealed class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly string url;
		readonly Task<byte[]> download;

		public WWW(string url)
		{
			this.url = url;
			download = Task.Run(() => Fetch(url));
		}

		static async Task<byte[]> Fetch(string url)
		{
			Uri uri = new Uri(url);
			return uri.IsFile ? await File.ReadAllBytesAsync(uri.LocalPath) : await http.GetByteArrayAsync(uri);
		}

		internal void Finish() { ((IAsyncResult)download).AsyncWaitHandle.WaitOne(); }

		/// <summary>null on success, else the failure's message.</summary>
		public string error
		{
			get
			{
				Finish();
				return download.IsFaulted ? download.Exception.InnerException.Message : null;
			}
		}

		public string text { get { return error == null ? Encoding.UTF8.GetString(download.Result) : ""; } }

		/// <summary>A blank texture named after the URL; nothing is decoded.</summary>
		public Texture2D texture { get { return new Texture2D(2, 2) { name = url }; } }
	}
}
