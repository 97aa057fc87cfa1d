// The start's runner: one run of the game on the engine stand-in, driven by typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host
{
	public class Game
	{
		public const float FrameTime = 1f / 60f;

		/// <summary>Starts the program: the scene is loaded and its first frame run.</summary>
		public Game(string prefsPath, Action<string> output)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Engine.Reset();
			// A new process starts with the scripts' static fields at their defaults.
			foreach (Type t in typeof(Logic).Assembly.GetTypes())
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			Engine.Output = output;
			PlayerPrefs.path = prefsPath;
			PlayerPrefs.Reload();
			Scene.Build();
			Engine.Load();
			Frame();
		}

		public bool Quit { get { return Application.quitting; } }

		public void Frame()
		{
			if (!Quit) Engine.Step(FrameTime);
		}

		public void Frames(int count)
		{
			for (int i = 0; i < count && !Quit; i++) Frame();
		}

		static Vector3 Screen(float x, float y)
		{
			Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
			return new Vector3(s.x, s.y, 0);
		}

		/// <summary>Pressed at the point during one frame and released there on the next.</summary>
		public void Click(float x, float y)
		{
			Input.mousePosition = Screen(x, y);
			Input.PressMouse();
			Frame();
			Input.mousePosition = Screen(x, y);
			Input.ReleaseMouse();
			Frame();
		}

		/// <summary>Pressed at the first point, moved to the second in small steps, released there.</summary>
		public void Drag(float x1, float y1, float x2, float y2)
		{
			Vector3 from = Screen(x1, y1), to = Screen(x2, y2);
			Input.mousePosition = from;
			Input.PressMouse();
			Frame();
			const int steps = 10;
			for (int i = 1; i <= steps; i++)
			{
				Input.mousePosition = from + (to - from) * (i / (float)steps);
				Frame();
			}
			Input.ReleaseMouse();
			Frame();
		}

		public void Key(string name)
		{
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
			Frame();
		}

		public void Wait(float seconds)
		{
			Frames((int)Math.Round(seconds / FrameTime));
		}

		/// <summary>The camera position, then each active object in view with a collider, an enabled sprite or a text.</summary>
		public List<string> Show()
		{
			List<string> lines = new List<string>();
			Camera cam = Camera.main;
			lines.Add("camera " + cam.transform.position);
			foreach (GameObject go in Engine.ActiveObjects())
			{
				Collider2D box = go.GetComponent<Collider2D>();
				SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
				TextMesh text = go.GetComponent<TextMesh>();
				bool drawn = sprite != null && sprite.enabled;
				if (box == null && !drawn && text == null) continue;
				if (!cam.Sees(new Bounds(go.transform.position, new Vector3(0.5f, 0.5f, 0)))) continue;
				StringBuilder line = new StringBuilder("  " + go.name + " " + (Vector2)go.transform.position);
				if (drawn && sprite.sprite != null) line.Append(" sprite=" + sprite.sprite.name);
				if (drawn && (sprite.color.r != 1 || sprite.color.g != 1 || sprite.color.b != 1 || sprite.color.a != 1))
				{
					Color32 c = sprite.color;
					line.Append(" color=" + c.r + "," + c.g + "," + c.b + "," + c.a);
				}
				if (box != null) line.Append(box.enabled ? " tap" : " tap-off");
				if (text != null) line.Append(" text=\"" + text.text.Replace("\n", "\\n") + "\"");
				lines.Add(line.ToString());
			}
			return lines;
		}

		/// <summary>Sends OnDrawGizmos, as the editor view would, and lists what was drawn.</summary>
		public List<string> DrawGizmos()
		{
			Gizmos.drawn.Clear();
			Engine.DrawGizmos();
			return new List<string>(Gizmos.drawn);
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		public void Command(string line)
		{
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return;
			switch (w[0])
			{
				case "click": Click(F(w[1]), F(w[2])); break;
				case "drag": Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
				case "key": Key(w[1]); break;
				case "wait": Wait(F(w[1])); break;
				case "show": foreach (string s in Show()) Engine.Log(s); break;
				case "gizmos": foreach (string s in DrawGizmos()) Engine.Log(s); break;
				default: throw new FormatException("unknown command " + w[0]);
			}
		}

		/// <summary>The end of the run: PlayerPrefs are written, as the engine does on quit.</summary>
		public void End()
		{
			PlayerPrefs.Save();
		}
	}
}
