// Placing, help, moving, deleting and setting up modules in build mode.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test opens a level, types screen-space commands into a Player ("drag x y x y", "click x
	/// y", "wait seconds", "key name") and checks the resulting objects, cell tags and sounds. The
	/// row at y 1.6 holds the module icons, or the buttons of the module menu when a module is
	/// selected, and the row at y 0.8 holds the menu's help, delete, count and close buttons. At
	/// queries the physics layers: layer 9 returns the placed module and layer 8 returns the grid
	/// cell, whose tag tells whether the cell is used.
	/// </summary>
	public class BuildTests
	{
		/// <summary>Random picks fixed at the lowest: level 49, layout 1, every block, the first markers, the least stock.</summary>
		internal class Lowest : System.Random
		{
			/// <summary>
			/// Returning min makes every ranged pick the first value of its range, so the level
			/// comes out the same on every run.
			/// </summary>
			public override int Next(int min, int max) { return min; }
		}

		// Layout 1 with the lowest picks: blocks at (6,4) (1,5) (1,6) (3,7) (3,8) (5,9), generator (2,3), collector (3,11).
		internal static Player RandomLevel()
		{
			// With LevelCounter 48, node 49 on the map can be reached.
			Player p = new Player("int Intro 1", "int LevelCounter 48");
			p.Type("wait 1");
			// The generator is replaced only after the first second, so only picks made from this
			// point on are fixed.
			UnityEngine.Random.generator = new Lowest();
			// (-6, 11) is node 49, and 2.5 seconds covers the fade to the level.
			p.Type("click -6 11", "wait 2.5");
			return p;
		}

		/// <summary>
		/// 1 &lt;&lt; layer turns a layer number into a one-bit mask; for example, layer 9 gives
		/// 512.
		/// </summary>
		internal static Collider2D At(int x, int y, int layer) { return Physics2D.OverlapPoint(new Vector2(x, y), 1 << layer); }

		/// <summary>
		/// Reads enabled on the camera's Drop or Drag behaviour, which the tests use to tell
		/// whether building input is on.
		/// </summary>
		static bool Enabled(string behaviour) { return ((Behaviour)Player.Find("Main Camera").GetComponent(behaviour)).enabled; }

		[Fact]
		public void EachIconDropsItsModuleOnAFreeCell()
		{
			using (Player p = RandomLevel())
			{
				// Listed in the order of the icons at x 1 to 7.
				string[] modules = { "PushPull", "Rotator", "Mover", "Spiner", "RP", "Switcher", "Swapper" };
				for (int i = 0; i < 7; i++)
				{
					// For i = 0, this drags the first icon at (1, 1.6) onto cell (1, 10).
					p.Type("drag " + (1 + i) + " 1.6 " + (1 + i) + " 10", "wait 0.1");
					Collider2D placed = At(1 + i, 10, 9);
					Assert.Equal(modules[i], placed.name);
					// Each new module gets the next order number, so the i-th placement gets i +
					// 1.
					Assert.Equal(i + 1, placed.GetComponent<OrderVar>().orderCounter);
					Assert.Equal("UsedCell", At(1 + i, 10, 8).tag);
				}
				Assert.True(Player.Find("PushPull").GetComponent<PushPull>().red);
				Assert.Equal(7, p.Lines.Count(l => l == "sound DropMod"));
				// Pusher stock starts at 2, the lowest pick, so after one placement the counter
				// shows 1.
				Assert.Contains("text=\"1\"", p.Seen("pusherCounter"));
				// Swapper stock starts at 1, so placing the only swapper hides both its icon and
				// its counter.
				Assert.Null(p.Seen("swapper_icon"));
				Assert.Null(p.Seen("swapperCounter"));
				// Dropping a module outside the grid removes it, frees its cell and returns it to
				// stock.
				p.Type("drag 7 10 9 10", "wait 0.1");
				Assert.Null(At(7, 10, 9));
				Assert.Equal("UnusedCell", At(7, 10, 8).tag);
				Assert.StartsWith("  swapper_icon (7, 1.6)", p.Seen("swapper_icon"));
				Assert.Contains("text=\"1\"", p.Seen("swapperCounter"));
			}
		}

		/// <summary>
		/// The cases are the generator cell (2, 3), the block at (6, 4) and (9, 9), which is off
		/// the grid.
		/// </summary>
		[Theory]
		[InlineData(2, 3)]
		[InlineData(6, 4)]
		[InlineData(9, 9)]
		public void NothingIsPlacedOnAUsedCellABlockOrOffTheGrid(int x, int y)
		{
			using (Player p = RandomLevel())
			{
				p.Type("drag 1 1.6 " + x + " " + y, "wait 0.1");
				Assert.Null(Player.Find("PushPull"));
				// Because the drop is refused, the stock is unchanged at 2.
				Assert.Contains("text=\"2\"", p.Seen("pusherCounter"));
				Assert.NotNull(p.Seen("pusher_icon"));
			}
		}

		[Fact]
		public void TappingAnIconOpensItsHelpUntilTapped()
		{
			using (Player p = RandomLevel())
			{
				// A tap on an icon without dragging opens that module's help instead of placing
				// it.
				p.Type("click 2 1.6", "wait 3");
				Assert.Contains("text=\"This module", p.Seen("Text"));
				Assert.NotNull(p.Seen("tutorRotator"));
				Assert.False(Enabled("Drop") || Enabled("Drag"));
				// Tapping another icon while help is open replaces the help page rather than
				// closing it.
				p.Type("click 1 1.6", "wait 0.1");
				Assert.NotNull(p.Seen("tutorPushPull"));
				Assert.Null(p.Seen("tutorRotator"));
				p.Type("click 4 7");
				Assert.Null(p.Seen("tutorPushPull"));
				Assert.True(Enabled("Drop") && Enabled("Drag"));
			}
		}

		[Fact]
		public void DraggingAModuleMovesItAndRetagsBothCells()
		{
			using (Player p = RandomLevel())
			{
				p.Type("drag 1 1.6 2 10", "wait 0.1", "drag 2 10 4 10", "wait 0.1");
				Assert.Equal("PushPull", At(4, 10, 9).name);
				Assert.Equal("UsedCell", At(4, 10, 8).tag);
				Assert.Equal("UnusedCell", At(2, 10, 8).tag);
				// Cell (3, 8) holds a block, so the drop is refused and the module stays at (4,
				// 10).
				p.Type("drag 4 10 3 8", "wait 0.1");
				Assert.Equal(new Vector3(4, 10, 0), Player.Find("PushPull").transform.position);
			}
		}

		[Fact]
		public void TheModuleMenuSetsOrderAngleColourStandbyAndDeletes()
		{
			using (Player p = RandomLevel())
			{
				// Selecting a placed module opens its menu, which replaces the icon row.
				p.Type("drag 1 1.6 1 10", "drag 2 1.6 2 10", "wait 0.1", "click 1 10");
				Assert.NotNull(p.Seen("OrderCount") ?? p.Seen("ord_arrow_up"));
				Assert.Null(p.Seen("pusher_icon"));
				// With 2 modules placed, three taps at x 3 stop at order 2, and three taps at x 1
				// stop at order 1.
				p.Type("click 3 1.6", "click 3 1.6", "click 3 1.6");
				Assert.Equal(2, Player.Find("PushPull").GetComponent<OrderVar>().orderCounter);
				p.Type("click 1 1.6", "click 1 1.6", "click 1 1.6");
				Assert.Equal(1, Player.Find("PushPull").GetComponent<OrderVar>().orderCounter);
				p.Type("click 4 1.6");
				Assert.Equal(90, Player.Find("PushPull").transform.eulerAngles.z, 3);
				// Two quarter turns at x 5 take the angle from 90 to 270.
				p.Type("click 5 1.6", "click 5 1.6");
				Assert.Equal(270, Player.Find("PushPull").transform.eulerAngles.z, 3);
				Assert.Contains("sprite=rp_red", p.Seen("RP"));
				p.Type("click 6 1.6", "wait 0.1");
				Assert.True(Player.Find("PushPull").GetComponent<PushPull>().green);
				Assert.Contains("sprite=rp_green", p.Seen("RP"));
				// x 7 in this row toggles standby; a PushPull has no Switch_icon.
				p.Type("click 7 1.6");
				Assert.True(Player.Find("PushPull").GetComponent<PushPull>().switchOff);
				Assert.Null(p.Seen("Switch_icon"));
				// In the row at y 0.8, x 1 opens help for the selected module, x 2 deletes it and
				// x 7 closes the menu.
				p.Type("click 1 0.8", "wait 0.1");
				Assert.NotNull(p.Seen("tutorPushPull"));
				p.Type("click 4 7", "click 1 10", "click 2 0.8", "wait 0.2");
				Assert.Null(Player.Find("PushPull"));
				Assert.Equal("UnusedCell", At(1, 10, 8).tag);
				Assert.NotNull(p.Seen("pusher_icon"));
				p.Type("click 2 10", "click 7 0.8");
				Assert.Null(p.Seen("ord_arrow_up"));
				Assert.NotNull(p.Seen("rotator_icon"));
			}
		}

		[Fact]
		public void ASwitchersCountStaysWithinZeroAndTwelve()
		{
			using (Player p = RandomLevel())
			{
				// A Switcher's menu shows Switch_icon in place of the colour icon RP.
				p.Type("drag 6 1.6 6 10", "wait 0.1", "click 6 10");
				Assert.Null(p.Seen("RP"));
				Assert.Contains("sprite=switch_red", p.Seen("Switch_icon"));
				p.Type("click 4 0.8");
				Assert.Equal(0, Player.Find("Switcher").GetComponent<Switcher>().switchCountMax);
				// Starting from 0, thirteen taps would give 13, but the count stops at 12.
				for (int i = 0; i < 13; i++) p.Type("click 6 0.8");
				Assert.Equal(12, Player.Find("Switcher").GetComponent<Switcher>().switchCountMax);
				Assert.Contains("text=\"12\"", p.Seen("SwitchCounter"));
				Assert.Contains("sprite=switch_green", p.Seen("Switch_icon"));
			}
		}

		[Fact]
		public void SwapperMarkersCycleAndGoOnlyWhereAllowed()
		{
			using (Player p = RandomLevel())
			{
				p.Type("drag 7 1.6 4 10", "wait 0.1", "click 4 10");
				Transform icon = Player.Find("pointOneIcon").transform;
				// The first four taps show marker sprite 31 at these angles, and the fifth changes
				// to sprite 30.
				int[] angles = { 0, 270, 180, 90 };
				foreach (int a in angles)
				{
					p.Type("click 4 1.6");
					Assert.Equal("sprites2_31", icon.GetComponent<SpriteRenderer>().sprite.name);
					Assert.Equal(a, icon.eulerAngles.z, 3);
				}
				p.Type("click 4 1.6");
				Assert.Equal("sprites2_30", icon.GetComponent<SpriteRenderer>().sprite.name);
				Swapper swapper = Player.Find("Swapper").GetComponent<Swapper>();
				// These are the block, generator and collector cells of this layout.
				foreach (string blocked in new[] { "6 4", "2 3", "3 11" })
				{
					p.Type("drag 4 1.6 " + blocked, "wait 0.1");
					Assert.False(swapper.POactive);
				}
				p.Type("drag 4 1.6 5 10", "wait 0.1");
				Assert.True(swapper.POactive);
				Assert.Equal(new Vector3(5, 10, 0), swapper.PointOne.position);
				// Marker two is refused on the cell marker one holds and accepted on the free cell
				// next to it.
				p.Type("drag 5.5 1.6 5 10", "wait 0.1");
				Assert.False(swapper.PTactive);
				p.Type("drag 5.5 1.6 6 10", "wait 0.1");
				Assert.True(swapper.PTactive);
			}
		}

		[Fact]
		public void OptionsResetAndExitButtons()
		{
			using (Player p = RandomLevel())
			{
				// The options button at (3.6, 12.8) saves the board under "level cellxrow" keys;
				// the value fields are module, angle, colour, order and standby.
				p.Type("drag 1 1.6 1 10", "drag 2 1.6 2 10", "wait 0.1", "click 3.6 12.8", "wait 0.2");
				Assert.Equal("PushPull 0 Red 1 false", PlayerPrefs.GetString("49 1x10"));
				Assert.NotNull(p.Seen("SoundMenuGame"));
				Assert.False(Enabled("Drop") || Enabled("Drag"));
				// (4, 4.5) closes the window and turns building input back on.
				p.Type("click 4 4.5", "wait 0.1");
				Assert.Null(p.Seen("SoundMenuGame"));
				Assert.True(Enabled("Drop") && Enabled("Drag"));
				Assert.NotNull(p.Seen("pusher_icon"));
				// (2.3, 12.8) enters simulation, which stays on after the window closes through
				// (4, 4.5).
				p.Type("click 2.3 12.8", "wait 0.1", "click 3.6 12.8", "wait 0.2", "click 4 4.5", "wait 0.1");
				Assert.True(Var.simulate);
				Assert.NotNull(p.Seen("play"));
				// (4, 5.5) clears the board, and (4, 6.5) goes back to the map at camera x -8.
				p.Type("click 3.6 12.8", "wait 0.2", "click 4 5.5", "wait 0.1");
				Assert.Empty(GameObject.FindGameObjectsWithTag("Obj"));
				p.Type("click 3.6 12.8", "wait 0.2", "click 4 6.5", "wait 2");
				Assert.Equal(-8, p.Camera.x);
			}
		}
	}
}
