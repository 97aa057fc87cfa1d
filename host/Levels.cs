// The start's level prefabs (Resources "1".."5", "32", "49".."53"). A hand-made level is what
// Save.SaveLevel builds from a board: generator, collector, blocks, its "Moduls" stock, a Hint
// component and hidden hint copies of the solution 14 cells to the right; a guided level also holds
// its tutorial object.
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
			/// <summary>A Swapper's arrow markers: x, y and angle of the first, then of the second.</summary>
			public int[] markers;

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
			[2] = new LevelSpec { gx = 4, gy = 6, cx = 3, cy = 5, solution = new[] { new Part("PushPull", 4, 4, 0, true), new Part("PushPull", 5, 5, 90) } },
			[3] = new LevelSpec { gx = 2, gy = 8, cx = 2, cy = 9, blocks = new[] { 3, 8 }, solution = new[] { new Part("PushPull", 2, 7) } },
			[4] = new LevelSpec { gx = 4, gy = 6, cx = 4, cy = 7, solution = new[] { new Part("PushPull", 4, 8, 180, true) } },
			[5] = new LevelSpec { gx = 4, gy = 7, cx = 5, cy = 6, solution = new[] { new Part("Rotator", 4, 6) } },
			// The Swapper carries the pusher between its markers, (4,6) and (3,8) turned to 270.
			[32] = new LevelSpec { gx = 4, gy = 7, cx = 5, cy = 8, solution = new[] { new Part("PushPull", 4, 6), new Part("Swapper", 2, 6) { markers = new[] { 4, 6, 0, 3, 8, 270 } } } },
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
				if (p.markers != null)
				{
					SwapperHint sh = hint.GetComponent<SwapperHint>();
					foreach (var (point, i) in new[] { (sh.PointOne, 0), (sh.PointTwo, 3) })
					{
						point.position = new Vector3(p.markers[i] + 14, p.markers[i + 1], 0);
						point.rotation = Quaternion.Euler(0, 0, p.markers[i + 2]);
						point.GetComponent<SpriteRenderer>().sprite = sh.PointArrow;
					}
				}
				hint.name = "Hint" + ++count;
			}
			Tutorial(n, root);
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

		/// <summary>
		/// A guided level's tutorial object, inside the level so that each visit starts it afresh (found by
		/// name or tag once the level is loaded): its blocks, its CellGizmo cells and its hands, each hand
		/// inactive at what it points to.
		/// </summary>
		static void Tutorial(int n, GameObject root)
		{
			const float IconY = 1.6f, MenuY = 12.8f, DoneX = 7, DoneY = 0.8f, PlayX = 1.5f, SimulateX = 2.3f;
			switch (n)
			{
				case 1:
					MonoBehaviour t1 = Guide(root, "Tutor", typeof(Tutorial1));
					t1.gameObject.tag = "Tutor";
					Cell(root, t1, 4, 4);
					Cell(root, t1, 4, 7);
					Hands(t1, ("handTapPush", 1, IconY), ("handPush", 4, 4), ("handTapSeqMode", SimulateX, MenuY), ("handTapPlay", PlayX, IconY), ("handTapComplete", 4, 7));
					break;
				case 2:
					MonoBehaviour t2 = Guide(root, "Tutorial2", typeof(Tutorial2));
					Cell(root, t2, 4, 4);
					Cell(root, t2, 4, 7);
					Set(t2, "block1", Instantiate("Block", t2.gameObject, 5, 5));
					Set(t2, "block2", Instantiate("Block", t2.gameObject, 2, 5));
					Set(t2, "CellGizmo2", Off(Cell(t2.gameObject, t2, 5, 5, "CellGizmo2")));
					TapText(t2, "SeqText", "SeqText", EditorX, 7, 6).AddComponent<SeqNumberTxt>();
					Hands(t2, ("handDropPush1", 4, 4), ("handTapPush1", 4, 4), ("handTapRP", 6, IconY), ("handTapClose", DoneX, DoneY), ("handDropPush2", 5, 5),
						("handTapPush2", 5, 5), ("handTapRotate", 4, IconY), ("handTapSeqMode", SimulateX, MenuY), ("handTapPlay", PlayX, IconY), ("handTapComplete", 4, 7));
					break;
				case 3:
					MonoBehaviour t3 = Guide(root, "Tutorial3", typeof(Tutorial3));
					TapText(t3, "HintText", "hintTutorText", HintX, 6, 4).AddComponent<HintTutorText>();
					Hands(t3, ("handTapHelp", 4.9f, MenuY), ("handTapHint", 20, 1.5f));
					break;
				case 5:
					Hands(Guide(root, "Tutorial4", typeof(Tutorial4)), ("handTapRotator", 2, IconY));
					break;
				case 32:
					// CameraController turns on the T5 of the disabled holder "T5": the object "Tutorial5".
					MonoBehaviour guide = Guide(root, "Tutorial5", typeof(Tutorial5));
					guide.gameObject.SetActive(false);
					guide.enabled = true;
					Tutorial5 holder = Kid("T5", root).AddComponent<Tutorial5>();
					holder.enabled = false;
					holder.T5 = guide.transform;
					Cell(root, guide, 4, 6);
					Set(guide, "block1", Instantiate("Block", guide.gameObject, 2, 6));
					Set(guide, "block2", Instantiate("Block", guide.gameObject, 3, 8));
					Set(guide, "block3", Instantiate("Block", guide.gameObject, 2, 8));
					Set(guide, "CellGizmo2", Off(Cell(guide.gameObject, guide, 2, 6, "CellGizmo2")));
					Hands(guide, ("handDropPush1", 4, 6), ("handDropSwapper", 2, 6), ("handTapSwapper", 2, 6), ("handTapPO", 4, IconY), ("handDropPO", 4, 6),
						("handTapPT", 5.5f, IconY), ("handDropPT", 3, 8), ("handTapClose", DoneX, DoneY), ("handTapSeq", SimulateX, MenuY), ("handTapPlay", PlayX, IconY), ("handTapComplete", 4, 7));
					break;
			}
		}

		static MonoBehaviour Guide(GameObject root, string name, System.Type type)
		{
			MonoBehaviour script = (MonoBehaviour)Kid(name, root).AddComponent(type);
			script.enabled = false;
			return script;
		}

		// The caption (InfoText's infoCount) under each hand that asks for a tap.
		static readonly Dictionary<string, int> Captions = new Dictionary<string, int>
		{
			["handTapPush"] = 1, ["handTapRotator"] = 1, ["handTapSeqMode"] = 2, ["handTapSeq"] = 2, ["handTapPlay"] = 3, ["handTapPush1"] = 4,
			["handTapPush2"] = 4, ["handTapSwapper"] = 4, ["handTapRP"] = 5, ["handTapClose"] = 6, ["handTapRotate"] = 7, ["handTapComplete"] = 8,
			["handTapHelp"] = 9, ["handTapHint"] = 10, ["handTapPO"] = 11, ["handTapPT"] = 11,
		};

		/// <summary>The hands at their points; fields the script holds but never shows get a bare inactive child.</summary>
		static void Hands(MonoBehaviour script, params (string field, float x, float y)[] hands)
		{
			foreach (var h in hands)
			{
				GameObject hand = Off(Kid(h.field, script.gameObject, h.x, h.y));
				Look(hand, "hand");
				if (Captions.TryGetValue(h.field, out int info))
				{
					GameObject caption = Kid("InfoText", hand, 0, h.y > ScreenY ? -1 : 1);
					Text(caption);
					caption.AddComponent<InfoText>().infoCount = info;
				}
				Set(script, h.field, hand);
			}
			foreach (FieldInfo f in script.GetType().GetFields())
				if (f.FieldType == typeof(Transform) && f.GetValue(script) == null && f.Name != "OrderCount" && f.Name != "T5")
					f.SetValue(script, Off(Kid(f.Name, script.gameObject)).transform);
		}

		/// <summary>A hidden text panel of the tutorial, tapped by name once its typing turns the tap on.</summary>
		static GameObject TapText(MonoBehaviour tutorial, string field, string sprite, float x, float w, float h)
		{
			GameObject text = Off(Kid(field, tutorial.gameObject, x, ScreenY));
			Look(text, sprite);
			Box(text, IconLayer, w, h, false);
			Text(text);
			Set(tutorial, field, text);
			return text;
		}

		/// <summary>A tutorial's marker cell: reports what enters it (on no layer a tap looks at).</summary>
		static GameObject Cell(GameObject parent, MonoBehaviour tutorial, float x, float y, string name = "CellGizmo")
		{
			GameObject cell = Kid(name, parent, x, y);
			Box(cell, 0, 0.5f, 0.5f);
			cell.AddComponent<CellGizmo>().MainTutorial = tutorial.transform;
			return cell;
		}
	}
}
