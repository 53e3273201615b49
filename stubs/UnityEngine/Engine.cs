// Stand-in for the Unity engine: the frame loop that Unity runs itself, with time, input, screen,
// application, saved preferences, debug drawing and gizmos. The host sets the input and the screen,
// gives a builder for each level and calls Engine.Frame() once a frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static int? levelAsked;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Builds the scene of the level it is given; run by LoadLevel.
		public static Action<int> LevelBuilder;

		// Every scene object goes, then the level's builder runs.
		public static void LoadLevel(int level)
		{
			foreach (var go in objects) go.inScene = false;
			objects.Clear();
			destroyed.Clear();
			Physics.touching.Clear();
			Physics.boxes.Clear();
			levelAsked = null;
			Application.loadedLevel = level;
			LevelBuilder(level);
		}

		// A prefab: a game object kept out of the scene, which only its Instantiate copies join.
		public static GameObject Prefab(GameObject go)
		{
			Remove(go);
			return go;
		}

		// One frame of 0.02 s of game time, times Time.timeScale.
		public static void Frame()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			foreach (var b in Behaviours()) Run(b, null);
			if (Time.deltaTime > 0)
			{
				foreach (var b in Behaviours()) Run(b, "FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			foreach (var b in Behaviours()) Run(b, "Update");
			foreach (var go in destroyed.ToArray()) Remove(go);
			destroyed.Clear();
			if (levelAsked.HasValue) LoadLevel(levelAsked.Value);
		}

		// The editor's OnDrawGizmos pass over the scene.
		public static void DrawGizmos()
		{
			foreach (var b in Behaviours()) Send(b, "OnDrawGizmos");
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
				if (b.enabled) list.Add(b);
			return list;
		}

		static void Run(MonoBehaviour b, string message)
		{
			if (!b.enabled || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
			if (!b.started)
			{
				b.started = true;
				Send(b, "Start");
			}
			if (message != null) Send(b, message);
		}

		// Calls a message method by its name, private ones included; what it throws is printed, as
		// Unity's console would, and the frame goes on.
		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			var key = (b.GetType(), message);
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
				messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			try
			{
				method.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine("{0}: {1} ({2}.{3})", e.InnerException.GetType().Name, e.InnerException.Message, b.GetType().Name, message);
			}
		}

		internal static void Remove(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			Physics.boxes.RemoveAll(box => box.gameObject == go);
			foreach (var child in go.transform.children) Remove(child.gameObject);
			if (go.transform.parent != null && go.transform.parent.gameObject.inScene) go.transform.SetParentLocal(null);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches { get; set; } = new Touch[0];
		public static Vector3 acceleration { get; set; }
		public static readonly HashSet<string> heldButtons = new HashSet<string>();

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetButton(string name) { return heldButtons.Contains(name); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isPlaying { get; set; } = true;

		public static void LoadLevel(int level) { Engine.levelAsked = level; }
		public static void Quit() { isPlaying = false; }
	}

	// Kept in a plain text file in the working folder, a "key<tab>value" line each, so that what is
	// saved lasts from one run to the next, as on the phone.
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs()
		{
			if (prefs != null) return prefs;
			prefs = new Dictionary<string, string>();
			if (System.IO.File.Exists(File))
				foreach (var line in System.IO.File.ReadAllLines(File))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			return prefs;
		}

		public static string GetString(string key)
		{
			string value;
			return Prefs().TryGetValue(key, out value) ? value : "";
		}

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			if (GetString(key) == value && prefs.ContainsKey(key)) return;
			prefs[key] = value;
			var lines = new List<string>();
			foreach (var pair in prefs) lines.Add(pair.Key + "\t" + pair.Value);
			System.IO.File.WriteAllLines(File, lines);
		}

		public static void DeleteAll()
		{
			prefs = new Dictionary<string, string>();
			System.IO.File.Delete(File);
		}
	}

	public static class Debug
	{
		// Draws in the editor's scene view only.
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color)) { }
	}

	// What the editor would draw, printed a shape a line.
	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { Console.WriteLine("gizmo line {0} {1} {2}", from, to, color); }
		public static void DrawWireSphere(Vector3 center, float radius) { Console.WriteLine("gizmo sphere {0} {1} {2}", center, radius, color); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}
}
