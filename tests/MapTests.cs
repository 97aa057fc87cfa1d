// The map's state from progress, its menus, the volume settings.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test builds the map from saved progress (LevelCounter and LevelDone flags), then reads
	/// nodes, wires and label colours, or presses the map menus. The menu buttons at y 12.8 are x
	/// -10 (back), x -8 (options) and x -6 (close app). Volume settings are checked on the Audio
	/// and Music sources and in the saved file.
	/// </summary>
	public class MapTests
	{
		/// <summary>
		/// A name counts as active when Player.Find returns an object for it.
		/// </summary>
		static bool Active(string name) { return Player.Find(name) != null; }

		[Fact]
		public void ProgressShowsDoneNodesGreenAndUnlocksTheNext()
		{
			using (Player p = new Player("int Intro 1", "int LevelCounter 3", "int LevelDone1 1", "int LevelDone2 1", "int LevelDone3 1"))
			{
				// Before the first second, node 4 is still not tappable.
				Assert.Contains("tap-off", p.Seen("Node4"));
				p.Type("wait 1");
				foreach (int n in new[] { 1, 2, 3 })
				{
					Node node = Player.Find("Node" + n).GetComponent<Node>();
					Assert.True(node.Green.gameObject.activeSelf);
					Assert.False(node.GetComponent<Collider2D>().enabled);
				}
				Assert.EndsWith(" tap", p.Seen("Node4"));
				Assert.Contains("tap-off", p.Seen("Node5"));
				// Done levels get the label colour 188,215,0.
				Assert.Contains("color=188,215,0,255", p.Seen("3"));
				Assert.DoesNotContain("color", p.Seen("4"));
				Assert.Equal("  NodeEditorText (-8, 1.2) text=\"Select Node\"", p.Seen("NodeEditorText"));
			}
		}

		[Fact]
		public void FortyEightDoneUnlocksNode49AndEveryWireAndSilencesTheEditorText()
		{
			using (Player p = new Player("int Intro 1", "int LevelCounter 48"))
			{
				p.Type("wait 1");
				Assert.EndsWith(" tap", p.Seen("Node49"));
				Assert.Equal(12, Player.Find("wires").transform.childCount);
				Assert.All(Enumerable.Range(0, 12), i => Assert.True(Player.Find("wires").transform.GetChild(i).gameObject.activeSelf));
				Assert.Equal("  NodeEditorText (-8, 1.2) text=\"\"", p.Seen("NodeEditorText"));
			}
		}

		/// <summary>
		/// Wires appear once LevelCounter reaches their number: none at 18, w19 at 19, and w25 as
		/// well at 25.
		/// </summary>
		[Theory]
		[InlineData(18, false, false)]
		[InlineData(19, true, false)]
		[InlineData(25, true, true)]
		public void WiresShowFromTheirLevelNumber(int counter, bool w19, bool w25)
		{
			using (Player p = new Player("int Intro 1", "int LevelCounter " + counter))
			{
				Assert.Equal(w19, Active("w19_1") && Active("w19_2"));
				Assert.Equal(w25, Active("w25"));
				Assert.Equal(w19, p.Seen("19").Contains("color=188,215,0,255"));
			}
		}

		[Fact]
		public void MenuButtonsSwitchPanelsAndSprites()
		{
			using (Player p = new Player("int Intro 1"))
			{
				p.Type("click -8 12.8");
				Assert.NotNull(p.Seen("SoundMenu"));
				Assert.Contains("sprite=optionsMenu_active", p.Seen("optionsMenu"));
				Assert.Contains("sprite=nodeEditor ", p.Seen("nodeEditor") + " ");
				Assert.Null(p.Seen("NodeEditorText"));
				// (-8, 4.5) in the options window switches to the node editor.
				p.Type("click -8 4.5");
				Assert.Null(p.Seen("SoundMenu"));
				Assert.Contains("sprite=nodeEditor_active", p.Seen("nodeEditor"));
				p.Type("click -6 12.8");
				Assert.NotNull(p.Seen("closeApplication"));
				Assert.Null(p.Seen("NodeEditorText"));
				p.Type("click -10 12.8");
				Assert.Null(p.Seen("closeApplication"));
				Assert.NotNull(p.Seen("NodeEditorText"));
				// (-8, 7) in the close window confirms and quits.
				p.Type("click -6 12.8", "click -8 7");
				Assert.True(p.Game.Quit);
			}
		}

		/// <summary>
		/// Both store buttons in the options window only log their link.
		/// </summary>
		[Theory]
		[InlineData("-8 6.5", "open link market://details?id=Sample+Studio")]
		[InlineData("-8 5.5", "open link market://details?id=com.samplestudio.thesequence")]
		public void StoreButtonsCloseTheWindowAndOpenTheirLink(string at, string link)
		{
			using (Player p = new Player("int Intro 1"))
			{
				p.Type("click -8 12.8", "click " + at);
				Assert.Contains(link, p.Lines);
				Assert.Null(p.Seen("SoundMenu"));
				Assert.False(p.Game.Quit);
			}
		}

		[Fact]
		public void EscapeOnTheMapQuits()
		{
			using (Player p = new Player("int Intro 1"))
			{
				p.Type("key Escape");
				Assert.True(p.Game.Quit);
				Assert.Contains("quit", p.Lines);
			}
		}

		[Fact]
		public void VolumeStepsByTenthsWithinZeroAndTen()
		{
			using (Player p = new Player("int Intro 1", "float SoundVolume 0.2", "float MusicVolume 0.9"))
			{
				// Volumes are shown in tenths: 0.2 minus one step gives 0.1, shown as 1.
				p.Type("click -8 12.8", "click -10.5 9");
				Assert.Contains("text=\"1\"", p.Seen("soundVolume"));
				Assert.All(Player.Find("Audio").GetComponents<AudioSource>(), a => Assert.Equal(0.1f, a.volume, 4));
				// Three more steps clamp at 0 rather than going negative.
				p.Type("click -10.5 9", "click -10.5 9", "click -10.5 9");
				Assert.Contains("text=\"0\"", p.Seen("soundVolume"));
				Assert.Equal(0f, PlayerPrefs.GetFloat("SoundVolume"), 4);
				// From 0.9, three steps clamp at 1.0, shown as 10.
				p.Type("click -7.5 8", "click -7.5 8", "click -7.5 8");
				Assert.Contains("text=\"10\"", p.Seen("musicVolume"));
				Assert.All(Player.Find("Music").GetComponents<AudioSource>(), a => Assert.Equal(1f, a.volume, 4));
				Assert.Contains("MusicVolume\t1", p.SavedFile());
			}
		}
	}
}
