// First launch, later launch, the intro.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Checks start-up. A Player with no saved entries is a first launch: the defaults are written
	/// and the camera stays at x -22 on the intro. With Intro saved as 1, the camera opens on the
	/// map at x -8, and the saved volumes reach every Audio and Music source.
	/// </summary>
	public class StartTests
	{
		[Fact]
		public void FirstLaunchWritesDefaultsAndStaysOnTheIntro()
		{
			using (Player p = new Player())
			{
				Assert.Equal(-22, p.Camera.x);
				Assert.Equal(0, PlayerPrefs.GetInt("LevelCounter"));
				Assert.Equal(1, PlayerPrefs.GetInt("Intro"));
				Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundVolume"));
				Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVolume"));
				// SavedFile ends the game before reading, so the defaults must have reached the
				// file on disk.
				Assert.Contains("LevelCounter", p.SavedFile());
			}
		}

		[Fact]
		public void LaterLaunchOpensOnTheMapAndKeepsSavedValues()
		{
			using (Player p = new Player("int Intro 1", "int LevelCounter 2", "float SoundVolume 0.3", "float MusicVolume 0.7"))
			{
				Assert.Equal(-8, p.Camera.x);
				Assert.Equal(2, PlayerPrefs.GetInt("LevelCounter"));
				Assert.All(Player.Find("Audio").GetComponents<AudioSource>(), a => Assert.Equal(0.3f, a.volume));
				Assert.All(Player.Find("Music").GetComponents<AudioSource>(), a => Assert.Equal(0.7f, a.volume));
			}
		}

		[Fact]
		public void IntroTypesItsTextAfterTheBarAndATapFadesToTheMap()
		{
			using (Player p = new Player())
			{
				// The intro starts with empty text and no tap. The tap is turned on only once the
				// text ends with "Tap to continue."
				Assert.Contains("IntroText (-22, 7) text=\"\"", p.Seen("IntroText"));
				Assert.Contains("tap-off", p.Seen("Intro"));
				p.Type("wait 1.5");
				Assert.NotNull(p.Seen("InitError"));
				Assert.Null(p.Seen("Init"));
				p.Type("wait 6");
				Assert.Contains("Tap to continue.\"", p.Seen("IntroText"));
				Assert.Contains(" tap", p.Seen("Intro"));
				// The fade keeps the camera on the intro for at least 0.3 seconds. By 2 seconds
				// later the intro is destroyed, and Node1 takes taps on the map.
				p.Type("click -22 7", "wait 0.3");
				Assert.Equal(-22, p.Camera.x);
				p.Type("wait 2");
				Assert.Equal(-8, p.Camera.x);
				Assert.Null(Player.Find("Intro"));
				Assert.Contains(p.Show(), l => l.StartsWith("  Node1 ") && l.EndsWith(" tap"));
			}
		}
	}
}
