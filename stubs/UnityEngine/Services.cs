// UnityEngine stand-in: time, input fed by the start, screen, logging, PlayerPrefs kept in a file, text assets
// from the Resources folder, level loading through the scenes the start registers, coroutine yields and GUI
// calls that keep their state and draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public sealed class Time
	{
		internal static double timeExact;
		static float _timeScale = 1;

		/// <summary>Game seconds of this frame: real frame time times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; private set; }
		public static float time { get { return (float)timeExact; } }
		public static float timeScale { get { return _timeScale; } set { _timeScale = Math.Max(0, value); } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Reset()
		{
			timeExact = 0;
			_timeScale = 1;
			deltaTime = smoothDeltaTime = realtimeSinceStartup = 0;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}

		internal static void Advance(float realSeconds)
		{
			frameCount++;
			realtimeSinceStartup += realSeconds;
			deltaTime = realSeconds * _timeScale;
			timeExact += deltaTime;
			smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		internal Touch(Vector2 position, TouchPhase phase) : this()
		{
			this.position = position;
			this.phase = phase;
		}

		public Vector2 position { get; private set; }
		public TouchPhase phase { get; private set; }
	}

	public enum KeyCode
	{
		A = 97, D = 100, S = 115, W = 119,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	/// <summary>What the start feeds in through Engine.Key, Mouse, Touch and Tilt.</summary>
	public sealed class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static readonly List<Touch> touchList = new List<Touch>();
		internal static bool mouseHeld, mouseDown, mouseUp;

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; } = new Vector3(0, 0, -1);
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		public static bool GetKey(string name) { return held.Contains(Normalize(name)); }
		public static bool GetKey(KeyCode key) { return held.Contains(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(Name(key)); }
		public static bool GetKeyUp(string name) { return up.Contains(Normalize(name)); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(Name(key)); }

		/// <summary>
		/// Only button 0 is ever reported here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		/// <summary>Unity's key names: "left" for LeftArrow, "a" for A.</summary>
		static string Name(KeyCode key)
		{
			string name = key.ToString();
			if (name.EndsWith("Arrow")) return name.Substring(0, name.Length - 5).ToLowerInvariant();
			return name.ToLowerInvariant();
		}

		internal static string Normalize(string name)
		{
			KeyCode key;
			return Enum.TryParse(name, true, out key) && name.Length > 1 ? Name(key) : name.ToLowerInvariant();
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			mouseDown = mouseUp = false;
			for (int i = touchList.Count - 1; i >= 0; i--)
			{
				Touch t = touchList[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touchList.RemoveAt(i);
				else touchList[i] = new Touch(t.position, TouchPhase.Stationary);
			}
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			touchList.Clear();
			mouseHeld = false;
			mousePosition = Vector3.zero;
			acceleration = new Vector3(0, 0, -1);
		}
	}

	/// <summary>A 1024 x 768 screen.</summary>
	public sealed class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 here, unlike Unity, where width and height follow the real window.
		/// </summary>
		static Screen() { width = 1024; height = 768; }

		public static int width { get; private set; }
		public static int height { get; private set; }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log("Error: " + message); }
	}

	/// <summary>Keys and values kept in a text file (PlayerPrefs.FilePath), written at every change.</summary>
	public sealed class PlayerPrefs
	{
		static string _path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> _values;

		public static string FilePath
		{
			get { return _path; }
			set { _path = value; _values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (_values != null) return _values;
				_values = new Dictionary<string, object>();
				if (File.Exists(_path))
					foreach (string line in File.ReadAllLines(_path, Encoding.UTF8))
					{
						string[] f = line.Split('\t');
						if (f.Length != 3) continue;
						string key = Unescape(f[0]), value = Unescape(f[2]);
						_values[key] = f[1] == "i" ? int.Parse(value) : (object)value;
					}
				return _values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Every set writes the whole file at once here; Unity keeps changes in memory until
			// Save is called or the application quits.
			Save();
		}

		public static void Save()
		{
			File.WriteAllLines(_path, Values.Select(p => Escape(p.Key) + "\t" + (p.Value is int ? "i" : "s") + "\t" + Escape(p.Value.ToString())), Encoding.UTF8);
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetString(string key, string value) { Set(key, value); }
	}

	/// <summary>Text assets read from Engine.ResourcesFolder: "a/b" is the file a/b with any extension.</summary>
	public sealed class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(Engine.ResourcesFolder, Path.GetDirectoryName(path) ?? "");
			// Only text assets load here, and any other type gives null; Unity loads every asset
			// type.
			if (!typeof(TextAsset).IsSubclassOf(systemTypeInstance) && systemTypeInstance != typeof(TextAsset) || !Directory.Exists(folder))
				return null;
			string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
			return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
		}

		/// <summary>
		/// Unloads nothing here, unlike Unity, which frees assets that are no longer used.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class AsyncOperation
	{
	}

	public sealed class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		/// <summary>At the end of this frame, runs the scene the start registered under this name.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		/// <summary>The index counts the scenes in the order the start registered them.</summary>
		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < Engine.SceneNames.Count) LoadLevel(Engine.SceneNames[index]);
			else Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal Coroutine waitFor;
		internal bool done;
		internal int frame;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public sealed class GUISkin : Object { }

	/// <summary>Immediate-mode GUI: draws nothing; a button reports the click the start made inside it.</summary>
	public class GUI
	{
		static GUI() { color = Color.white; }

		public static Color color { get; set; }
		public static int depth { get; set; }
		public static GUISkin skin { get; set; }

		/// <summary>
		/// Draws nothing here, unlike Unity.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }

		/// <summary>True in the frame the mouse is released inside it (GUI y counts from the top).</summary>
		public static bool Button(Rect position, string text)
		{
			var mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return Input.GetMouseButtonUp(0) && position.Contains(mouse);
		}
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; }
		/// <summary>
		/// Gizmo calls draw nothing here, unlike Unity's scene view.
		/// </summary>
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
