// The start's tutorial objects and level prefabs (Resources "1".."5", "32", "49".."53"). A hand-made
// level is what Save.SaveLevel builds from a board: generator, collector, blocks, its "Moduls"
// stock, a Hint component and hidden hint copies of the solution 14 cells to the right.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		/// <summary>A module of a level's solution: name, cell, angle and colour.</summary>
		public struct Part
		{
			public string name;
			public int x, y, angle;
			public bool green;

			public Part(string name, int x, int y, int angle = 0, bool green = false)
			{
				this.name = name; this.x = x; this.y = y; this.angle = angle; this.green = green;
			}
		}

		public class LevelSpec
		{
			public int gx, gy, cx, cy;
			public int[] blocks = new int[0];
			public Part[] solution;
		}

		/// <summary>The hand-made levels; the stock is what the solution uses.</summary>
		public static readonly Dictionary<int, LevelSpec> LevelSpecs = new Dictionary<int, LevelSpec>
		{
			[1] = new LevelSpec { gx = 4, gy = 5, cx = 4, cy = 6, solution = new[] { new Part("PushPull", 4, 4) } },
			[2] = new LevelSpec { gx = 4, gy = 5, cx = 5, cy = 6, solution = new[] { new Part("PushPull", 4, 4), new Part("PushPull", 3, 6, 270) } },
			[3] = new LevelSpec { gx = 2, gy = 8, cx = 2, cy = 9, blocks = new[] { 3, 8 }, solution = new[] { new Part("PushPull", 2, 7) } },
			[4] = new LevelSpec { gx = 4, gy = 6, cx = 4, cy = 7, solution = new[] { new Part("PushPull", 4, 8, 180, true) } },
			[5] = new LevelSpec { gx = 4, gy = 7, cx = 5, cy = 6, solution = new[] { new Part("Rotator", 4, 6) } },
			[32] = new LevelSpec { gx = 4, gy = 5, cx = 4, cy = 6, blocks = new[] { 2, 4 }, solution = new[] { new Part("PushPull", 4, 4) } },
		};

		static readonly Dictionary<string, string> HintNames = new Dictionary<string, string>
		{
			["PushPull"] = "Pusher", ["Rotator"] = "Rotator", ["Mover"] = "Mover", ["Spiner"] = "Spiner",
			["RP"] = "RP", ["Switcher"] = "Switcher", ["Swapper"] = "Swapper",
		};

		static void Levels()
		{
			foreach (KeyValuePair<int, LevelSpec> level in LevelSpecs) Resources.Register("" + level.Key, HandMade(level.Key, level.Value));
			GameObject moduls = NewPrefab("Moduls");
			// Tagged so that CameraController.Clear takes it away with the level it was made for.
			moduls.tag = "Block";
			moduls.AddComponent<Moduls>();
			moduls.AddComponent<ModulsRND>();
			Engine.MakePrefab(moduls);
			for (int n = 49; n < 54; n++) Resources.Register("" + n, Random(n));
		}

		static GameObject HandMade(int n, LevelSpec spec)
		{
			GameObject root = new GameObject("" + n);
			root.tag = "Level";
			root.AddComponent<Hint>();
			Instantiate("Generator", root, spec.gx, spec.gy);
			Instantiate("Collector_W", root, spec.cx, spec.cy);
			Instantiate("Generator_Hint", root, spec.gx + 14, spec.gy);
			Instantiate("Collector_Hint", root, spec.cx + 14, spec.cy);
			for (int i = 0; i + 1 < spec.blocks.Length; i += 2)
			{
				Instantiate("Block", root, spec.blocks[i], spec.blocks[i + 1]);
				Instantiate("Block_Hint", root, spec.blocks[i] + 14, spec.blocks[i + 1]);
			}
			GameObject moduls = Kid("Moduls", root);
			Moduls stock = moduls.AddComponent<Moduls>();
			int count = 0;
			foreach (Part p in spec.solution)
			{
				FieldInfo f = typeof(Moduls).GetField(p.name + "Count");
				f.SetValue(stock, (int)f.GetValue(stock) + 1);
				GameObject hint = Instantiate(HintNames[p.name] + "_Hint", root, p.x + 14, p.y);
				hint.transform.rotation = Quaternion.Euler(0, 0, p.angle);
				if (p.green) hint.GetComponent<SpriteRenderer>().sprite = Art(HintNames[p.name].ToLower() + "_green");
				hint.name = "Hint" + ++count;
			}
			return root;
		}

		/// <summary>A random level: four layouts of markers, one turned on by Level, and MainLogic's stock.</summary>
		static GameObject Random(int n)
		{
			GameObject root = new GameObject("" + n);
			root.tag = "Level";
			Level level = root.AddComponent<Level>();
			for (int layout = 1; layout <= 4; layout++)
			{
				GameObject gen = Off(Kid("LevGen" + layout, root));
				LevelGenerator lg = gen.AddComponent<LevelGenerator>();
				lg.Block = prefabs["Block"].transform;
				lg.Generator = prefabs["Generator"].transform;
				lg.Collector = prefabs["Collector_W"].transform;
				Set(level, "LevGen" + layout, gen);
				for (int y = 4; y < 10; y += 2)
				{
					Marker("BlockGizmo", gen, 1 + (y + layout) % 7, y);
					Marker("BlockGizmo", gen, 1 + (y + 3 * layout) % 7, y + 1);
				}
				Marker("GeneratorGizmo", gen, 1 + layout, 3);
				Marker("GeneratorGizmo", gen, 7 - layout, 3);
				Marker("CollectorGizmo", gen, layout + 2, 11);
				Marker("CollectorGizmo", gen, 6 - layout, 11);
			}
			GameObject main = Kid("MainLogic", root, EditorX, 0);
			MainLogic ml = main.AddComponent<MainLogic>();
			ml.moduls = prefabs["Moduls"].transform;
			return root;
		}

		static void Marker(string tag, GameObject parent, float x, float y)
		{
			GameObject m = Kid(tag, parent);
			m.transform.position = new Vector3(x, y, 0);
			m.tag = tag;
			m.AddComponent(tag == "BlockGizmo" ? typeof(GizmoBlock) : tag == "CollectorGizmo" ? typeof(GizmoCollector) : typeof(GizmoGenerator));
		}

		/// <summary>Each guided level's script, its hands and cells as inactive children named by its fields.</summary>
		static void Tutorials()
		{
			Guide(Obj("Tutor", null, EditorX, ScreenY), typeof(Tutorial1)).gameObject.tag = "Tutor";
			Guide(Obj("Tutorial2", null, EditorX, ScreenY), typeof(Tutorial2));
			Guide(Obj("Tutorial3", null, EditorX, ScreenY), typeof(Tutorial3));
			Guide(Obj("Tutorial4", null, EditorX, ScreenY), typeof(Tutorial4));
			GameObject t5 = Off(Obj("Tutorial5", null, EditorX, ScreenY));
			Guide(t5, typeof(Tutorial5)).enabled = true;
			Tutorial5 holder = Obj("T5", null, EditorX, ScreenY).AddComponent<Tutorial5>();
			holder.enabled = false;
			holder.T5 = t5.transform;
		}

		static MonoBehaviour Guide(GameObject go, System.Type type)
		{
			MonoBehaviour script = (MonoBehaviour)go.AddComponent(type);
			script.enabled = false;
			foreach (FieldInfo f in type.GetFields())
				if (f.FieldType == typeof(Transform) && f.GetValue(script) == null && f.Name != "OrderCount" && f.Name != "T5")
				{
					GameObject hand = Off(Kid(f.Name, go));
					Look(hand, f.Name.StartsWith("hand") ? "hand" : f.Name);
					f.SetValue(script, hand.transform);
				}
			return script;
		}
	}
}
