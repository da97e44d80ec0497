// Stand-in for the Unity engine's platform side: time, input fed by the host, the screen, the
// application, the log, PlayerPrefs (memory and an optional file), WWW answered in process by the
// stand-in servers (stubs/Servers), and the Android bridge of the device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		public Touch(Vector2 position, TouchPhase phase) { fingerId = 0; this.position = position; this.phase = phase; }
	}

	public static class Input
	{
		public static Touch[] touches { get { return EngineHost.touches; } }
		public static int touchCount { get { return EngineHost.touches.Length; } }
		public static Touch GetTouch(int index) { return EngineHost.touches[index]; }
		public static Vector3 mousePosition { get { return EngineHost.mousePosition; } }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && EngineHost.escape; }
	}

	public static class GUI
	{
		// True when a tap of this frame falls in the rect (GUI rects count y from the top).
		public static bool Button(Rect position, string text)
		{
			// Unity's GUI.Button returns true when a click in the rect is released, while here a
			// touch that begins in it this frame is enough.
			return Input.touches.Any(t => t.phase == TouchPhase.Began
				&& position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen keeps this fixed 800 by 480 size unless the host changes it, unlike Unity,
		/// which reports the device's size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public enum SystemLanguage { English, Russian, Unknown }

	public static class Application
	{
		public static SystemLanguage systemLanguage { get { return EngineHost.language; } }
		public static void Quit() { EngineHost.quit = true; }
		public static void OpenURL(string url) { EngineHost.Print("open URL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Print("" + message); }
		public static void LogWarning(object message) { EngineHost.Print("Warning: " + message); }
		public static void LogError(object message) { EngineHost.Print("Error: " + message); }
	}

	// Kept in memory and, once the host names a file, loaded from it and written on each change.
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> s_values = new Dictionary<string, string>();
		private static string s_file;

		public static void UseFile(string file)
		{
			s_file = file;
			s_values.Clear();
			if (file != null && File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) s_values[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
		}

		private static void Save()
		{
			if (s_file != null) File.WriteAllLines(s_file, s_values.Select(kv => kv.Key + "=" + kv.Value));
		}

		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return s_values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			int i;
			// The stored text is parsed as a number, so a key set with SetString can be read back
			// as an int, which Unity's typed store does not allow.
			return int.TryParse(GetString(key, null), out i) ? i : defaultValue;
		}
		public static void SetString(string key, string value) { s_values[key] = value; Save(); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void DeleteKey(string key) { s_values.Remove(key); Save(); }
		public static void DeleteAll() { s_values.Clear(); Save(); }
	}

	public sealed class WWWForm
	{
		public readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	// Answered at once by the in-process stand-in server for the url's host name.
	public sealed class WWW
	{
		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// The request is answered in the constructor, so isDone is true at once, while Unity's WWW
		/// downloads in the background until done.
		/// </summary>
		public bool isDone { get { return true; } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string err;
			text = StubWeb.Answer(url, form, out err);
			error = err;
		}
		public override string ToString() { return error == null ? "WWW " + url + ": " + text : "WWW " + url + " error: " + error; }
	}

	// The device's Java bridge: Settings.Secure "android_id" answers "", so the game makes its own id.
	public class AndroidJavaObject
	{
		private string m_name;
		public AndroidJavaObject(string className, params object[] args) { m_name = className; }
		private static T Answer<T>(string name)
		{
			if (typeof(T) == typeof(string)) return (T)(object)"";
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(name);
			return default(T);
		}
		public T GetStatic<T>(string fieldName) { return Answer<T>(m_name + "." + fieldName); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(m_name + "." + methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(m_name + "." + methodName); }
	}

	public sealed class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
