// The start's scene, level editor (camera x = 4) and hint screen (x = 18): grid, palette, menus,
// indicator, alerts, help panels, options window, sound.
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		/// <summary>
		/// Each name also names a help panel, "tutor" plus the name (for example "tutorRotator"),
		/// which is used as both its object name and its sprite.
		/// </summary>
		public static readonly string[] ModuleNames = { "PushPull", "Rotator", "Mover", "Spiner", "RP", "Switcher", "Swapper" };
		// Palette icon, counter and marker names in ModuleNames' order, with their help panel's infoCount.
		static readonly string[] IconNames = { "pusher_icon", "rotator_icon", "mover_icon", "spiner_icon", "rp_icon", "switcher_icon", "swapper_icon" };
		static readonly string[] CounterNames = { "pusherCounter", "rotatorCounter", "moverCounter", "spinerCounter", "RPCounter", "switcherCounter", "swapperCounter" };
		static readonly string[] MarkerNames = { "marker_pusher", "marker_rotator", "marker_mover", "marker_spiner", "marker_RP", "marker_switcher", "marker_swapper" };
		/// <summary>
		/// Each entry is the member name handed to Set on AllTutorials for that module's panel, so
		/// it must match a member there; index i belongs to the same module as ModuleNames[i].
		/// </summary>
		static readonly string[] TutorNames = { "PushPullTutor", "RotatorTutor", "MoverTutor", "SpinerTutor", "RPTutor", "SwitcherTutor", "SwapperTutor" };
		/// <summary>
		/// Entry i goes to the infoCount of panel i's txtPushPull text, so the Rotator panel (i =
		/// 1) gets 2 and the Swapper panel (i = 6) gets 7.
		/// </summary>
		static readonly int[] InfoCounts = { 1, 2, 3, 4, 5, 6, 7 };

		/// <summary>
		/// Builds the sound objects at (0, -20): an Audio object with four AudioSource components
		/// beside it, and a separate Music object with one source holding the "music" clip.
		/// </summary>
		static void Sound()
		{
			GameObject audioObj = Obj("Audio", null, 0, -20);
			Audio audio = audioObj.AddComponent<Audio>();
			for (int i = 0; i < 4; i++) audioObj.AddComponent<AudioSource>();
			// GetFields() returns only public instance fields, and each one of type AudioClip gets
			// a clip named after the field, so a new public clip field on Audio is filled without
			// changing this loop.
			foreach (FieldInfo f in typeof(Audio).GetFields())
				if (f.FieldType == typeof(AudioClip)) f.SetValue(audio, new AudioClip(f.Name));
			GameObject music = Obj("Music", null, 0, -20);
			music.AddComponent<Music>();
			music.AddComponent<AudioSource>().clip = new AudioClip("music");
		}

		/// <summary>
		/// Builds the editor screen: the cell grid and its border, the palette, the bottom and
		/// simulate menus, the module menu, the in-game options, the help panels and the alerts,
		/// linking each part to the fields of AllMenu, AllTutorials and their scripts.
		/// </summary>
		static void Editor()
		{
			// Cells fill x 1..7 and y 3..11, a 7 by 9 grid; each is tagged UnusedCell and has a
			// box on GridLayer.
			for (int x = 1; x < 8; x++)
				for (int y = 3; y < 12; y++)
				{
					GameObject cell = Obj("cell", null, x, y, 1);
					cell.tag = "UnusedCell";
					Look(cell, "cell");
					Box(cell, GridLayer);
				}
			// The grid's border, the blocks Clear spares: whatever is carried off the grid runs into it.
			for (int x = 0; x < 9; x++)
				for (int y = 2; y < 13; y++)
					if ((x == 0 || x == 8) != (y == 2 || y == 12))
					{
						// The XOR keeps the edge cells and drops the four corners: (0, 2) has both
						// sides true and is skipped, while (0, 5) and (4, 12) each have one side
						// true and get a block.
						GameObject outBlock = Obj("OUTBlock", null, x, y, 1);
						outBlock.tag = "Block";
						Box(outBlock, BlockLayer, 0.5f, 0.5f);
					}

			GameObject allMenuObj = Obj("AllMenu", null, EditorX, ScreenY);
			AllMenu allMenu = allMenuObj.AddComponent<AllMenu>();

			// The palette: icons, stock counters and the markers icons come back at.
			GameObject icons = Off(Obj("objectIcons", allMenuObj, EditorX, 1.2f));
			// The counters go through Off only if icons do; these are not, so they are built
			// active while the icon row starts hidden.
			GameObject counters = Obj("iconCounters", allMenuObj, EditorX, 0.8f);
			icons.AddComponent<objIconsCollider>();
			// Opening, the palette takes its icons' colliders away and gives them back when it is in place.
			icons.AddComponent<Animator>().AddState(null, 0, 0, "DeActivateColliders", 1);
			// This state sits on a second Animator component, not on the one added just above.
			icons.AddComponent<Animator>().AddState(null, 0, 0.25f, "ActivateColliders", 1);
			// Index i pairs a marker, an icon and a counter for one module; icon i stands at x = 1
			// + i, so the seven icons cover x 1..7, the grid's columns, and each marker is placed
			// on its icon's point.
			for (int i = 0; i < IconNames.Length; i++)
			{
				Obj(MarkerNames[i], icons, 1 + i, 1.6f);
				GameObject icon = Instantiate(IconNames[i], icons, 1 + i, 1.6f);
				icon.name = IconNames[i];
				// Each counter sits below its icon at y 0.8 and starts at "0".
				Text(Obj(CounterNames[i], counters, 1 + i, 0.8f), "0");
			}
			allMenu.iconPref = icons.transform;

			GameObject bot = Obj("BotMenu", allMenuObj, EditorX, 12.8f);
			botMenu bm = bot.AddComponent<botMenu>();
			// The four bottom buttons stand 1.3 apart (1, 2.3, 3.6, 4.9); the hint button is kept
			// in no field.
			bm.buildButton = Button("build", bot, 1, 12.8f).transform;
			bm.SimulateButton = Button("simulate", bot, 2.3f, 12.8f).transform;
			bm.OptionsButton = Button("options", bot, 3.6f, 12.8f).transform;
			Button("hint", bot, 4.9f, 12.8f);
			// For "Build" this sets BuildActive to the art "build_active" and BuildInactive to
			// "build"; Simulate and Options follow the same pattern.
			foreach (string b in new[] { "Build", "Simulate", "Options" })
			{
				Set(bm, b + "Active", Art(b.ToLower() + "_active"));
				Set(bm, b + "Inactive", Art(b.ToLower()));
			}
			allMenu.BotMenuPref = bot.transform;

			GameObject indicator = Obj("Indicator", bot, 6.5f, 12.8f);
			Look(indicator, "indicator_0");
			Indicator ind = indicator.AddComponent<Indicator>();
			// Nine sprites, indicator_0 to indicator_8, each go to the Indicator field of the same
			// name; the object first shows indicator_0.
			for (int i = 0; i < 9; i++) Set(ind, "indicator_" + i, Art("indicator_" + i));
			// Alert returns the text object, so the text gets CompleteAlertText1 and its parent,
			// the window, is what is kept. This window has no parent, so it sits outside
			// AllTutorials, and it is shared by the indicator and the camera.
			GameObject complete = Alert("CompleteAlert", null).AddComponent<CompleteAlertText1>().transform.parent.gameObject;
			complete.tag = "Options";
			ind.completeAlert = complete.transform;
			cam().CompleteAlert = complete.transform;
			allMenu.Indicator = indicator.transform;

			GameObject sim = Off(Obj("SimulateMenu", allMenuObj, EditorX, 1.6f));
			simulateMenu sm = sim.AddComponent<simulateMenu>();
			sm.play1 = Button("play", sim, 1.5f, 1.6f).transform;
			sm.play2 = Button("play2", sim, 2.6f, 1.6f).transform;
			sm.play3 = Button("play3", sim, 3.7f, 1.6f).transform;
			sm.step = Button("step", sim, 4.8f, 1.6f).transform;
			Button("stop", sim, 6.3f, 1.6f);
			// Field play1Active gets the art "play1_active" and play1Inactive gets "play1", and
			// likewise for play2, play3 and step; the stop button has no fields.
			foreach (string p in new[] { "play1", "play2", "play3", "step" })
			{
				Set(sm, p + "Active", Art(p + "_active"));
				Set(sm, p + "Inactive", Art(p));
			}
			allMenu.SimulateMenu = sim.transform;

			// The module menu.
			GameObject oc = Off(Obj("OrderCount", allMenuObj, EditorX, 1.2f));
			OrderCount order = oc.AddComponent<OrderCount>();
			Button("ord_arrow_down", oc, 1, 1.6f);
			GameObject orderText = Obj("OrderText", oc, 2, 1.6f);
			Text(orderText, "0");
			// The order number's text object carries GetVar and is kept as OrderCount.Order.
			orderText.AddComponent<GetVar>();
			order.Order = orderText.transform;
			Button("ord_arrow_up", oc, 3, 1.6f);
			GameObject buttons = Obj("Buttons", oc, EditorX, 1.2f);
			Button("rot_Left", buttons, 4, 1.6f);
			Button("rot_Right", buttons, 5, 1.6f);
			order.RP_icon = Button("RP", buttons, 6, 1.6f).transform;
			Button("switcher", buttons, 7, 1.6f);
			// A Switcher's count and its arrows show with its icon.
			GameObject switchIcon = Off(Obj("Switch_icon", buttons, 3, 0.8f));
			Look(switchIcon, "switch_red");
			order.Switch_icon = switchIcon.transform;
			Button("switch_arrow_down", switchIcon, 4, 0.8f);
			GameObject switchText = Obj("SwitchCounter", switchIcon, 5, 0.8f);
			Text(switchText, "0");
			order.SwitchCounter = switchText.transform;
			Button("switch_arrow_up", switchIcon, 6, 0.8f);
			order.Buttons = buttons.transform;
			// The Swapper's two marker icons, built from the pointOneIcon and pointTwoIcon
			// prefabs, stand at x 4 and 5.5 and start hidden.
			GameObject swapperButtons = Off(Obj("SwapperButtons", oc, EditorX, 1.2f));
			foreach (string p in new[] { "pointOneIcon", "pointTwoIcon" })
				Instantiate(p, swapperButtons, p == "pointOneIcon" ? 4 : 5.5f, 1.6f).name = p;
			order.SwapperButtons = swapperButtons.transform;
			// An object named "Main Camera" with a Drop component must already exist when Editor
			// runs; both of Drop's parent fields get the same SwapperButtons transform.
			Named("Main Camera").GetComponent<Drop>().parentSwapperOne = swapperButtons.transform;
			Named("Main Camera").GetComponent<Drop>().parentSwapperTwo = swapperButtons.transform;
			Button("help", oc, 1, 0.8f);
			Button("recycle", oc, 2, 0.8f);
			Button("done", oc, 7, 0.8f);
			order.RP_red = Art("rp_red");
			order.RP_green = Art("rp_green");
			order.SwitchRed = Art("switch_red");
			order.SwitchGreen = Art("switch_green");
			order.SwapperSpriteDefault = Art("sprites2_30");
			order.SwapperSpriteArrow = Art("sprites2_31");
			allMenu.OrderCountPref = oc.transform;

			// The in-game options window starts hidden at depth -2 under AllMenu and is filled by
			// OptionsWindow.
			GameObject options = Off(Obj("SoundMenuGame", allMenuObj, EditorX, ScreenY, -2));
			OptionsWindow(options, EditorX, true);
			allMenu.InGameOptions = options.transform;

			// Help panels, the level 1 objective and the alerts.
			GameObject allTutorials = Obj("AllTutorials", null, EditorX, ScreenY);
			AllTutorials at = allTutorials.AddComponent<AllTutorials>();
			for (int i = 0; i < ModuleNames.Length; i++)
			{
				// Panels sit at depth -4, in front of the alerts at -3 and the options at -2; each
				// gets the tag Tutorial, a 7 by 12 box on IconLayer, a Tutors script and a text
				// child.
				GameObject panel = Off(Obj("tutor" + ModuleNames[i], allTutorials, EditorX, ScreenY, -4));
				panel.tag = "Tutorial";
				Look(panel, "tutor" + ModuleNames[i]);
				Box(panel, IconLayer, 7, 12);
				panel.AddComponent<Tutors>();
				GameObject text = Kid("Text", panel);
				Text(text);
				text.AddComponent<txtPushPull>().infoCount = InfoCounts[i];
				Set(at, TutorNames[i], panel);
			}
			// The RP and Swapper help show a module's pointer line and a marker's line.
			foreach (var (help, name, sprite, x, line) in new[] { ("tutorRP", "pointer", "pointer", 1, typeof(LineRenderDummy)), ("tutorSwapper", "marker", "sprites2_31", 2, typeof(PointOneDummy)) })
			{
				// Named finds the panels the loop above created ("tutorRP" at x 1, "tutorSwapper"
				// at x 2), so this loop must run after it. The line script's start is the panel
				// and its finish is the new child at y 4.
				GameObject point = Kid(name, Named(help), x, 4);
				Look(point, sprite);
				point.AddComponent<LineRenderer>();
				Component script = point.AddComponent(line);
				Set(script, "PointerStart", Named(help));
				Set(script, "PointerFinish", point);
			}
			GameObject objective = Off(Obj("MainObjective", allTutorials, EditorX, ScreenY, -4));
			objective.tag = "Tutorial";
			Look(objective, "MainObjective");
			Box(objective, IconLayer, 7, 12, false);
			GameObject objectiveText = Kid("ObjectiveText", objective);
			Text(objectiveText);
			objectiveText.AddComponent<ObjectiveText>();
			at.MainObjective = objective.transform;
			at.OrderAlert = Alert("OrderAlert", allTutorials).AddComponent<OrderAlertText>().transform.parent;
			at.CollisionAlert = Alert("CollisionAlert", allTutorials).AddComponent<CollisionAlertText>().transform.parent;
			at.ModuleAlert = Alert("ModuleAlert", allTutorials).AddComponent<ModuleAlertText>().transform.parent;
			// The complete alert is included here, so all four alert windows get AlertsAnim,
			// although it was built outside AllTutorials.
			foreach (Transform alert in new[] { at.OrderAlert, at.CollisionAlert, at.ModuleAlert, complete.transform })
				alert.gameObject.AddComponent<AlertsAnim>();
		}

		/// <summary>An alert window and its text object, which gets the typing script.</summary>
		static GameObject Alert(string name, GameObject parent, float x = EditorX)
		{
			// The window starts hidden at depth -3, takes its sprite from its own name and has a 6
			// by 3 box on IconLayer. The text child is what gets returned, so callers reach the
			// window through transform.parent.
			GameObject alert = Off(Obj(name, parent, x, ScreenY, -3));
			Look(alert, name);
			Box(alert, IconLayer, 6, 3);
			GameObject text = Kid(name + "Text", alert);
			Text(text);
			return text;
		}

		/// <summary>
		/// Builds the hint screen: close and get buttons at x 16 and 20, a points counter and a
		/// hint text at HintX. The HintText script is added disabled.
		/// </summary>
		static void HintScreen()
		{
			Button("CloseHint", null, 16, 1.5f);
			Button("GetHint", null, 20, 1.5f);
			GameObject counter = Obj("HintPointsCounter", null, HintX, 12.8f);
			Text(counter);
			counter.AddComponent<HintPointsCounter>();
			GameObject text = Obj("HintText", null, HintX, 12);
			Text(text);
			Look(text, "hintText");
			text.AddComponent<HintText>().enabled = false;
		}
	}
}
