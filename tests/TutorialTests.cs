// The guided levels, played as their hands show, and the steps they refuse out of turn.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Plays the guided levels step by step. Open starts with the intro seen and any saved entries,
	/// then enters the node at the given map point. Hand names the hand object shown, so after each
	/// input the test checks where the tutorial points next, and that input given out of turn
	/// changes nothing. Complete waits up to 40 seconds for CompleteAlert, taps it and waits for
	/// the map. Passing a level or a help sets LevelDone and Tutor entries in PlayerPrefs, and
	/// levels three and five show no hand on a later visit.
	/// </summary>
	public class TutorialTests
	{
		const string Simulate = "click 2.3 12.8", Play = "click 1.5 1.6", Done = "click 7 0.8", Hint = "click 4.9 12.8", GetHint = "click 20 1.5";

		static Player Open(string node, params string[] saved)
		{
			Player p = new Player(new[] { "int Intro 1" }.Concat(saved).ToArray());
			p.Type("wait 1", "click " + node, "wait 2.5");
			return p;
		}

		static string Hand(Player p)
		{
			string hand = p.Show().SingleOrDefault(l => l.Contains("sprite=hand"));
			// SingleOrDefault returns null when no hand shows and throws when two do, so at most
			// one hand may show at a time. The name is the first word of the show line.
			return hand == null ? null : hand.Trim().Split(' ')[0];
		}

		/// <summary>Plays until CompleteAlert shows, taps it, and waits for the map.</summary>
		static void Complete(Player p)
		{
			for (int i = 0; i < 40 && p.Seen("CompleteAlert") == null; i++) p.Type("wait 1");
			p.Type("click 4 7", "wait 3");
		}

		[Fact]
		public void LevelOneTeachesThePusherFromTheObjectiveToTheCompletedLevel()
		{
			using (Player p = Open("-10 3"))
			{
				p.Type("wait 3.5");
				Assert.Contains("Tap to continue.", p.Seen("ObjectiveText"));
				p.Type("click 4 7", "wait 0.1");
				Assert.Equal("handTapPush", Hand(p));
				p.Type("click 1 1.6", "wait 0.1");
				Assert.NotNull(p.Seen("tutorPushPull"));
				p.Type("click 4 7", "wait 0.1");
				Assert.Equal("handPush", Hand(p));
				p.Type("drag 1 1.6 4 4", "wait 0.1");
				Assert.Equal("handTapSeqMode", Hand(p));
				p.Type(Simulate, "wait 0.1");
				Assert.Equal("handTapPlay", Hand(p));
				p.Type(Play);
				// CompleteAlert is awaited here, so the last hand can be checked before Complete
				// taps the alert.
				for (int i = 0; i < 40 && p.Seen("CompleteAlert") == null; i++) p.Type("wait 1");
				Assert.Equal("handTapComplete", Hand(p));
				Complete(p);
				Assert.Equal(1, PlayerPrefs.GetInt("LevelDone1"));
				Assert.Equal(-8, p.Camera.x);
			}
		}

		[Fact]
		public void TheFirstTutorialRefusesStepsOutOfTurn()
		{
			using (Player p = Open("-10 3"))
			{
				// Simulate, and a drop before the push icon is tapped, are both refused. The hand
				// stays on the push icon.
				p.Type("wait 3.5", "click 4 7", "wait 0.1", Simulate, "drag 1 1.6 4 4", "wait 0.1");
				Assert.False(Var.simulate);
				Assert.Null(Player.Find("PushPull"));
				Assert.Equal("handTapPush", Hand(p));
			}
		}

		[Fact]
		public void LevelTwoTeachesPolarityOrderAndTurning()
		{
			using (Player p = Open("-8 4", "int LevelCounter 1"))
			{
				Assert.Equal("handDropPush1", Hand(p));
				// The Colour tap makes the first PushPull green, which removes the block at (5, 5)
				// and moves the hand on.
				p.Type("drag 1 1.6 4 4", "wait 0.1", "click 4 4", "click 6 1.6", Done, "wait 0.5");
				Assert.True(Player.Find("PushPull").GetComponent<PushPull>().green);
				Assert.Null(p.Seen("Block (5, 5)"));
				Assert.Equal("handDropPush2", Hand(p));
				p.Type("drag 1 1.6 5 5", "wait 0.1", "click 5 5", "wait 6");
				Assert.Contains("Tap to continue.", p.Seen("SeqText"));
				p.Type("click 4 7", "click 4 1.6", Done, "wait 0.1");
				Assert.Null(p.Seen("Block (2, 5)"));
				Assert.Equal("handTapSeqMode", Hand(p));
				p.Type(Simulate, "wait 0.1", Play);
				Complete(p);
				Assert.Equal(1, PlayerPrefs.GetInt("LevelDone2"));
			}
		}

		[Fact]
		public void TheSecondTutorialClosesTheMenuOnlyAfterRP()
		{
			using (Player p = Open("-8 4", "int LevelCounter 1"))
			{
				// Done without the Colour tap leaves the menu open, the block in place, and the
				// hand on RP.
				p.Type("drag 1 1.6 4 4", "wait 0.1", "click 4 4", Done, "wait 0.5");
				Assert.NotNull(p.Seen("Block (5, 5)"));
				Assert.Equal("handTapRP", Hand(p));
				Assert.NotNull(p.Seen("done"));
			}
		}

		[Fact]
		public void LevelThreeTeachesHintsOnce()
		{
			using (Player p = Open("-6 5", "int LevelCounter 2", "int HintPoints 1"))
			{
				Assert.Equal("handTapHelp", Hand(p));
				// With one hint point, the hint panel moves the camera to x 18. Asking again
				// before the hint text is tapped away does not spend the point. After that tap it
				// does: the point goes and Hint1 shows.
				p.Type(GetHint, Hint, "wait 4");
				Assert.Equal(18, p.Camera.x);
				Assert.Contains("Tap to continue.", p.Seen("HintText (18, 7)"));
				p.Type(GetHint, "wait 3");
				Assert.Equal(1, PlayerPrefs.GetInt("HintPoints"));
				p.Type("click 18 7", "wait 0.1", GetHint, "wait 3");
				Assert.Equal(0, PlayerPrefs.GetInt("HintPoints"));
				Assert.NotNull(p.Seen("Hint1"));
				Assert.Equal(1, PlayerPrefs.GetInt("Tutor3"));
				// On a later visit to level three, no hand shows, and a drop at (2, 7) is taken.
				p.Type("click 16 1.5", "wait 2", "key Escape", "wait 2", "click -6 5", "wait 2.5", "drag 1 1.6 2 7", "wait 0.1");
				Assert.Null(Hand(p));
				Assert.NotNull(Player.Find("PushPull"));
			}
		}

		[Fact]
		public void LevelFiveShowsTheRotatorsHelpOnce()
		{
			using (Player p = Open("-10 8", "int LevelCounter 4"))
			{
				Assert.Equal("handTapRotator", Hand(p));
				p.Type("click 2 1.6", "wait 0.1");
				Assert.NotNull(p.Seen("tutorRotator"));
				// The Rotator drop is taken once its help is tapped away, and Tutor4 is saved at
				// once.
				p.Type("click 4 7", "drag 2 1.6 4 6", "wait 0.1");
				Assert.NotNull(Player.Find("Rotator"));
				Assert.Equal(1, PlayerPrefs.GetInt("Tutor4"));
				p.Type("key Escape", "wait 2", "click -10 8", "wait 2.5");
				Assert.Null(Hand(p));
			}
		}

		[Fact]
		public void LevelThirtyTwoTeachesTheSwapperAndItsMarkers()
		{
			using (Player p = Open("-8 9.5", "int LevelCounter 5"))
			{
				p.Type("drag 1 1.6 4 6", "wait 0.1", "drag 7 1.6 2 6", "wait 0.1", "click 2 6", "click 4 1.6", "drag 4 1.6 4 6", "wait 0.1");
				Assert.Null(p.Seen("Block (3, 8)"));
				Assert.Equal("handTapPT", Hand(p));
				// Two taps turn marker two, and it lands at (3, 8) with pointTwoRot 270. The run
				// then brings the PushPull to (3, 8).
				p.Type("click 5.5 1.6", "click 5.5 1.6", "drag 5.5 1.6 3 8", "wait 0.1");
				Swapper swapper = Player.Find("Swapper").GetComponent<Swapper>();
				Assert.Equal(new Vector3(3, 8, 0), swapper.PointTwo.position);
				Assert.Equal(270, swapper.pointTwoRot);
				p.Type(Done, "wait 0.5", Simulate, "wait 0.1", Play, "wait 2");
				Assert.Equal(new Vector3(3, 8, 0), Player.Find("PushPull").transform.position);
				Complete(p);
				Assert.Equal(1, PlayerPrefs.GetInt("LevelDone32"));
				Assert.Equal(1, PlayerPrefs.GetInt("Tutor5"));
			}
		}

		[Fact]
		public void TheSwapperTutorialTakesItsModulesAndMarkersOnlyWhereItPoints()
		{
			using (Player p = Open("-8 9.5", "int LevelCounter 5"))
			{
				p.Type("drag 7 1.6 4 6", "wait 0.2");
				Assert.Null(Player.Find("Swapper"));
				Assert.NotNull(p.Seen("swapper_icon"));
				// Marker one dragged to (5, 6) is not where the hand points. It stays inactive,
				// the hand asks again, and the block at (3, 8) remains.
				p.Type("drag 1 1.6 4 6", "wait 0.1", "drag 7 1.6 2 6", "wait 0.1", "click 2 6", "click 4 1.6", "drag 4 1.6 5 6", "wait 0.1");
				Assert.False(Player.Find("Swapper").GetComponent<Swapper>().POactive);
				Assert.Equal("handDropPO", Hand(p));
				Assert.NotNull(p.Seen("Block (3, 8)"));
			}
		}
	}
}
