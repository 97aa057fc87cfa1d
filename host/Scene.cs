// The start's scene: what the engine would load, built in code. Art is a blank
// placeholder sprite with the name the scripts compare, where they compare one.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		// Layers the scripts' masks select.
		public const int GridLayer = 8, ObjLayer = 9, BlockLayer = 10, IconLayer = 11, UnitLayer = 13, PointLayer = 15;
		// Screens by camera x; the intro is where the camera starts.
		public const float IntroX = -22, MapX = -8, EditorX = 4, HintX = 18, ScreenY = 7;

		/// <summary>
		/// Sprites made by Art, keyed by name, so every request for one name gets the same Sprite
		/// object until Build clears the cache.
		/// </summary>
		static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
		/// <summary>
		/// Every object made by Obj, keyed by name; a later Obj with the same name replaces the
		/// entry, and objects made by Kid are never entered.
		/// </summary>
		static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

		/// <summary>
		/// Creates the sprite on the first request and reuses it afterwards, so Art("closeMenu")
		/// from Button and from the menu wiring give one and the same object.
		/// </summary>
		public static Sprite Art(string name)
		{
			if (!sprites.TryGetValue(name, out Sprite s)) sprites[name] = s = new Sprite(name);
			return s;
		}

		/// <summary>A new object at a world point, under a parent (at the parent's depth unless given).</summary>
		public static GameObject Obj(string name, GameObject parent, float x, float y, float? z = null)
		{
			// The position is set after parenting, so x, y and z are world values; z falls back to
			// the parent's world z, or 0 with no parent (IntroText under Intro at z -1 gets z -1).
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.position = new Vector3(x, y, z ?? (parent != null ? parent.transform.position.z : 0));
			named[name] = go;
			return go;
		}

		/// <summary>A child placed relative to its parent.</summary>
		public static GameObject Kid(string name, GameObject parent, float x = 0, float y = 0)
		{
			// Not registered for Named; the local z of 0 keeps it at its parent's depth.
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		/// <summary>
		/// Returns its argument so that creation and deactivation chain in one expression.
		/// </summary>
		public static GameObject Off(GameObject go)
		{
			go.SetActive(false);
			return go;
		}

		public static SpriteRenderer Look(GameObject go, string sprite)
		{
			SpriteRenderer r = go.AddComponent<SpriteRenderer>();
			r.sprite = Art(sprite);
			return r;
		}

		/// <summary>
		/// The layer goes on the whole object, so layer-mask queries find the collider by it; with
		/// on false the collider exists but is disabled, and the stub's queries skip disabled
		/// colliders until a script enables it.
		/// </summary>
		public static Collider2D Box(GameObject go, int layer, float w = 1, float h = 1, bool on = true)
		{
			go.layer = layer;
			Collider2D c = go.AddComponent<BoxCollider2D>();
			c.size = new Vector2(w, h);
			c.enabled = on;
			return c;
		}

		/// <summary>
		/// A MeshRenderer is added beside the text so the object has a renderer with bounds.
		/// </summary>
		public static TextMesh Text(GameObject go, string text = "")
		{
			go.AddComponent<MeshRenderer>();
			TextMesh t = go.AddComponent<TextMesh>();
			t.text = text;
			return t;
		}

		/// <summary>A tap target on the icons layer, with its placeholder sprite.</summary>
		public static GameObject Button(string name, GameObject parent, float x, float y, string tag = "Options", float w = 1, float h = 0.8f)
		{
			// Obj registers the button by name, and Look gives it the sprite of that same name;
			// the tag defaults to Options and the box is 1 by 0.8 on the icons layer.
			GameObject go = Obj(name, parent, x, y);
			go.tag = tag;
			Look(go, name);
			Box(go, IconLayer, w, h);
			return go;
		}

		/// <summary>Sets an inspector field by name.</summary>
		public static void Set(object target, string field, object value)
		{
			// Finds public and non-public instance fields of the target's own type; a private
			// field declared only in a base class is not returned, and Set then throws.
			FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A misspelt field name stops Build here rather than leaving a field empty.
			if (f == null) throw new MissingFieldException(target.GetType().Name, field);
			// Scripts often hold Transforms, so a GameObject given for a Transform field is
			// swapped for its transform; any other type mismatch throws from SetValue.
			if (value is GameObject go && f.FieldType == typeof(Transform)) value = go.transform;
			f.SetValue(target, value);
		}

		/// <summary>Fills a module's gizmo fields with children of the same name at the given local points.</summary>
		public static void Kids(GameObject go, object script, params (string name, float x, float y)[] kids)
		{
			// Each name serves as both the child's name and the script field it fills, and every
			// child gets a PointGizmo.
			foreach (var k in kids)
			{
				GameObject gizmo = Kid(k.name, go, k.x, k.y);
				gizmo.AddComponent<PointGizmo>();
				Set(script, k.name, gizmo);
			}
		}

		/// <summary>
		/// Throws KeyNotFoundException for a name no Obj call has registered, including children
		/// made by Kid.
		/// </summary>
		public static GameObject Named(string name) { return named[name]; }

		/// <summary>The state that plays on enable or on a parameter value and sends its end event.</summary>
		public static Animator Anim(GameObject go, string parameter, int value, float length, string eventName, int eventArg)
		{
			// Reuses an existing Animator, so repeated calls pile their states onto one component;
			// a null parameter means the state plays when the object is enabled.
			Animator a = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
			return a.AddState(parameter, value, length, eventName, eventArg);
		}

		public static void Build()
		{
			// Both caches are emptied so a second Build starts with new sprites and no stale
			// names.
			sprites.Clear();
			named.Clear();
			// The order matters: Camera reads prefabs, Map reaches the camera through Named("Main
			// Camera"), and OptionsWindow needs objects named Audio and Music already registered.
			Sound();
			Prefabs();
			Camera();
			Intro();
			Map();
			Editor();
			HintScreen();
			Levels();
		}

		static void Camera()
		{
			// Starts at the intro screen with z -10, behind every screen object on the viewing
			// axis; the MainCamera tag is what Camera.main searches for.
			GameObject cam = Obj("Main Camera", null, IntroX, ScreenY, -10);
			cam.tag = "MainCamera";
			cam.AddComponent<UnityEngine.Camera>();
			CameraController cc = cam.AddComponent<CameraController>();
			Logic logic = cam.AddComponent<Logic>();
			cam.AddComponent<ClickOptions>();
			Drag drag = cam.AddComponent<Drag>();
			Drop drop = cam.AddComponent<Drop>();
			cam.AddComponent<Var>();
			Save save = cam.AddComponent<Save>();

			// One marker per screen at the camera's own height and depth.
			cc.IntroGizmo = Obj("IntroGizmo", null, IntroX, ScreenY, -10).transform;
			cc.MainMenuGizmo = Obj("MainMenuGizmo", null, MapX, ScreenY, -10).transform;
			cc.EditorGizmo = Obj("EditorGizmo", null, EditorX, ScreenY, -10).transform;
			cc.HintGizmo = Obj("HintGizmo", null, HintX, ScreenY, -10).transform;
			// Parented to the camera at z -9, between it and the screens; alpha 0 leaves it
			// transparent, and its 20 by 20 draw size sets the bounds used for visibility.
			GameObject cover = Obj("Fon2", cam, IntroX, ScreenY, -9);
			Look(cover, "fon").color = new Color32(15, 19, 22, 0);
			cover.GetComponent<SpriteRenderer>().drawSize = new Vector2(20, 20);
			cc.Fon2 = cover.transform;
			logic.MainMenuMarker = cc.MainMenuGizmo;
			logic.buildCollider = Off(Obj("buildCollider", null, EditorX, ScreenY)).transform;

			// The field is the module name plus Pref, except RP, whose field is RPPref; so Rotator
			// fills RotatorPref from prefabs["Rotator"].
			foreach (string m in ModuleNames) Set(logic, m == "RP" ? "RPPref" : m + "Pref", prefabs[m]);
			drag.drop_Pref = prefabs["DropFx"].transform;
			drop.drop_Pref = prefabs["DropFx"].transform;
			string[] icons = { "pusher_icon", "rotator_icon", "mover_icon", "rp_icon", "switcher_icon", "spiner_icon", "swapper_icon", "pointOneIcon", "pointTwoIcon" };
			// Each icon's field name matches its prefab key.
			foreach (string i in icons) Set(drop, i, prefabs[i]);
			drop.pusher_pref = prefabs["PushPull"].transform;
			drop.rotator_pref = prefabs["Rotator"].transform;
			drop.mover_pref = prefabs["Mover"].transform;
			drop.RP_pref = prefabs["RP"].transform;
			drop.switcher_pref = prefabs["Switcher"].transform;
			drop.spiner_pref = prefabs["Spiner"].transform;
			drop.swapper_pref = prefabs["Swapper"].transform;

			// Block, for instance, fills Block_Hint from prefabs["Block_Hint"].
			foreach (string h in new[] { "Pusher", "Rotator", "Mover", "Spiner", "RP", "Switcher", "Swapper", "Generator", "Collector", "Block" })
				Set(save, h + "_Hint", prefabs[h + "_Hint"]);
			foreach (string m in new[] { "Pusher", "Rotator", "Mover", "Spiner" })
			{
				// Pusher fills PusherRed and PusherGreen with the sprites pusher_red and
				// pusher_green.
				Set(save, m + "Red", Art(m.ToLower() + "_red"));
				Set(save, m + "Green", Art(m.ToLower() + "_green"));
			}
			Obj("Moduls1", null, 40, 0).AddComponent<Moduls>();
		}

		static void Intro()
		{
			// At z -1, so once its collider is enabled a point query picks it over colliders at z
			// 0 under the same point, since the lowest z wins.
			GameObject intro = Obj("Intro", null, IntroX, ScreenY, -1);
			intro.tag = "Intro";
			Box(intro, IconLayer, 7, 13, false);
			GameObject init = Obj("Init", null, IntroX, 8);
			Look(init, "init");
			GameObject bar = Obj("initBar", init, IntroX, 7);
			Look(bar, "initBar");
			initBar ib = bar.AddComponent<initBar>();
			// When initStart becomes 1, the state runs for 1 second and then sends initBarFinish
			// with 1 to the bar's scripts.
			Anim(bar, "initStart", 1, 1f, "initBarFinish", 1);
			GameObject wait = Obj("Wait", null, IntroX, 6);
			Text(wait, "Wait...");
			// Hidden until a script shows it.
			GameObject error = Off(Obj("InitError", null, IntroX, 10));
			Look(error, "initError");
			GameObject writer = Obj("IntroText", intro, IntroX, ScreenY);
			Text(writer);
			TextWriter tw = writer.AddComponent<TextWriter>();
			tw.Wait = wait.transform;
			tw.Init = init.transform;
			tw.InitError = error.transform;
			tw.Intro = intro.transform;
			ib.TextWriter = writer.transform;
			// A rotator turning a cell away, as the intro opens.
			GameObject rotator = Obj("IntroRotator", intro, IntroX, 3);
			Look(rotator, "rotator_red");
			GameObject cell = Obj("IntroCell", rotator, IntroX, 4);
			Look(cell, "unit_w");
			rotator.AddComponent<Rotate>().target = cell.transform;
			Obj("buttons", null, 0, -20).AddComponent<buttons>();
		}

		// The map's nodes: level, SubCounter (levels done before it), position.
		static readonly (int level, int sub, float x, float y)[] Nodes =
		{
			(1, 0, -10, 3), (2, 1, -8, 4), (3, 2, -6, 5), (4, 3, -8, 6.5f), (5, 4, -10, 8), (32, 5, -8, 9.5f),
		};

		static void Map()
		{
			// Every node gets the same set of children; Node49 is built separately below with only
			// a Red child.
			foreach (var n in Nodes)
			{
				GameObject node = Obj("Node" + n.level, null, n.x, n.y);
				node.tag = "Node";
				// The collider starts disabled, so taps do not reach the node until a script
				// enables it.
				Box(node, IconLayer, 1, 1, false);
				Node script = node.AddComponent<Node>();
				script.NodeCounter = n.level;
				script.SubCounter = n.sub;
				// Red, Red2, Green and ca start inactive, leaving Gray as the node's initial look.
				GameObject red = Off(Kid("Red", node));
				Look(red, "node_red");
				GameObject red2 = Off(Kid("Red2", node));
				Look(red2, "node_red2");
				Red2Anim r2 = red2.AddComponent<Red2Anim>();
				r2.Red = red.transform;
				r2.Node = node.transform;
				// Plays whenever Red2 is enabled and sends RedAnimFinish after half a second.
				Anim(red2, null, 0, 0.5f, "RedAnimFinish", 1);
				GameObject gray = Kid("Gray", node);
				Look(gray, "node_gray");
				GameObject green = Off(Kid("Green", node));
				Look(green, "node_green");
				GameObject ca = Off(Kid("ca", node));
				Look(ca, "node_open");
				NodeAnimControl nac = ca.AddComponent<NodeAnimControl>();
				nac.Red = red.transform;
				nac.Gray = gray.transform;
				nac.Green = green.transform;
				nac.Node = node.transform;
				// ca holds three half-second states: one on enable, one when NodeRedClose is set
				// to 1 and one when NodeGreenClose is set to 1, each sending its own finish event.
				Anim(ca, null, 0, 0.5f, "RedOpenFinish", 1);
				Anim(ca, "NodeRedClose", 1, 0.5f, "RedCloseFinish", 1);
				Anim(ca, "NodeGreenClose", 1, 0.5f, "GreenCloseFinish", 1);
				script.Red = red.transform;
				script.Red2 = red2.transform;
				script.Gray = gray.transform;
				script.Green = green.transform;
				script.ca = ca.transform;
			}
			GameObject n49 = Obj("Node49", null, -6, 11);
			n49.tag = "Node";
			Box(n49, IconLayer, 1, 1, false);
			Node49 node49 = n49.AddComponent<Node49>();
			node49.NodeCounter = 49;
			GameObject red49 = Off(Kid("Red", n49));
			Look(red49, "node_red");
			node49.Red = red49.transform;

			float cy = 3.5f;
			// Connectors are named by their number alone and stacked upward from y 3.5 in steps of
			// 0.7: "1" sits at 3.5, "2" at 4.2, and the thirteenth, "48", at 11.9.
			foreach (int c in new[] { 1, 2, 3, 4, 5, 13, 19, 25, 31, 32, 35, 46, 48 })
			{
				GameObject connector = Obj("" + c, null, -11.2f, cy);
				cy += 0.7f;
				connector.tag = "Connector";
				Look(connector, "connector");
			}
			GameObject wiresObj = Obj("wires", null, -4.6f, ScreenY);
			wires w = wiresObj.AddComponent<wires>();
			float wy = 2;
			// Each piece is a hidden child filling the wires field of the same name, stacked from
			// y 2 in steps of 0.8, so the twelfth, w19_2, sits at 10.8.
			foreach (string piece in new[] { "w25", "w13", "w35_1", "w35_2", "w48_1", "w48_2", "w31_1", "w31_2", "w46_1", "w46_2", "w19_1", "w19_2" })
			{
				GameObject p = Off(Obj(piece, wiresObj, -4.6f, wy));
				wy += 0.8f;
				Look(p, "wire");
				Set(w, piece, p);
			}

			GameObject menu = Obj("MainMenu", null, MapX, 12.8f);
			MainMenu mm = menu.AddComponent<MainMenu>();
			mm.nodeEditorButton = Button("nodeEditor", menu, -10, 12.8f).transform;
			mm.optionsButton = Button("optionsMenu", menu, -8, 12.8f).transform;
			mm.closeButton = Button("closeMenu", menu, -6, 12.8f).transform;
			mm.nodeEditorActive = Art("nodeEditor_active");
			mm.nodeEditorInactive = Art("nodeEditor");
			mm.optionsActive = Art("optionsMenu_active");
			mm.optionsInactive = Art("optionsMenu");
			mm.closeActive = Art("closeMenu_active");
			mm.closeInactive = Art("closeMenu");
			// The node editor button starts in its active look; the other two keep the sprites
			// Button gave them, which are the same objects as their inactive sprites.
			mm.nodeEditorButton.GetComponent<SpriteRenderer>().sprite = mm.nodeEditorActive;

			GameObject editorPanel = Obj("nodeEditorMenu", menu, MapX, 1.2f);
			GameObject net = Obj("NodeEditorText", editorPanel, MapX, 1.2f);
			Text(net);
			net.AddComponent<NodeEditorText>();
			mm.nodeEditorMenu = editorPanel.transform;

			// At z -2, so the window and its buttons, which inherit that depth, win point queries
			// over the menu's buttons at z 0.
			GameObject sound = Off(Obj("SoundMenu", menu, MapX, ScreenY, -2));
			mm.soundMenu = sound.transform;
			OptionsWindow(sound, MapX, false);
			GameObject quit = Off(Obj("closeMenuPanel", menu, MapX, ScreenY, -2));
			Look(quit, "closeMenuPanel");
			// Untagged, unlike the three menu buttons.
			Button("closeApplication", quit, MapX, ScreenY, "Untagged");
			mm.closeMenu = quit.transform;

			// The script goes on the object Alert returns, while the Options tag and the camera's
			// HintAlert field take that object's parent.
			GameObject alert = Alert("HintPointsAlert", null, MapX).AddComponent<HintPointsAlertText>().transform.parent.gameObject;
			alert.tag = "Options";
			Set(cam(), "HintAlert", alert);
		}

		/// <summary>
		/// Works only after Camera has registered Main Camera.
		/// </summary>
		static CameraController cam() { return Named("Main Camera").GetComponent<CameraController>(); }

		/// <summary>The volume window: on the map (SoundMenu) or in a level (SoundMenuGame).</summary>
		static void OptionsWindow(GameObject window, float x, bool inGame)
		{
			// The window takes the sprite named after itself, SoundMenu or SoundMenuGame.
			window.tag = "SoundMenu";
			Look(window, window.name);
			Volume v = window.AddComponent<Volume>();
			// The two volume readouts sit at y 9 and 8, with down and up buttons on either side:
			// for the map at x -8, down is at -10.5, the text at -9 and up at -7.5.
			GameObject s = Obj("soundVolume", window, x - 1, 9);
			Text(s);
			GameObject m = Obj("musicVolume", window, x - 1, 8);
			Text(m);
			v.SoundVolume = s.transform;
			v.MusicVolume = m.transform;
			Button("s_volume_down", window, x - 2.5f, 9, "Untagged");
			Button("s_volume_up", window, x + 0.5f, 9, "Untagged");
			Button("m_volume_down", window, x - 2.5f, 8, "Untagged");
			Button("m_volume_up", window, x + 0.5f, 8, "Untagged");
			// In a level, the three lower buttons exit, reset modules or close; on the map they
			// are more games, rate and close, and the two close buttons keep the Options tag.
			if (inGame)
			{
				Button("exitToMainMenu", window, x, 6.5f, "Untagged");
				Button("resetModules", window, x, 5.5f);
				Button("closeInGame", window, x, 4.5f);
			}
			else
			{
				Button("moreGames", window, x, 6.5f, "Untagged");
				Button("rateGame", window, x, 5.5f, "Untagged");
				Button("close", window, x, 4.5f);
			}
			Audio audio = Named("Audio").GetComponent<Audio>();
			Music music = Named("Music").GetComponent<Music>();
			// Audio and Music each have separate fields for the map window and the level window,
			// so both windows can be wired to them.
			Set(audio, inGame ? "SoundMenuGame" : "SoundMenu", window);
			Set(music, inGame ? "SoundMenuGame" : "SoundMenu", window);
		}
	}
}
