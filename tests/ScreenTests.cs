// Typed texts, menus' sprites, visibility, followers and lines, effects and the palette, keys and gizmos.
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Checks what the player sees rather than what the modules do: typed texts, menu sprites,
	/// panels and alerts reacting to the camera, objects that follow or join points, short-lived
	/// effects, the palette's tap state, number keys and gizmo icons. Each test gets a Player from
	/// At, which sets the intro as seen and a LevelCounter and can enter a level node, or from
	/// BuildTests.RandomLevel. It then types commands and reads scene objects directly. Under
	/// searches a subtree whether its objects are active or not, and Scene.Named reaches roots that
	/// Player.Find does not return. Every Player is disposed at the end of its using block, so its
	/// PlayerPrefs file is deleted.
	/// </summary>
	public class ScreenTests
	{
		/// <summary>A player on the map, or in the level of that node.</summary>
		static Player At(string node, int counter)
		{
			// The saved entries skip the intro and open the map. The 2.5-second wait after the
			// node tap comes before any step inside the level.
			Player p = new Player("int Intro 1", "int LevelCounter " + counter);
			p.Type("wait 1");
			if (node != null) p.Type("click " + node, "wait 2.5");
			return p;
		}

		/// <summary>The object of that name under root, active or not.</summary>
		static GameObject Under(Transform root, string name)
		{
			// The search is depth-first. It checks root itself first, then each child in order,
			// and returns the first match. It walks transforms, so inactive children are searched
			// too. It returns null only when no object in the subtree has the name.
			if (root.name == name) return root.gameObject;
			for (int i = 0; i < root.childCount; i++)
			{
				GameObject found = Under(root.GetChild(i), name);
				if (found != null) return found;
			}
			return null;
		}

		static string Text(GameObject go) { return go.GetComponent<TextMesh>().text; }

		// Where each typed text is shown: a node (null: the map), the root it lies under, the object
		// shown and hidden, the text object, frames a letter, whether it turns on its tap when done,
		// whether it starts again after being hidden.
		[Theory]
		[InlineData("-8 6.5", "AllTutorials", "OrderAlert", "OrderAlertText", 1, false, true)]
		[InlineData("-8 6.5", "AllTutorials", "CollisionAlert", "CollisionAlertText", 1, false, true)]
		[InlineData("-8 6.5", "AllTutorials", "ModuleAlert", "ModuleAlertText", 1, false, true)]
		[InlineData("-8 6.5", "CompleteAlert", "CompleteAlert", "CompleteAlertText", 1, false, true)]
		[InlineData("-8 6.5", "AllTutorials", "tutorSwitcher", "Text", 1, false, true)]
		[InlineData(null, "HintPointsAlert", "HintPointsAlert", "HintPointsAlertText", 1, false, true)]
		[InlineData("-10 3", "AllTutorials", "MainObjective", "ObjectiveText", 1, true, true)]
		[InlineData("-8 4", "Level2", "SeqText", "SeqText", 1, true, false)]
		[InlineData("-6 5", "Level3", "HintText", "HintText", 1, true, false)]
		[InlineData("-10 8", "Level5", "handTapRotator", "InfoText", 1, false, true)]
		public void EachTypedTextTypesAtItsPaceAndAgainAfterBeingHidden(string node, string root, string shown, string text, int framesPerLetter, bool tap, bool again)
		{
			using (Player p = At(node, 5))
			{
				// The root is looked up with Player.Find first. Scene.Named is used when Find
				// returns null, as it can for a root that is not active.
				GameObject panel = Under(Player.Find(root) != null ? Player.Find(root).transform : Scene.Named(root).transform, shown);
				GameObject textObj = Under(panel.transform, text);
				// Single() also asserts that the text object carries exactly one MonoBehaviour,
				// the typing script. Its public field text is read by reflection below as the full
				// text to be typed.
				MonoBehaviour typing = textObj.GetComponents<MonoBehaviour>().Single();
				// Hiding and showing the panel restarts the typing, so the test starts from a
				// known point. After 0.1 seconds, between 1 and 6 letters are expected.
				panel.SetActive(false);
				p.Type("wait 0.1");
				panel.SetActive(true);
				p.Type("wait 0.1");
				int typed = Text(textObj).Length;
				Assert.InRange(typed, 1, 6);
				p.Type("wait 0.2");
				// The 0.2-second wait must add 12 / framesPerLetter letters. Every row uses one
				// frame a letter, so that is 12.
				Assert.Equal(12 / framesPerLetter, Text(textObj).Length - typed);
				// A panel that turns on its tap keeps its Collider2D disabled while typing and
				// enables it only once the whole text is shown.
				if (tap) Assert.False(panel.GetComponent<Collider2D>().enabled);
				p.Type("wait 12");
				Assert.Equal((string)typing.GetType().GetField("text").GetValue(typing), Text(textObj));
				if (tap) Assert.True(panel.GetComponent<Collider2D>().enabled);
				panel.SetActive(false);
				panel.SetActive(true);
				p.Type("wait 0.05");
				// Rows with again set must be back under 6 letters 0.05 seconds after being shown
				// again. Rows without it keep their finished text.
				Assert.Equal(again, Text(textObj).Length < 6);
			}
		}

		[Fact]
		public void MenusShowTheActiveModeAndSpeed()
		{
			using (Player p = At("-8 6.5", 3))
			{
				string[] bot = { "build", "simulate", "options" }, sim = { "play", "play2", "play3", "step" };
				// Joins, in the given order, the buttons whose show line carries an "_active"
				// sprite. Exactly one active button gives just its name, and none gives "".
				string Active(string[] buttons) => string.Join(" ", buttons.Where(b => p.Seen(b) != null && p.Seen(b).Contains("_active")));
				Assert.Equal("build", Active(bot));
				// A module is dropped on the board before Simulate is tapped. In sequence mode no
				// speed button is active until one is tapped.
				p.Type("drag 1 1.6 4 8", "wait 0.1", "click 2.3 12.8", "wait 0.1");
				Assert.Equal("simulate", Active(bot));
				Assert.Equal("", Active(sim));
				// Each speed button along y 1.6 becomes the only active one when tapped, replacing
				// the one before.
				foreach (var (x, button) in new[] { (1.5f, "play"), (2.6f, "play2"), (3.7f, "play3"), (4.8f, "step") })
				{
					p.Type("click " + x + " 1.6");
					Assert.Equal(button, Active(sim));
				}
				// Tapping the second speed again, then the button at 6.3, leaves no speed button
				// active.
				p.Type("click 2.6 1.6", "click 6.3 1.6", "wait 0.1");
				Assert.Equal("", Active(sim));
				p.Type("click 3.6 12.8", "wait 0.1");
				Assert.Equal("options", Active(bot));
			}
		}

		[Fact]
		public void PanelsLeftBehindByTheCameraHideThemselves()
		{
			using (Player p = At("-8 6.5", 3))
			{
				Behaviour drop = Player.Find("Main Camera").GetComponent<Drop>();
				// Tapping the first palette icon opens tutorPushPull and disables the camera's
				// Drop. Leaving the level with Escape hides the panel and enables Drop again.
				p.Type("click 1 1.6", "wait 0.5");
				Assert.False(drop.enabled);
				p.Type("key Escape", "wait 2");
				Assert.False(Scene.Named("tutorPushPull").activeSelf);
				Assert.True(drop.enabled);
				// Re-enters the level, opens the hint panel and asks for a hint. The reply must
				// contain "No hint".
				p.Type("click -8 6.5", "wait 2.5", "click 4.9 12.8", "wait 2", "click 20 1.5", "wait 1");
				Assert.Contains("No hint", Text(Player.Find("HintText")));
				p.Type("click 16 1.5", "wait 2");
				// Leaving the hint panel clears HintText. Reopening it starts the reply typing
				// again from its first letters.
				Assert.Equal("", Text(Scene.Named("HintText")));
				p.Type("click 4.9 12.8", "wait 2", "click 20 1.5", "wait 0.1");
				Assert.InRange(Text(Player.Find("HintText")).Length, 1, 4);
			}
		}

		[Fact]
		public void TheMapTextAndTheAlertsReactToComingIntoView()
		{
			using (Player p = At(null, 3))
			{
				p.Type("wait 1");
				Assert.Contains("text=\"Select Node\"", p.Seen("NodeEditorText"));
				p.Type("click -8 6.5", "wait 2.5");
				Assert.Equal("", Text(Scene.Named("NodeEditorText")));
				p.Type("key Escape");
				while (p.Camera.x != -8) p.Type("wait 0.02");
				p.Type("wait 0.1");
				Assert.InRange(Text(Scene.Named("NodeEditorText")).Length, 1, 3);
				p.Type("wait 2", "click -8 6.5", "wait 2.5");
				// No "Anim" line is logged before a collision. The run below, with one module
				// placed and the third speed tapped, ends with CollisionAlert shown and exactly
				// one "Anim" line.
				Assert.DoesNotContain("Anim", p.Lines);
				p.Type("drag 1 1.6 3 6", "wait 0.1", "click 3 6", "click 5 1.6", "click 7 0.8", "click 2.3 12.8", "wait 0.2", "click 3.7 1.6", "wait 3");
				Assert.NotNull(p.Seen("CollisionAlert"));
				Assert.Single(p.Lines, l => l == "Anim");
			}
		}

		[Fact]
		public void FollowersKeepTheirPlaceAndLinesJoinTheirPoints()
		{
			using (Player p = new Player())
			{
				Transform rotator = Player.Find("IntroRotator").transform, cell = Player.Find("IntroCell").transform;
				p.Type("wait 1.1");
				// After 1.1 seconds the intro's rotator stands at 270 degrees, and IntroCell has
				// been detached from any parent at (-21, 3).
				Assert.Equal(270, rotator.eulerAngles.z, 3);
				Assert.Null(cell.parent);
				Assert.Equal(new Vector2(-21, 3), (Vector2)cell.position);
			}
			using (Player p = BuildTests.RandomLevel())
			{
				Transform inside = Under(Player.Find("Generator").transform, "inside").transform;
				float angle = inside.eulerAngles.z;
				p.Type("wait 1");
				// The generator's inside object must turn one degree less over the one-second
				// wait.
				Assert.Equal(angle - 1, inside.eulerAngles.z, 2);
				// Puts a PushPull (slot 1) at (4, 10) and a Switcher (slot 6) at (6, 10), each
				// closed with the menu's done tap. The PushPull's Order follower sits at (4.3,
				// 9.7) unrotated, and the Switcher's counter at (5.74, 9.66).
				p.Type("drag 1 1.6 4 10", "wait 0.1", "click 4 10", "click 4 1.6", "click 7 0.8", "wait 0.3", "drag 6 1.6 6 10", "wait 0.1", "click 6 10", "click 4 1.6", "click 7 0.8");
				Transform order = Under(Player.Find("PushPull").transform, "Order").transform;
				Assert.Equal(new Vector3(4.3f, 9.7f, 0), order.position);
				Assert.Equal(0, order.eulerAngles.z, 3);
				Assert.Equal(new Vector3(5.74f, 9.66f, 0), Under(Player.Find("Switcher").transform, "switchCounter").transform.position);
				// Drops a Swapper (slot 7) at (2, 10), taps it, and drags marker one to (2, 8).
				// point_one's line must then run from the Swapper to the marker.
				p.Type("wait 0.3", "drag 7 1.6 2 10", "wait 0.1", "click 2 10", "drag 4 1.6 2 8", "wait 0.1");
				Assert.Equal(new[] { new Vector3(2, 10, 0), new Vector3(2, 8, 0) }, Player.Find("point_one").GetComponent<LineRenderer>().positions);
				p.Type("click 7 0.8", "wait 0.1");
				foreach (string help in new[] { "tutorRP", "tutorSwapper" })
				{
					// Each help panel, once shown, draws its single line from (4, 7, -4) to the
					// line object's own position. The tap at (4, 7) closes it before the next
					// panel.
					Scene.Named(help).SetActive(true);
					p.Type("wait 0.1");
					LineRenderer line = Scene.Named(help).GetComponentsInChildren<LineRenderer>().Single();
					Assert.Equal(new[] { new Vector3(4, 7, -4), line.transform.position }, line.positions);
					p.Type("click 4 7");
				}
			}
			using (Player p = At("-8 9.5", 5))
			{
				SwapperHint hint = Player.Find("Hint2").GetComponent<SwapperHint>();
				Assert.Equal(new[] { new Vector3(16, 6, 0), new Vector3(18, 6, 0) }, hint.PointOne.GetComponent<LineRenderer>().positions);
			}
		}

		[Fact]
		public void EffectsEndThemselvesAndThePaletteTakesTapsOnceOpen()
		{
			using (Player p = BuildTests.RandomLevel())
			{
				p.Type("drag 1 1.6 4 10", "wait 0.1");
				// A drop spawns DropFx(Clone), which is gone after half a second.
				Assert.NotNull(p.Seen("DropFx(Clone)"));
				p.Type("wait 0.5");
				Assert.Null(Player.Find("DropFx(Clone)"));
				p.Type("click 4 10", "click 7 0.8");
				Assert.EndsWith(" tap-off", p.Seen("rotator_icon"));
				Drop drop = Player.Find("Main Camera").GetComponent<Drop>();
				// Sets the mouse position in screen space from the world point (3, 1.6), over the
				// palette. After 0.3 seconds the rotator icon takes taps again, and Drop holds no
				// cell.
				Input.mousePosition = UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(3, 1.6f, 0));
				p.Type("wait 0.3");
				Assert.EndsWith(" tap", p.Seen("rotator_icon"));
				Assert.Null(drop.cell);
			}
		}

		[Fact]
		public void NumberKeysAskForTheirSceneAndGizmosDrawTheirIcons()
		{
			using (Player p = BuildTests.RandomLevel())
			{
				p.Type("key Alpha3", "key Alpha0");
				// Only the key presses log "load scene" lines, in the order typed: 3 then 0.
				Assert.Equal(new[] { "load scene 3", "load scene 0" }, p.Lines.Where(l => l.StartsWith("load scene")));
				p.Type("drag 1 1.6 4 10", "wait 0.1");
				List<string> drawn = p.Game.DrawGizmos();
				// A module dropped at (4, 10) draws its point icon one cell above, at (4, 11). The
				// block at (6, 4) draws its icon and a wire sphere of radius 0.71.
				Assert.Contains("icon point.png at (4, 11, 0)", drawn);
				Assert.Contains("icon block.png at (6, 4, 0)", drawn);
				Assert.Contains("wire sphere at (6, 4, 0) radius 0.71", drawn);
				Assert.Contains(drawn, d => d.StartsWith("icon generator.png"));
				Assert.Contains(drawn, d => d.StartsWith("icon collector.png"));
			}
			using (Player p = At("-10 3", 0))
			{
				Assert.Contains("icon cell.png at (4, 4, 0)", p.Game.DrawGizmos());
			}
		}
	}
}
