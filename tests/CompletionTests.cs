// Completing levels, hints, Escape and the level authoring tool.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Opens level 4 from the map with chosen progress, or reuses BuildTests.RandomLevel, then
	/// solves it, completes it or asks for hints. Camera x identifies the screen the player is on:
	/// -8 is the map, 4 is the level and 18 is the hint screen. Results are checked through
	/// PlayerPrefs and through SavedFile, the tab-separated file written by PlayerPrefs.Save.
	/// </summary>
	public class CompletionTests
	{
		/// <summary>
		/// Hint is pressed on the level screen; GetHint and CloseHint are pressed on the hint
		/// screen.
		/// </summary>
		const string Hint = "click 4.9 12.8", GetHint = "click 20 1.5", CloseHint = "click 16 1.5";

		/// <summary>Level 4 opened from the map with LevelCounter at counter.</summary>
		static Player LevelFour(int counter, int hintPoints = 0)
		{
			Player p = new Player("int Intro 1", "int LevelCounter " + counter, "int HintPoints " + hintPoints);
			// (-8, 6.5) is node 4; 2.5 seconds covers the fade and the camera move.
			p.Type("wait 1", "click -8 6.5", "wait 2.5");
			return p;
		}

		// Level 4's solution: a green PushPull above the collector, facing down.
		static readonly string[] Solution = { "drag 1 1.6 4 8", "wait 0.1", "click 4 8", "click 4 1.6", "click 4 1.6", "click 6 1.6", "click 7 0.8" };

		[Fact]
		public void SolvingLevelFourSavesItAndUnlocksTheNextNode()
		{
			using (Player p = LevelFour(3))
			{
				p.Type(Solution);
				// (2.3, 12.8) enters simulation and (3.7, 1.6) starts the run; 10 seconds lets the
				// units reach the collector.
				p.Type("click 2.3 12.8", "wait 0.2", "click 3.7 1.6", "wait 10");
				Assert.NotNull(p.Seen("CompleteAlert"));
				p.Type("click 4 7", "wait 3");
				Assert.Equal(-8, p.Camera.x);
				Assert.Contains("sound NodeClose", p.Lines);
				// Show lists the object tree in order, so this looks for a Green entry between the
				// Node4 and Node5 lines, meaning node 4 is marked done.
				Assert.NotNull(p.Show().SkipWhile(l => !l.StartsWith("  Node4 ")).Skip(1).TakeWhile(l => !l.StartsWith("  Node5 ")).FirstOrDefault(l => l.StartsWith("  Green ")));
				Assert.EndsWith(" tap", p.Seen("Node5"));
				Assert.NotNull(p.Seen("HintPointsAlert"));
				p.Type("click -8 7", "wait 0.1");
				Assert.Null(p.Seen("HintPointsAlert"));
				string saved = p.SavedFile();
				Assert.Contains("int\tLevelDone4\t1", saved);
				Assert.Contains("int\tLevelCounter\t4", saved);
				// Completing from counter 3 earns a point, unlike counter 4 in the theory below.
				Assert.Contains("int\tHintPoints\t1", saved);
			}
		}

		/// <summary>Four collections, as the collector reports them, then a tap on CompleteAlert.</summary>
		static void Complete(Player p)
		{
			// Sends IndicatorSet four times, the count that completes level 4 here, then taps the
			// alert to return to the map.
			for (int i = 0; i < 4; i++) Player.Find("Indicator").SendMessage("IndicatorSet");
			p.Type("click 4 7", "wait 3");
		}

		/// <summary>
		/// Counter 4 earns nothing and counter 23 earns one point; the counter rises by one either
		/// way.
		/// </summary>
		[Theory]
		[InlineData(4, 0)]
		[InlineData(23, 1)]
		public void OnlyMilestoneCountersEarnAHintPoint(int counter, int earned)
		{
			using (Player p = LevelFour(counter))
			{
				Complete(p);
				Assert.Equal(counter + 1, PlayerPrefs.GetInt("LevelCounter"));
				Assert.Equal(earned, PlayerPrefs.GetInt("HintPoints"));
				Assert.Equal(earned == 1, p.Seen("HintPointsAlert") != null);
			}
		}

		[Fact]
		public void ARandomLevelsCompletionSavesNothing()
		{
			using (Player p = BuildTests.RandomLevel())
			{
				Complete(p);
				Assert.Equal(-8, p.Camera.x);
				// A random level leaves LevelCounter at 48 and writes no LevelDone49.
				Assert.Equal(48, PlayerPrefs.GetInt("LevelCounter"));
				Assert.False(PlayerPrefs.HasKey("LevelDone49"));
			}
		}

		[Fact]
		public void AHintSpendsAPointAndStaysRevealed()
		{
			using (Player p = LevelFour(3, 1))
			{
				p.Type(Hint, "wait 2");
				Assert.Equal(18, p.Camera.x);
				Assert.Contains("text=\"Hint Points: 1\"", p.Seen("HintPointsCounter"));
				p.Type(GetHint, "wait 3");
				Assert.Contains("sound Search", p.Lines);
				Assert.Contains("sound Hint", p.Lines);
				Assert.Contains("sprite=pusher_green", p.Seen("Hint1"));
				Assert.Equal(0, PlayerPrefs.GetInt("HintPoints"));
				// HintLevel4 records Hint1 as bought, so reopening the level later shows it again
				// without spending another point.
				Assert.Equal("Hint1", PlayerPrefs.GetString("HintLevel4"));
				p.Type(CloseHint, "wait 2");
				Assert.Equal(4, p.Camera.x);
				// Escape returns to the map; the level is then reopened and the hint screen
				// checked.
				p.Type("key Escape", "wait 2", "click -8 6.5", "wait 2.5", Hint, "wait 2");
				Assert.NotNull(p.Seen("Hint1"));
			}
		}

		[Fact]
		public void GetHintWithNoPointsTypesTheNoticeAndPlaysTheErrorSound()
		{
			using (Player p = LevelFour(3))
			{
				p.Type(Hint, "wait 2", GetHint, "wait 3");
				Assert.Contains("text=\"No hint", p.Seen("HintText"));
				Assert.Contains("sound ErrorHP", p.Lines);
				Assert.Null(p.Seen("Hint1"));
				Assert.Equal(0, PlayerPrefs.GetInt("HintPoints"));
			}
		}

		[Fact]
		public void HintIsRefusedWhileAnAlertIsUpAndOnRandomLevels()
		{
			// A red PushPull left of the generator pushes each unit right, the second into the first.
			using (Player p = LevelFour(3, 1))
			{
				// The PushPull goes to (3, 6), gets one turn at x 5 and stays red; the menu is
				// closed, then the run is started.
				p.Type("drag 1 1.6 3 6", "wait 0.1", "click 3 6", "click 5 1.6", "click 7 0.8", "click 2.3 12.8", "wait 0.2", "click 3.7 1.6", "wait 3");
				Assert.NotNull(p.Seen("CollisionAlert"));
				p.Type(Hint, "wait 2");
				// The camera stays on the level, so the hint screen did not open.
				Assert.Equal(4, p.Camera.x);
			}
			using (Player p = BuildTests.RandomLevel())
			{
				p.Type(Hint, "wait 2");
				Assert.Equal(4, p.Camera.x);
			}
		}

		[Fact]
		public void EscapeLeavesTheHintScreenForTheEditorAndTheLevelForTheMap()
		{
			using (Player p = LevelFour(3))
			{
				// The first Escape goes from the hint screen (18) to the level (4), and the second
				// goes to the map (-8).
				p.Type(Hint, "wait 2", "key Escape", "wait 2");
				Assert.Equal(4, p.Camera.x);
				p.Type("key Escape", "wait 2");
				Assert.Equal(-8, p.Camera.x);
				Assert.Null(Player.Find("Level4"));
			}
		}

		static Transform Kid(Transform t, string name)
		{
			// Returns the first direct child with this name; First throws
			// InvalidOperationException when there is none.
			return Enumerable.Range(0, t.childCount).Select(t.GetChild).First(k => k.name == name);
		}

		[Fact]
		public void KeySCapturesTheBoardAsALevel()
		{
			using (Player p = BuildTests.RandomLevel())
			{
				// Places a green PushPull at (4, 4) turned once, and a Swapper at (6, 6) with its
				// markers at (6, 7) and (7, 7), then presses S.
				p.Type("drag 1 1.6 4 4", "wait 0.1", "click 4 4", "click 4 1.6", "click 6 1.6", "click 7 0.8", "wait 0.3", "drag 7 1.6 6 6", "wait 0.1",
					"click 6 6", "drag 4 1.6 6 7", "wait 0.1", "click 5.5 1.6", "drag 5.5 1.6 7 7", "wait 0.1", "click 7 0.8", "key S");
				Transform level = Player.Find("Level").transform;
				Assert.Equal("Level", level.tag);
				Assert.NotNull(level.GetComponent<Hint>());
				SpriteRenderer pusher = Kid(level, "Hint1").GetComponent<SpriteRenderer>();
				// Hint copies sit 14 to the right of the board: (4, 4) becomes (18, 4), marker (6,
				// 7) becomes (20, 7), the generator (2, 3) becomes (16, 3) and the collector (3,
				// 11) becomes (17, 11).
				Assert.Equal(new Vector3(18, 4, 0), pusher.transform.position);
				Assert.Equal(90, pusher.transform.eulerAngles.z, 3);
				Assert.Equal("pusher_green", pusher.sprite.name);
				// The hint sprite starts hidden until it is bought.
				Assert.False(pusher.enabled);
				SwapperHint swapper = Kid(level, "Hint2").GetComponent<SwapperHint>();
				Assert.Equal(new Vector3(20, 7, 0), swapper.PointOne.position);
				Assert.Equal("sprites2_31", swapper.PointTwo.GetComponent<SpriteRenderer>().sprite.name);
				Assert.Equal(new Vector3(16, 3, 0), Kid(level, "Generator_Hint").position);
				Assert.Equal(new Vector3(17, 11, 0), Kid(level, "Collector_Hint").position);
				Assert.Equal(6, Enumerable.Range(0, level.childCount).Count(i => level.GetChild(i).name == "Block"));
				Assert.Equal(6, Enumerable.Range(0, level.childCount).Count(i => level.GetChild(i).name == "Block_Hint(Clone)"));
				Assert.Equal(level, Player.Find("Generator").transform.parent);
				Moduls stock = Kid(level, "Moduls").GetComponent<Moduls>();
				// The saved stock counts only placed modules: one pusher, no RP and one swapper.
				Assert.Equal(new[] { 1, 0, 1 }, new[] { stock.PushPullCount, stock.RPCount, stock.SwapperCount });
				// A second capture builds a new Level, moves the Generator under it and counts the
				// same stock.
				p.Type("key S");
				Transform second = Player.Find("Generator").transform.parent;
				Assert.NotEqual(level, second);
				stock = Kid(second, "Moduls").GetComponent<Moduls>();
				Assert.Equal(new[] { 1, 0, 1 }, new[] { stock.PushPullCount, stock.RPCount, stock.SwapperCount });
			}
		}
	}
}
