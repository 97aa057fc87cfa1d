// Stand-in for the game engine's services (namespace UnityEngine): time, input, screen, PlayerPrefs
// kept in a text file, Resources, Application, Debug and Gizmos. The start sets what a device would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Engine services that the test harness sets by hand: Advance moves the clock, PressKey and
	/// PressMouse set input for one frame until EndFrame clears it, and PlayerPrefs rereads its
	/// text file whenever path changes or Reload is called.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get; private set; }
		/// <summary>
		/// This is the last frame time with no smoothing, unlike Unity, which smooths it over
		/// recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt) { deltaTime = dt; time += dt; frameCount++; }
		internal static void Reset() { deltaTime = 0; time = 0; frameCount = 0; }
	}

	public enum KeyCode
	{
		None, Escape, Space, Return,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	/// <summary>Set by the start each frame: Down and Up are true for one frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static bool mouseDown, mouseUp;

		public static Vector3 mousePosition { get; set; }

		/// <summary>
		/// Only button 0 is ever reported, unlike Unity, which also reports the other mouse
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown(string key) { return down.Contains(Parse(key)); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKey(string key) { return held.Contains(Parse(key)); }

		static KeyCode Parse(string key)
		{
			if (key.Length == 1 && char.IsDigit(key[0])) return KeyCode.Alpha0 + (key[0] - '0');
			// An unknown key name gives None, so the check is false, unlike Unity, which throws an
			// ArgumentException.
			return Enum.TryParse(key, true, out KeyCode k) ? k : KeyCode.None;
		}

		public static void PressMouse() { mouseDown = true; }
		public static void ReleaseMouse() { mouseUp = true; }
		public static void PressKey(KeyCode key) { down.Add(key); held.Add(key); }

		internal static void EndFrame()
		{
			mouseDown = mouseUp = false;
			down.Clear();
			// Held keys are cleared as well, so GetKey is true only on the frame of the press,
			// unlike Unity, where it stays true while the key is down.
			held.Clear();
		}

		internal static void Reset() { EndFrame(); mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	/// <summary>Typed values kept in a text file (one "type key value" a line) that survives a restart.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string loadedFrom;

		/// <summary>The file the values live in; set by the start.</summary>
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, object> Values()
		{
			if (loadedFrom == path) return values;
			loadedFrom = path;
			values.Clear();
			if (!File.Exists(path)) return values;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string key = Unescape(f[1]), v = Unescape(f[2]);
				if (f[0] == "int") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (f[0] == "float") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
			return values;
		}

		/// <summary>Forgets what was read, so the file is read again (a new run of the program).</summary>
		public static void Reload() { loadedFrom = null; }

		public static void SetInt(string key, int value) { Values()[key] = value; }
		public static void SetFloat(string key, float value) { Values()[key] = value; }
		public static void SetString(string key, string value) { Values()[key] = value ?? ""; }

		public static int GetInt(string key) { return Values().TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return Values().TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return Values().TryGetValue(key, out object v) && v is string s ? s : ""; }

		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static void DeleteKey(string key) { Values().Remove(key); }

		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values())
			{
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(path, text.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> entries = new Dictionary<string, Object>();

		/// <summary>The start registers its prefabs here.</summary>
		public static void Register(string name, Object prefab) { entries[name] = Engine.MakePrefab(prefab); }

		public static Object Load(string name) { return entries.TryGetValue(name, out Object o) ? o : null; }

		internal static void Reset() { entries.Clear(); }
	}

	public static class Application
	{
		public static bool quitting { get; private set; }

		public static void Quit()
		{
			quitting = true;
			Engine.Log("quit");
		}

		/// <summary>Store links are a host of their own: the link is only recorded.</summary>
		public static void OpenURL(string url) { Engine.Log("open link " + url); }

		/// <summary>Scenes are loaded by the engine: the request is only recorded.</summary>
		public static void LoadLevel(string name) { Engine.Log("load scene " + name); }

		internal static void Reset() { quitting = false; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(Convert.ToString(message, CultureInfo.InvariantCulture)); }
	}

	/// <summary>Only records what would be drawn in the editor view.</summary>
	public static class Gizmos
	{
		public static readonly List<string> drawn = new List<string>();
		public static Color color = Color.white;

		public static void DrawIcon(Vector3 center, string name, bool allowScaling)
		{
			drawn.Add("icon " + name + " at " + center);
		}

		public static void DrawIcon(Vector3 center, string name) { DrawIcon(center, name, true); }

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			drawn.Add("wire sphere at " + center + " radius " + radius.ToString("0.##", CultureInfo.InvariantCulture));
		}

		internal static void Reset() { drawn.Clear(); color = Color.white; }
	}
}
