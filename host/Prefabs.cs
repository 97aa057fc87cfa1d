// The start's prefabs: modules, units, effects, palette icons and the authoring tool's hint copies.
// Forward is +y for a module at angle 0: its gizmos stand one cell ahead or to the side.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		/// <summary>
		/// Templates by name. NewPrefab replaces any earlier entry with the same name, and Prefabs
		/// clears the whole table before it rebuilds.
		/// </summary>
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>A copy of a prefab under a parent at a world point, as a scene object.</summary>
		public static GameObject Instantiate(string prefab, GameObject parent, float x, float y)
		{
			// A name with no template makes the dictionary indexer throw KeyNotFoundException.
			GameObject go = Object.Instantiate(prefabs[prefab]);
			// The copy takes the plain prefab name instead of the name that Object.Instantiate
			// gives it.
			go.name = prefab;
			if (parent != null) go.transform.parent = parent.transform;
			// The position is set on transform.position, so x and y are world coordinates whatever
			// the parent is.
			go.transform.position = new Vector3(x, y, 0);
			return go;
		}

		static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			prefabs[name] = go;
			return go;
		}

		/// <summary>
		/// Gives a module three hidden marks (Select, Error, Standby), each with the lowercase
		/// sprite and stored in the script field of the same name, plus an order number at (0.3,
		/// -0.3).
		/// </summary>
		static void Marks(GameObject go, object script)
		{
			foreach (string mark in new[] { "Select", "Error", "Standby" })
			{
				GameObject m = Off(Kid(mark, go));
				Look(m, mark.ToLower());
				Set(script, mark, m);
			}
			GameObject order = Kid("Order", go, 0.3f, -0.3f);
			Text(order, "0");
			order.AddComponent<textMeshOrder>();
			// The number keeps its place and stays upright as the module turns.
			order.AddComponent<LockRot>().target2 = go.transform;
			Set(script, "Order", order);
		}

		/// <summary>
		/// Builds a module template tagged Obj, with a 0.5 box on ObjLayer, OrderVar, the script T,
		/// a LineRenderer and the marks. When coloured is true, it also gets red and green bodies,
		/// so "PushPull" gets children red_sprite ("pushpull_red") and green_sprite
		/// ("pushpull_green").
		/// </summary>
		static GameObject Module<T>(string name, bool coloured) where T : MonoBehaviour, new()
		{
			GameObject go = NewPrefab(name);
			go.tag = "Obj";
			Box(go, ObjLayer, 0.5f, 0.5f);
			go.AddComponent<OrderVar>();
			T script = go.AddComponent<T>();
			go.AddComponent<LineRenderer>();
			Marks(go, script);
			if (coloured)
				foreach (string colour in new[] { "red", "green" })
				{
					GameObject body = Kid(colour + "_sprite", go);
					Look(body, name.ToLower() + "_" + colour);
					Set(script, colour + "_sprite", body);
				}
			return go;
		}

		/// <summary>
		/// An effect template: a sprite named after the effect, an RPAnim script and an animation
		/// state named "RP".
		/// </summary>
		static GameObject Effect(string name)
		{
			GameObject go = NewPrefab(name);
			Look(go, name);
			go.AddComponent<RPAnim>();
			Anim(go, null, 0, 0.5f, "RP", 2);
			return go;
		}

		/// <summary>A pointer, hidden unless its script never shows it itself (RP, Switcher).</summary>
		static GameObject Pointer(string name, GameObject parent, bool shown = false)
		{
			GameObject go = Kid(name, parent);
			go.SetActive(shown);
			Look(go, "pointer");
			return go;
		}

		/// <summary>
		/// Effects are built first because the modules read ActivateFx and SwapFx from the table,
		/// and the unit is built before the generator, which holds it. The templates become prefabs
		/// only at the end.
		/// </summary>
		static void Prefabs()
		{
			prefabs.Clear();
			foreach (string fx in new[] { "DropFx", "GenerateFx", "CollectFx", "ActivateFx", "SwapFx", "HintFx" }) Effect(fx);
			// Of the effects, only HintFx is also registered with Resources under its name; the
			// others are reached through script fields.
			Resources.Register("HintFx", prefabs["HintFx"]);

			GameObject push = Module<PushPull>("PushPull", true);
			PushPull pp = push.GetComponent<PushPull>();
			pp.PointerStart = Pointer("PointerStart", push).transform;
			pp.PointerFinish = Pointer("PointerFinish", push).transform;
			// The push gizmo stands one cell ahead (+y) and the pull gizmo two cells ahead.
			Kids(push, pp, ("PushGizmo", 0, 1), ("PullGizmo", 0, 2));

			GameObject rot = Module<Rotator>("Rotator", true);
			Rotator r = rot.GetComponent<Rotator>();
			r.PointerStart = Pointer("PointerStart", rot).transform;
			r.PointerFinish = Pointer("PointerFinish", rot).transform;
			// The point gizmo stands one cell ahead, the right gizmo at +x and the left gizmo at
			// -x.
			Kids(rot, r, ("PointGizmo", 0, 1), ("RightGizmo", 1, 0), ("LeftGizmo", -1, 0));

			GameObject mov = Module<Mover>("Mover", true);
			Mover m = mov.GetComponent<Mover>();
			m.PointerStart = Pointer("PointerStart", mov).transform;
			m.PointerFinish = Pointer("PointerFinish", mov).transform;
			Kids(mov, m, ("PointerGizmo", 0, 1), ("RightGizmo", 1, 0), ("LeftGizmo", -1, 0));

			GameObject spin = Module<Spiner>("Spiner", true);
			Spiner s = spin.GetComponent<Spiner>();
			s.Rotor = Pointer("Rotor", spin).transform;
			s.ActivateFX = prefabs["ActivateFx"].transform;
			Kids(spin, s, ("PointGizmo", 0, 1));

			// RP has no coloured bodies; it shows its own "rp" sprite and a visible pointer, and
			// its PointerStart is a bare child with no sprite.
			GameObject rp = Module<RPModule>("RP", false);
			Look(rp, "rp");
			RPModule a = rp.GetComponent<RPModule>();
			a.Pointer = Pointer("Pointer", rp, true).transform;
			a.PointerStart = Kid("PointerStart", rp).transform;
			a.ActivateFX = prefabs["ActivateFx"].transform;
			Kids(rp, a, ("PointGizmo", 0, 1));

			GameObject sw = Module<Switcher>("Switcher", false);
			Switcher w = sw.GetComponent<Switcher>();
			GameObject body = Kid("body", sw);
			Look(body, "switcher_red");
			w.bodySprite = body.transform;
			w.redSprite = Art("switcher_red");
			w.greenSprite = Art("switcher_green");
			w.Pointer = Pointer("Pointer", sw, true).transform;
			w.PointerStart = Kid("PointerStart", sw).transform;
			w.ActivateFX = prefabs["ActivateFx"].transform;
			// The switch counter sits at (-0.3, -0.3) and follows the Switcher through LockPos,
			// where the order number uses LockRot.
			GameObject count = Kid("switchCounter", sw, -0.3f, -0.3f);
			Text(count, "0");
			count.AddComponent<LockPos>().target2 = sw.transform;
			w.switchCounter = count.transform;
			Kids(sw, w, ("PointGizmo", 0, 1));

			GameObject swap = Module<Swapper>("Swapper", false);
			Look(swap, "swapper");
			Swapper sp = swap.GetComponent<Swapper>();
			sp.SwapFX = prefabs["SwapFx"].transform;
			sp.pointSpriteDefault = Art("sprites2_30");
			sp.pointSpriteArrow = Art("sprites2_31");
			// Both marker sprite names start as "sprites2_30", the same art as pointSpriteDefault.
			sp.pointOneSprite = sp.pointTwoSprite = "sprites2_30";
			sp.PointOne = SwapperPoint("point_one", swap).transform;
			sp.PointTwo = SwapperPoint("point_two", swap).transform;

			GameObject unit = NewPrefab("Unit_W");
			unit.tag = "Unit";
			Box(unit, ObjLayer, 0.5f, 0.5f);
			Look(unit, "unit_w");
			Unit u = unit.AddComponent<Unit>();
			u.Unit_W = Art("unit_w");
			u.Unit_R = Art("unit_r");
			u.Unit_B = Art("unit_b");
			u.Error = Off(Kid("Error", unit)).transform;
			Look(u.Error.gameObject, "error");
			// The dummy unit has only its tag and sprite, with no box and no script.
			GameObject dummy = NewPrefab("DummyUnit_W");
			dummy.tag = "Unit";
			Look(dummy, "unit_w");

			GameObject gen = NewPrefab("Generator");
			gen.tag = "Unit";
			Box(gen, UnitLayer, 0.5f, 0.5f);
			Look(gen, "generator");
			Generator g = gen.AddComponent<Generator>();
			g.UnitPref = unit.transform;
			g.DummyUnitPref = dummy.transform;
			g.generateFxPref = prefabs["GenerateFx"].transform;
			g.Error = Off(Kid("Error", gen)).transform;
			GameObject inside = Kid("inside", gen);
			Look(inside, "generator_inside");
			inside.AddComponent<rot_inside>();
			GameObject col = NewPrefab("Collector_W");
			col.tag = "Unit";
			Box(col, UnitLayer, 0.5f, 0.5f);
			Look(col, "collector");
			Collector c = col.AddComponent<Collector>();
			c.collectFxPref = prefabs["CollectFx"].transform;
			c.Error = Off(Kid("Error", col)).transform;
			GameObject block = NewPrefab("Block");
			block.tag = "Block";
			Box(block, BlockLayer, 0.5f, 0.5f);
			Look(block, "block");
			block.AddComponent<Block>();
			block.AddComponent<bounds>();

			// One icon template per IconNames entry, tagged Items with a 0.8 box on IconLayer;
			// Editor places copies of them in the palette.
			for (int i = 0; i < IconNames.Length; i++)
			{
				GameObject icon = NewPrefab(IconNames[i]);
				icon.tag = "Items";
				Look(icon, IconNames[i]);
				Box(icon, IconLayer, 0.8f, 0.8f);
			}
			foreach (string p in new[] { "pointOneIcon", "pointTwoIcon" })
			{
				GameObject icon = NewPrefab(p);
				icon.tag = "Items";
				Look(icon, "sprites2_30");
				Box(icon, IconLayer, 0.8f, 0.8f);
				SwapperIcon si = icon.AddComponent<SwapperIcon>();
				si.SwapperSpriteDefault = Art("sprites2_30");
				si.SwapperSpriteArrow = Art("sprites2_31");
			}

			// Hint copies: hidden until a hint reveals them (tag Hint).
			foreach (string h in new[] { "Pusher", "Rotator", "Mover", "Spiner" })
			{
				// For example "Pusher_Hint" shows the "pusher_red" sprite disabled; Levels'
				// HandMade finds these templates by HintNames value plus "_Hint".
				GameObject hint = NewPrefab(h + "_Hint");
				hint.tag = "Hint";
				Look(hint, h.ToLower() + "_red").enabled = false;
			}
			foreach (string h in new[] { "RP", "Switcher" })
			{
				GameObject hint = NewPrefab(h + "_Hint");
				hint.tag = "Hint";
				Look(hint, h.ToLower()).enabled = false;
				// The pointer child stands half a cell ahead, disabled like its parent's sprite.
				Look(Kid("Pointer", hint, 0, 0.5f), "pointer").enabled = false;
			}
			GameObject swapHint = NewPrefab("Swapper_Hint");
			swapHint.tag = "Hint";
			Look(swapHint, "swapper").enabled = false;
			// The two markers are stored as the SwapperHint fields PointOne and PointTwo; HandMade
			// later moves them and gives them PointArrow.
			SwapperHint sh = swapHint.AddComponent<SwapperHint>();
			foreach (string p in new[] { "PointOne", "PointTwo" })
			{
				GameObject point = Kid(p, swapHint);
				Look(point, "sprites2_30").enabled = false;
				LineRenderer line = point.AddComponent<LineRenderer>();
				line.enabled = false;
				PointHint ph = point.AddComponent<PointHint>();
				ph.PointerStart = swapHint.transform;
				ph.PointerFinish = point.transform;
				Set(sh, p, point);
			}
			sh.PointDefault = Art("sprites2_30");
			sh.PointArrow = Art("sprites2_31");
			Look(NewPrefab("Generator_Hint"), "generator");
			Look(NewPrefab("Collector_Hint"), "collector");
			Look(NewPrefab("Block_Hint"), "block");

			// Every template still in the table is turned into a prefab by one pass at the end.
			foreach (GameObject prefab in prefabs.Values) Engine.MakePrefab(prefab);
		}

		/// <summary>A Swapper's marker: hidden until set, on the markers' layer, with its line.</summary>
		static GameObject SwapperPoint(string name, GameObject swapper)
		{
			// The marker starts hidden, with a 0.5 box on PointLayer and a line running from the
			// Swapper to itself, and it has its own hidden Error mark.
			GameObject point = Off(Kid(name, swapper));
			Box(point, PointLayer, 0.5f, 0.5f);
			Look(point, "sprites2_30");
			point.AddComponent<LineRenderer>();
			PointOne po = point.AddComponent<PointOne>();
			po.PointerStart = swapper.transform;
			po.PointerFinish = point.transform;
			po.Error = Off(Kid("Error", point)).transform;
			Look(po.Error.gameObject, "error");
			return point;
		}
	}
}
