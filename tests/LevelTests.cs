// Opening levels, the camera fades, random levels, saving and restoring the board.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test starts from a given set of saved prefs, opens a level from the map, and checks the
	/// fade, the random level build, or how the board is saved and restored. Board cells are stored
	/// as "level xxy" keys whose values list module, angle, colour, order and standby. Fixed pins
	/// every random pick, so the chosen layout and module settings can be checked exactly.
	/// </summary>
	public class LevelTests
	{
		/// <summary>
		/// Levels 1 to 3 done and counter 3, so node 4 is the next one open.
		/// </summary>
		static readonly string[] Three = { "int Intro 1", "int LevelCounter 3", "int LevelDone1 1", "int LevelDone2 1", "int LevelDone3 1" };

		static bool Input(string behaviour)
		{
			return ((Behaviour)Player.Find("Main Camera").GetComponent(behaviour)).enabled;
		}

		[Fact]
		public void TappingAnUnlockedNodeOpensItsLevelInBuildMode()
		{
			using (Player p = new Player(Three))
			{
				p.Type("wait 1", "click -8 6.5");
				Assert.NotNull(p.Seen("ca"));
				Assert.Contains("sound NodeSelect", p.Lines);
				// After 0.4 seconds the camera is still on the map; by 1.9 seconds it is on level
				// 4.
				p.Type("wait 0.4");
				Assert.Equal(-8, p.Camera.x);
				p.Type("wait 1.5");
				Assert.Equal(4, p.Camera.x);
				Assert.NotNull(Player.Find("Level4"));
				// Opening a level writes "Empty" for every free cell, for example cell 1x3 of
				// level 4.
				Assert.Equal("Empty", PlayerPrefs.GetString("4 1x3"));
				Assert.Contains("text=\"1\"", p.Seen("pusherCounter"));
				Assert.NotNull(p.Seen("pusher_icon"));
				Assert.NotNull(p.Seen("simulate"));
				Assert.True(Input("Drop") && Input("Drag") && Input("ClickOptions"));
			}
		}

		[Fact]
		public void LevelOneStartsEmptyEveryTime()
		{
			// Level 1 at (-10, 3) ignores the saved PushPull and resets its cell to Empty.
			using (Player p = new Player("int Intro 1", "string 1 3x5 PushPull 0 Red 1 false", "string 1 1x3 Empty"))
			{
				p.Type("wait 1", "click -10 3", "wait 2");
				Assert.Null(Player.Find("PushPull"));
				Assert.Equal("Empty", PlayerPrefs.GetString("1 3x5"));
			}
		}

		[Fact]
		public void NodesDoNotReactWhileAnOptionsWindowIsOpen()
		{
			using (Player p = new Player(Three))
			{
				// (-8, 12.8) opens the map options window, which blocks the tap on node 4.
				p.Type("wait 1", "click -8 12.8", "click -8 6.5", "wait 2");
				Assert.Equal(-8, p.Camera.x);
				Assert.DoesNotContain("sound NodeSelect", p.Lines);
			}
		}

		[Fact]
		public void FadeCoversTheJumpAndGoingBackTearsTheLevelDown()
		{
			using (Player p = new Player(Three))
			{
				p.Type("wait 1", "click -8 6.5", "wait 0.5");
				List<(float alpha, float x)> fade = new List<(float, float)>();
				// Each Frame call advances one frame, recording the Fon2 alpha and the camera x.
				for (int i = 0; i < 90; i++)
				{
					p.Game.Frame();
					fade.Add((Player.Find("Fon2").GetComponent<SpriteRenderer>().color.a, p.Camera.x));
				}
				// The jump is the first frame with the camera on the level; the fade must be
				// almost opaque there and clear by the end.
				int jump = fade.FindIndex(f => f.x == 4);
				Assert.True(jump > 0);
				Assert.True(fade[jump].alpha > 0.95f);
				// Zip pairs each frame before the jump with the next one, so the alpha must never
				// drop on the way up.
				Assert.True(fade.Take(jump).Zip(fade.Skip(1).Take(jump - 1), (a, b) => b.alpha >= a.alpha).All(up => up));
				Assert.Equal(0f, fade.Last().alpha);
				// (3.6, 12.8) opens options and (4, 6.5) exits to the map.
				p.Type("drag 1 1.6 3 5", "click 3.6 12.8", "click 4 6.5", "wait 2");
				Assert.Equal(-8, p.Camera.x);
				Assert.Null(Player.Find("Level4"));
				Assert.Empty(GameObject.FindGameObjectsWithTag("Obj"));
				Assert.Empty(GameObject.FindGameObjectsWithTag("Unit"));
				Assert.Null(Player.Find("DummyUnit_W"));
				Assert.NotNull(Player.Find("OUTBlock"));
				Assert.Contains("sound NodeClose", p.Lines);
				Assert.EndsWith(" tap", p.Seen("Node4"));
				Assert.NotNull(p.Seen("Red"));
			}
		}

		/// <summary>A source of random numbers that always gives the same pick.</summary>
		class Fixed : System.Random
		{
			readonly int pick;
			public Fixed(int pick) { this.pick = pick; }
			/// <summary>
			/// Gives min + pick, capped at max - 1; for example, pick 3 on the range [0, 4) gives
			/// 3, and on [1, 3) gives 2.
			/// </summary>
			public override int Next(int min, int max) { return System.Math.Min(min + pick, max - 1); }
		}

		[Fact]
		public void Node49OpensARandomLevelBuiltFromItsMarkers()
		{
			using (Player p = new Player("int Intro 1", "int LevelCounter 48"))
			{
				p.Type("wait 1", "click -6 11", "wait 2.5");
				Assert.Equal(4, p.Camera.x);
				GameObject level = GameObject.FindWithTag("Level");
				// Substring(5) skips "Level" to read the number.
				int n = int.Parse(level.name.Substring(5));
				Assert.InRange(n, 49, 53);
				Level layouts = level.GetComponent<Level>();
				// Exactly one of the four layouts is active.
				Assert.Single(new[] { layouts.LevGen1, layouts.LevGen2, layouts.LevGen3, layouts.LevGen4 }, t => t.gameObject.activeSelf);
				Assert.NotNull(Player.Find("Generator"));
				Assert.NotNull(Player.Find("Collector_W"));
				Moduls stock = Player.Find("Moduls").GetComponent<Moduls>();
				Assert.All(new[] { stock.PushPullCount, stock.RotatorCount, stock.MoverCount, stock.SpinerCount, stock.RPCount, stock.SwitcherCount }, c => Assert.InRange(c, 2, 4));
				Assert.InRange(stock.SwapperCount, 1, 2);
			}
		}

		/// <summary>
		/// Pick 0 turns on the first layout and pick 3 the fourth.
		/// </summary>
		[Theory]
		[InlineData(0)]
		[InlineData(3)]
		public void EachRandomPickTurnsOnALayoutWithAGenerator(int pick)
		{
			using (Player p = new Player("int Intro 1", "int LevelCounter 48"))
			{
				p.Type("wait 1");
				UnityEngine.Random.generator = new Fixed(pick);
				p.Type("click -6 11", "wait 2.5");
				Level level = GameObject.FindWithTag("Level").GetComponent<Level>();
				Assert.True((pick == 3 ? level.LevGen4 : level.LevGen1).gameObject.activeSelf);
				Assert.NotNull(Player.Find("Generator"));
				Assert.NotNull(Player.Find("Collector_W"));
			}
		}

		[Fact]
		public void TheBoardComesBackWithEveryModuleSetting()
		{
			using (Player p = new Player(Three))
			{
				// A PushPull at (3, 5) gets a turn (x 4), green (x 6) and standby (x 7); then the
				// player exits to the map and reopens node 4.
				p.Type("wait 1", "click -8 6.5", "wait 2", "drag 1 1.6 3 5", "wait 0.2", "click 3 5", "click 4 1.6", "click 6 1.6", "click 7 1.6", "wait 0.2");
				p.Type("click 3.6 12.8", "click 4 6.5", "wait 2", "click -8 6.5", "wait 2.5");
				Assert.Equal(4, p.Camera.x);
				Assert.Equal("PushPull 90 Green 1 true", PlayerPrefs.GetString("4 3x5"));
				PushPull pp = Player.Find("PushPull").GetComponent<PushPull>();
				Assert.Equal(new Vector3(3, 5, 0), pp.transform.position);
				Assert.Equal(90, Mathf.Round(pp.transform.eulerAngles.z));
				Assert.True(pp.green && pp.switchOff);
				// The restored module tags its cell UsedCell again.
				Assert.Equal("UsedCell", Physics2DCell(3, 5));
			}
		}

		[Fact]
		public void OptionsRebuildSwitcherCountAndSwapperMarkers()
		{
			using (Player p = new Player("int Intro 1", "int LevelCounter 48"))
			{
				p.Type("wait 1");
				UnityEngine.Random.generator = new Fixed(0);
				// With Fixed(0), the Switcher goes to (6, 8) and the Swapper to (4, 8).
				p.Type("click -6 11", "wait 2.5", "drag 6 1.6 6 8", "drag 7 1.6 4 8", "wait 0.5");
				p.Type("click 6 8", "click 6 0.8", "click 6 0.8", "click 7 0.8", "click 4 8", "drag 4 1.6 5 8");
				// Two taps on marker two's button give angle 270 and sprite 31; options followed
				// by (4, 4.5) then rebuilds both modules.
				p.Type("click 5.5 1.6", "click 5.5 1.6", "drag 5.5 1.6 2 9", "wait 0.3", "click 3.6 12.8", "wait 0.5", "click 4 4.5", "wait 0.5");
				Assert.Equal(2, Player.Find("Switcher").GetComponent<Switcher>().switchCountMax);
				Swapper swapper = Player.Find("Swapper").GetComponent<Swapper>();
				Assert.True(swapper.POactive && swapper.PTactive);
				Assert.Equal(new Vector3(5, 8, 0), swapper.PointOne.position);
				Assert.Equal(new Vector3(2, 9, 0), swapper.PointTwo.position);
				Assert.Equal(270, swapper.pointTwoRot);
				Assert.Equal("sprites2_31", swapper.pointTwoSprite);
			}
		}

		/// <summary>
		/// 1 &lt;&lt; 8 is 256, the mask for the cell layer.
		/// </summary>
		static string Physics2DCell(int x, int y) { return Physics2D.OverlapPoint(new Vector2(x, y), 1 << 8).tag; }
	}
}
