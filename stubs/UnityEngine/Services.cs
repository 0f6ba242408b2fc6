// Part of the plain stand-in for the Unity engine: small static services (Time, Input and KeyCode,
// Application, PlayerPrefs, Resources, Debug, Screen).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, fixedNow;
		internal static bool inFixed;
		static float delta, unscaledDelta, scale = 1f;
		static int frames;

		public static float time { get { return (float)(inFixed ? fixedNow : now); } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get { return frames; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

		internal static void BeginFrame(float dt)
		{
			frames++;
			unscaledDelta = dt;
			delta = dt * scale;
			now += delta;
		}

		internal static void Reset()
		{
			now = fixedNow = 0;
			delta = unscaledDelta = 0f;
			scale = 1f;
			frames = 0;
			inFixed = false;
			fixedDeltaTime = 0.02f;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	// Keys come from EngineHost.PressKey/ReleaseKey.
	public static class Input
	{
		internal static readonly List<KeyValuePair<KeyCode, bool>> events = new List<KeyValuePair<KeyCode, bool>>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		// Down and up last from one frame's start to the next.
		internal static void BeginFrame()
		{
			down.Clear();
			up.Clear();
			foreach (var e in events)
			{
				if (e.Value) { if (held.Add(e.Key)) down.Add(e.Key); }
				else if (held.Remove(e.Key)) up.Add(e.Key);
			}
			events.Clear();
		}
		internal static void Reset() { events.Clear(); held.Clear(); down.Clear(); up.Clear(); }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
	}

	public class AsyncOperation : YieldInstruction { }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		// Loads at once (see EngineHost.RegisterScene); the async form has finished when it returns.
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
		public static AsyncOperation LoadLevelAsync(string name) { Engine.LoadScene(name); return new AsyncOperation(); }
		public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }
		public static void Quit() { EngineHost.QuitRequested = true; }
		public static int targetFrameRate { get; set; } = -1;
	}

	// Kept in memory; Save writes EngineHost.PlayerPrefsFile (one "type<TAB>key<TAB>value" a line), read back on first use.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(EngineHost.PlayerPrefsFile))
					foreach (var line in File.ReadAllLines(EngineHost.PlayerPrefsFile))
					{
						var p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[1]), v = Unescape(p[2]);
						values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}

		internal static void Clear() { values = new Dictionary<string, object>(); }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(EngineHost.PlayerPrefsFile, sb.ToString());
		}
	}

	// Assets registered with EngineHost.RegisterResource; an unregistered path gives a blank GameObject
	// asset named after its last segment, or null when another type is asked for.
	public static class Resources
	{
		public static Object Load(string path) { return Engine.LoadResource(path, null); }
		public static Object Load(string path, Type systemTypeInstance) { return Engine.LoadResource(path, systemTypeInstance); }
		public static T Load<T>(string path) where T : Object { return Engine.LoadResource(path, typeof(T)) as T; }
	}

	public static class Debug
	{
		/// <summary>
		/// Messages are dropped; unlike Unity, nothing is written to a console or log file.
		/// </summary>
		public static void Log(object message) { }
		public static void LogError(object message) { }
	}

	public static class Screen
	{
		/// <summary>
		/// Stays at 1280 by 720 unless set from code. Unity's width and height are read-only and
		/// follow the real window.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}
}
