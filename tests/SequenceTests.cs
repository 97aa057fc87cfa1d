// Sequence mode on the random level 49 of BuildTests (generator (2,3), blocks (1,5) (1,6)).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Runs modules in sequence mode on BuildTests.RandomLevel. Place turns a palette slot, a cell
	/// and menu taps into typed commands. Board types any number of such lists, then taps Simulate,
	/// so each run begins in sequence mode with nothing playing. Results are read cell by cell: Obj
	/// gives the name of what stands on a cell. The static Var flags (simulate, speed, orderError,
	/// collision, moduleError) give the run's state, and p.Lines shows the sounds played. Timings
	/// are in game seconds between Play and the checks, so changing module speed changes the waits
	/// these tests need.
	/// </summary>
	public class SequenceTests
	{
		// The module menu's buttons, opened by a tap on the module and closed by done.
		const string Left = "click 4 1.6", Colour = "click 6 1.6", Standby = "click 7 1.6", OrderDown = "click 1 1.6", CountUp = "click 6 0.8";
		/// <summary>
		/// Simulate is on the top bar. Play is the first speed button, and Stop lies right of the
		/// step button at 4.8.
		/// </summary>
		const string Simulate = "click 2.3 12.8", Play = "click 1.5 1.6", Stop = "click 6.3 1.6";

		/// <summary>Drops the module of palette slot icon (1 PushPull ... 7 Swapper) on the cell, then taps the menu buttons.</summary>
		static string[] Place(int icon, int x, int y, params string[] menu)
		{
			// The 0.1-second wait lets the drop finish. Only with menu taps is the module tapped,
			// its buttons pressed and the menu closed with done. A module placed without menu taps
			// keeps the state it was dropped in.
			List<string> c = new List<string> { "drag " + icon + " 1.6 " + x + " " + y, "wait 0.1" };
			if (menu.Length > 0)
			{
				c.Add("click " + x + " " + y);
				c.AddRange(menu);
				c.Add("click 7 0.8");
				// The palette's icons take taps again once it has opened.
				c.Add("wait 0.3");
			}
			return c.ToArray();
		}

		/// <summary>The random level with the modules placed, in sequence mode.</summary>
		static Player Board(params string[][] modules)
		{
			// Modules are placed in argument order, so when orders are left as dropped, the
			// earlier one gets the earlier place.
			Player p = BuildTests.RandomLevel();
			foreach (string[] m in modules) p.Type(m);
			p.Type(Simulate, "wait 0.2");
			return p;
		}

		static string Obj(int x, int y)
		{
			// Returns the name of the collider BuildTests.At finds on the cell, or null when it
			// finds none.
			Collider2D c = BuildTests.At(x, y, 9);
			return c == null ? null : c.name;
		}

		/// <summary>
		/// Rounds to whole degrees, so small float errors in eulerAngles do not fail the
		/// comparisons against 90, 180 or 270.
		/// </summary>
		static float Angle(string name) { return Mathf.Round(Player.Find(name).transform.eulerAngles.z); }

		// A red PushPull left of the generator pushes the unit right; a green one beyond pulls it on.
		static readonly string[] Pusher = Place(1, 1, 3, Left, Left, Left);
		/// <summary>
		/// Three Left taps leave the pusher saved with angle 270 and Red, as the first test
		/// asserts. The puller takes one Left and then Colour, which makes it green.
		/// </summary>
		static readonly string[] Puller = Place(1, 5, 3, Left, Colour);

		[Fact]
		public void SimulateSortsTheModulesAndPlaysAtTheChosenSpeed()
		{
			using (Player p = BuildTests.RandomLevel())
			{
				// With no module on the board, Simulate leaves sequence mode off.
				p.Type(Simulate, "wait 0.2");
				Assert.False(Var.simulate);
				p.Type(Puller);
				p.Type(Pusher);
				// Lowers the pusher's order and taps the button at 3 on the puller's menu. After
				// Simulate, currentArray must hold the pusher at (1, 3) before the puller at (5,
				// 3).
				p.Type("click 1 3", OrderDown, "click 7 0.8", "click 5 3", "click 3 1.6", "click 7 0.8", Simulate, "wait 0.2");
				Logic logic = Player.Find("Main Camera").GetComponent<Logic>();
				Assert.Equal(new[] { new Vector3(1, 3, 0), new Vector3(5, 3, 0) }, Enumerable.Range(0, logic.currentArray.length).Select(i => ((Transform)logic.currentArray[i]).position));
				Assert.Equal("Unit_W", Obj(2, 3));
				// Entering simulate saves each cell under "49 XxY". The generator's cell is Empty,
				// and the pusher's entry reads kind, angle, colour, order and standby.
				Assert.Equal("Empty", PlayerPrefs.GetString("49 2x3"));
				Assert.Equal("PushPull 270 Red 1 false", PlayerPrefs.GetString("49 1x3"));
				// The second and third speed buttons set speed 6 and 10, and Play sets 3.
				foreach (var speed in new[] { ("click 2.6 1.6", 6), ("click 3.7 1.6", 10), (Play, 3) })
				{
					p.Type(speed.Item1);
					Assert.Equal(speed.Item2, Var.speed);
				}
				// The step button runs a single move: the speed returns to 0 with the unit one
				// cell on, at (3, 3). Play then takes it to (4, 3) while a second Unit_W comes
				// out, yet NodeGenerate is logged only once.
				p.Type("wait 0.6", "click 4.8 1.6", "wait 3");
				Assert.Equal(0, Var.speed);
				Assert.Equal("Unit_W", Obj(3, 3));
				Assert.Null(Obj(2, 3));
				p.Type(Play, "wait 2");
				Assert.Equal("Unit_W", Obj(4, 3));
				Assert.Equal(2, GameObject.FindGameObjectsWithTag("Unit").Count(u => u.name == "Unit_W"));
				Assert.Equal(1, p.Lines.Count(l => l == "sound NodeGenerate"));
			}
		}

		[Theory]
		[InlineData(4, "false true true")]
		[InlineData(2, "true true false")]
		public void ModulesSharingAnOrderAreMarkedAndNothingRuns(int lowered, string marked)
		{
			using (Player p = BuildTests.RandomLevel())
			{
				p.Type(Place(1, 1, 10));
				p.Type(Place(2, 2, 10));
				p.Type(Place(3, 4, 10));
				// Three modules keep their dropped orders. Lowering the one at x 4 gives it the
				// order of the one at x 2, so those two are marked. Lowering the one at x 2 pairs
				// it with x 1.
				p.Type("click " + lowered + " 10", OrderDown, "click 7 0.8", Simulate, "wait 0.2", Play, "wait 1");
				List<string> shown = p.Show();
				Assert.Equal(marked, string.Join(" ", new[] { 1, 2, 4 }.Select(x => shown.Contains("  Error (" + x + ", 10) sprite=error").ToString().ToLower())));
				Assert.True(Var.orderError);
				Assert.Equal(0, Var.speed);
				Assert.Contains("sound AlerSound", p.Lines);
				Assert.NotNull(p.Seen("OrderAlert"));
				// Tapping the alert at (4, 7) hides it and drops back to build mode.
				p.Type("click 4 7", "wait 0.1");
				Assert.Null(p.Seen("OrderAlert"));
				Assert.False(Var.simulate);
				Assert.Contains("sprite=build_active", p.Seen("build"));
			}
		}

		[Fact]
		public void APushPullPushesRedAndPullsGreen()
		{
			using (Player p = Board(Pusher, Puller))
			{
				// The red pusher moves the unit from (2, 3) to (3, 3) within a second. By 0.9
				// seconds later the green puller has drawn it to (4, 3).
				p.Type(Play, "wait 1");
				Assert.Equal("Unit_W", Obj(3, 3));
				Assert.Null(Obj(2, 3));
				p.Type("wait 0.9");
				Assert.Equal("Unit_W", Obj(4, 3));
			}
		}

		// A Rotator or Mover below the generator, facing down at its unit.
		[Theory]
		[InlineData(false, 1, 90)]
		[InlineData(true, 3, 270)]
		public void ARotatorCarriesTheUnitToItsSideClockwiseWhenRed(bool green, int x, int angle)
		{
			// A red Rotator swings the unit to (1, 4) and ends at 90 degrees. A green one swings
			// it to (3, 4) and ends at 270.
			using (Player p = Board(Place(2, 2, 4, Left, Left, green ? Colour : "wait 0")))
			{
				p.Type(Play, "wait 1");
				Assert.Equal("Unit_W", Obj(x, 4));
				Assert.Equal(angle, Angle("Rotator"));
			}
		}

		[Theory]
		[InlineData(false, 1)]
		[InlineData(true, 3)]
		public void AMoverSlidesRightWhenRedWithTheUnitInFront(bool green, int x)
		{
			// The Mover slides to x 1 when red and x 3 when green, and the unit in front moves
			// along with it to (x, 3).
			using (Player p = Board(Place(3, 2, 4, Left, Left, green ? Colour : "wait 0")))
			{
				p.Type(Play, "wait 1.1");
				Assert.Equal("Mover", Obj(x, 4));
				Assert.Equal("Unit_W", Obj(x, 3));
			}
		}

		[Fact]
		public void ASpinerTurnsTheModuleInFrontInPlace()
		{
			// The Spiner at (3, 4), turned once, faces the PushPull at (2, 4). The PushPull stays
			// on its cell and ends at 270 degrees.
			using (Player p = Board(Place(1, 2, 4), Place(4, 3, 4, Left)))
			{
				p.Type(Play, "wait 1");
				Assert.Equal("PushPull", Obj(2, 4));
				Assert.Equal(270, Angle("PushPull"));
			}
		}

		[Fact]
		public void AnRPModuleTogglesThePolarityInFront()
		{
			using (Player p = Board(Place(1, 2, 4), Place(5, 3, 4, Left)))
			{
				// After 0.4 seconds the RP module's Pointer is between x 2.1 and 2.9, on its way
				// to the PushPull at (2, 4). By 2.5 seconds the PushPull is green.
				p.Type(Play, "wait 0.4");
				Assert.NotNull(p.Seen("Pointer"));
				Assert.InRange(Player.Find("Pointer").transform.position.x, 2.1f, 2.9f);
				p.Type("wait 2.1");
				Assert.True(Player.Find("PushPull").GetComponent<PushPull>().green);
				Assert.Contains("sound ModSound6", p.Lines);
			}
		}

		// A Switcher above the pusher, facing down at it.
		static readonly string[] Switcher = Place(6, 1, 4, Left, Left);

		[Fact]
		public void ASwitcherAtCountZeroPutsTheModuleInFrontOnStandby()
		{
			using (Player p = Board(Switcher, Pusher))
			{
				// With a count of zero, the Switcher sets switchOff on the pusher below it, so the
				// unit stays at (2, 3). The Pointer is shown on row 3.
				p.Type(Play, "wait 1.5");
				Assert.True(Player.Find("PushPull").GetComponent<PushPull>().switchOff);
				Assert.Equal("Unit_W", Obj(2, 3));
				Assert.NotNull(p.Seen("Standby"));
				Assert.StartsWith("  Pointer (1, 3.", p.Seen("Pointer"));
			}
		}

		[Fact]
		public void ASwitcherWithUsesLeftSpendsOneThenSwitches()
		{
			// One CountUp tap gives one use. The pusher still runs once and the counter shows 0;
			// in the next turn the Switcher puts the pusher on standby.
			using (Player p = Board(Place(6, 1, 4, Left, Left, CountUp), Pusher))
			{
				p.Type(Play, "wait 1.5");
				Assert.False(Player.Find("PushPull").GetComponent<PushPull>().switchOff);
				Assert.Equal("Unit_W", Obj(3, 3));
				Assert.Contains("text=\"0\"", p.Seen("switchCounter"));
				p.Type("wait 2");
				Assert.True(Player.Find("PushPull").GetComponent<PushPull>().switchOff);
			}
		}

		[Fact]
		public void ASwapperExchangesWhatStandsUnderItsMarkers()
		{
			// Marker one on the pusher, marker two an arrow turned to 270 left of the generator.
			string[] markers = { "click 5 5", "drag 4 1.6 4 4", "wait 0.1", "click 5.5 1.6", "click 5.5 1.6", "drag 5.5 1.6 1 3", "wait 0.1", "click 7 0.8" };
			// Marker one lies on the PushPull at (4, 4), and marker two on (1, 3), turned by two
			// taps. The swap moves the PushPull to (1, 3) with marker two's 270 degrees. In its
			// turn the PushPull pushes the unit to (3, 3).
			using (Player p = Board(Place(7, 5, 5), Place(1, 4, 4), markers))
			{
				p.Type(Play, "wait 0.3");
				Assert.Equal("PushPull", Obj(1, 3));
				Assert.Null(Obj(4, 4));
				Assert.Equal(270, Angle("PushPull"));
				Assert.Contains("sound ModSound5", p.Lines);
				p.Type("wait 0.5");
				Assert.Equal("Unit_W", Obj(3, 3));
			}
		}

		[Fact]
		public void AModuleOnStandbyPassesItsTurnOn()
		{
			// The red pusher at (1, 3) is set on standby, so it does not act. Only one ModSound2
			// is logged, and the green module at (4, 3) alone draws the unit to (3, 3).
			using (Player p = Board(Place(1, 1, 3, Left, Left, Left, Standby), Place(1, 4, 3, Left, Colour)))
			{
				p.Type(Play, "wait 1.2");
				Assert.Equal("Unit_W", Obj(3, 3));
				Assert.Single(p.Lines, l => l == "sound ModSound2");
				Assert.NotNull(p.Seen("Standby"));
			}
		}

		[Fact]
		public void FourUnitsDeliveredOntoTheCollectorCompleteTheLevel()
		{
			using (Player p = new Player("int Intro 1", "int LevelCounter 3"))
			{
				// Uses the real level at map node (-8, 6.5), with one green PushPull at (4, 8) and
				// the third speed.
				p.Type("wait 1", "click -8 6.5", "wait 2.5");
				p.Type(Place(1, 4, 8, Left, Left, Colour));
				p.Type(Simulate, "wait 0.2", "click 3.7 1.6");
				List<string> steps = new List<string> { "indicator_0" };
				// Polls every 0.1 seconds, for at most 100 steps, and records each new Indicator
				// sprite. Four collected units move the indicator through 0, 2, 4, 6 and 8.
				for (int i = 0; i < 100 && p.Seen("CompleteAlert") == null; i++)
				{
					p.Type("wait 0.1");
					string step = Player.Find("Indicator").GetComponent<SpriteRenderer>().sprite.name;
					if (step != steps.Last()) steps.Add(step);
				}
				Assert.Equal(new[] { "indicator_0", "indicator_2", "indicator_4", "indicator_6", "indicator_8" }, steps);
				Assert.Equal(4, p.Lines.Count(l => l == "sound NodeCollect"));
				Assert.Single(p.Lines, l => l == "sound LevelComplete");
				Assert.NotNull(p.Seen("CollectFx(Clone)"));
				Assert.Null(Obj(4, 7));
			}
		}

		// Two pushers run into each other, or a red Mover slides off the grid into its border.
		[Theory]
		[InlineData(false, 4)]
		[InlineData(true, 2)]
		public void ACollisionFreezesTheRunUntilTheAlertIsReleased(bool offGrid, int marks)
		{
			// The Mover at (7, 10) slides off the grid, or the pusher and puller run into each
			// other. The count of lines showing a unit or an Error mark must be 2 or 4.
			using (Player p = offGrid ? Board(Place(3, 7, 10)) : Board(Pusher, Puller))
			{
				p.Type("click 3.7 1.6", "wait 2");
				Assert.DoesNotContain(p.Lines, l => l.StartsWith("Exception"));
				Assert.True(Var.collision);
				Assert.Contains("sound AlerSound", p.Lines);
				Assert.NotNull(p.Seen("CollisionAlert"));
				// These lines are recorded after the collision and must read the same a second
				// later, so nothing moves while the alert is up.
				List<string> frozen = p.Show().Where(l => l.Contains("Unit_W") || l.Contains("Error")).ToList();
				Assert.Equal(marks, frozen.Count);
				p.Type("wait 1");
				Assert.Equal(frozen, p.Show().Where(l => l.Contains("Unit_W") || l.Contains("Error")));
				p.Type("click 4 7", "wait 0.1");
				Assert.Null(p.Seen("CollisionAlert"));
				Assert.False(Var.collision || Var.simulate);
				Assert.Contains("sprite=build_active", p.Seen("build"));
			}
		}

		[Fact]
		public void AWhiteUnitUnderASwapperMarkerIsAModuleErrorUntilStop()
		{
			// Marker one goes on (3, 3) and marker two on (3, 4). The pusher brings the unit onto
			// marker one, which raises the module error. Stop clears the error and its alert.
			string[] markers = { "click 5 5", "drag 4 1.6 3 3", "wait 0.1", "drag 5.5 1.6 3 4", "wait 0.1", "click 7 0.8" };
			using (Player p = Board(Pusher, Place(7, 5, 5), markers))
			{
				p.Type(Play, "wait 1.5");
				Assert.True(Var.moduleError);
				Assert.NotNull(p.Seen("ModuleAlert"));
				Assert.Equal("Unit_W", Obj(3, 3));
				p.Type(Stop, "wait 0.1");
				Assert.False(Var.moduleError);
				Assert.Null(p.Seen("ModuleAlert"));
			}
		}

		[Fact]
		public void StopRebuildsTheBoardAndBuildOrATapOnAModuleEndsTheRun()
		{
			using (Player p = Board(Place(3, 2, 4, Left, Left), Place(1, 5, 3)))
			{
				// The Mover, turned to 180 degrees, has carried itself to (1, 4). Stop must put
				// back every piece, the indicator and the order list, and reset the speed to 0
				// while keeping sequence mode.
				p.Type(Play, "wait 1.1");
				Assert.Equal("Mover", Obj(1, 4));
				p.Type(Stop, "wait 0.1");
				Assert.Equal("Mover", Obj(2, 4));
				Assert.Equal(180, Angle("Mover"));
				Assert.Equal("Unit_W", Obj(2, 3));
				Assert.Single(GameObject.FindGameObjectsWithTag("Unit"), u => u.name == "Unit_W");
				Assert.Equal("indicator_0", Player.Find("Indicator").GetComponent<SpriteRenderer>().sprite.name);
				Assert.Equal(2, Player.Find("Main Camera").GetComponent<Logic>().currentArray.length);
				Assert.Equal(0, Var.speed);
				Assert.True(Var.simulate);
				// The build button at (1, 12.8) leaves sequence mode.
				p.Type("click 1 12.8", "wait 0.1");
				Assert.False(Var.simulate);
				Assert.Contains("sprite=build_active", p.Seen("build"));
				// During a run, a tap on the PushPull at (5, 3) ends sequence mode and hides the
				// speed buttons.
				p.Type(Simulate, "wait 0.2", Play, "wait 0.3", "click 5 3", "wait 0.1");
				Assert.False(Var.simulate);
				Assert.Null(p.Seen("play"));
			}
		}
	}
}
