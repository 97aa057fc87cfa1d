// Test helper: a run of the start (host/) on its own PlayerPrefs file, driven as a player would type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;

namespace Tests
{
	public sealed class Player : IDisposable
	{
		public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		public readonly List<string> Lines = new List<string>();
		public Game Game;

		/// <summary>A new player; lines are PlayerPrefs entries ("int LevelCounter 3") written before the first launch.</summary>
		public Player(params string[] saved)
		{
			if (saved.Length > 0)
				File.WriteAllLines(Prefs, saved.Select(s => string.Join("\t", s.Split(new[] { ' ' }, 3))));
			Launch();
		}

		/// <summary>Starts the program (again) on the same PlayerPrefs file.</summary>
		public void Launch()
		{
			if (Game != null) Game.End();
			Lines.Clear();
			Game = new Game(Prefs, Lines.Add);
		}

		public void Type(params string[] commands)
		{
			foreach (string c in commands) Game.Command(c);
		}

		public List<string> Show() { return Game.Show(); }

		/// <summary>The show line of the first active object of that name in view, or null.</summary>
		public string Seen(string name)
		{
			return Show().FirstOrDefault(l => l.StartsWith("  " + name + " "));
		}

		public Vector3 Camera { get { return UnityEngine.Camera.main.transform.position; } }

		public static GameObject Find(string name) { return GameObject.Find(name); }

		public string SavedFile()
		{
			Game.End();
			return File.ReadAllText(Prefs);
		}

		public void Dispose()
		{
			if (File.Exists(Prefs)) File.Delete(Prefs);
		}
	}
}
