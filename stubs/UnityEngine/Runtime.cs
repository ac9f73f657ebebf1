// Stand-in for Unity's runtime services (UnityEngine.CoreModule): time, input, screen, scene
// loading, resources, saved preferences and the log. Values the device would give are set by the
// host part.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime => 0.02f;
		public static float fixedDeltaTime => 0.02f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The device: the host part sets the touches, the mouse position and the buttons held.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		internal static bool[] mouse_buttons = new bool[3];
		public static int touchCount => touches.Length;
		public static bool GetMouseButton(int button) => mouse_buttons[button];
		public static void SetMouseButton(int button, bool held) { mouse_buttons[button] = held; }
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
	}

	public static class SystemInfo
	{
		public static string deviceName => Environment.MachineName;
		public static string deviceModel => "Stand-in device";
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		/// <summary>NotReachable unless the host part sets it.</summary>
		public static NetworkReachability internetReachability;

		/// <summary>Builds the named scene with the builder the host part registered; inside a frame, at its end.</summary>
		public static void LoadLevel(string name)
		{
			if (Engine.in_frame) Engine.pending_level = name;
			else Engine.Load_Level(name);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// A prefab the host part registered under the path; else Resources/&lt;path&gt;.txt beside the
	/// build as a TextAsset; art and sound are blank placeholders; anything else is null.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject prefab = Engine.Prefab(path);
			if (prefab != null) return prefab;
			TextAsset text = Load_Text(path);
			if (text != null) return text;
			if (path.StartsWith("Sounds/")) return new AudioClip { name = Path.GetFileName(path) };
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(TextAsset)) return Load_Text(path) as T;
			if (typeof(T) == typeof(Texture2D)) return new Texture2D(4, 4) { name = Path.GetFileName(path) } as T;
			if (typeof(T) == typeof(Sprite)) return Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 50f) as T;
			if (typeof(T) == typeof(AudioClip)) return new AudioClip { name = Path.GetFileName(path) } as T;
			if (typeof(T) == typeof(Font)) return new Font { name = Path.GetFileName(path) } as T;
			return Load(path) as T;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			var all = new T[8];
			for (int i = 0; i < all.Length; i++) all[i] = Load<T>(path);
			return all;
		}

		public static void UnloadUnusedAssets() { }

		static TextAsset Load_Text(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
		}
	}

	/// <summary>Kept in memory for the process.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : string.Empty;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }
	}

	public static class Debug
	{
		public static bool quiet;
		public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
	}
}
