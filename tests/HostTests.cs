/*
 * Checks the host's starting menu and loads every scene in turn, looking for one known text or
 * button in the output of show. The exception check makes sure no scene fails quietly while still
 * printing its objects.
 */
using UnityEngine;
using Xunit;

public class HostTests : Play
{
	[Fact]
	public void StartsOnTheTranslatedMenuWithMusicAndPlayOpensLeveling()
	{
		Start("MainMenu");
		Assert.Equal("Play", TextOf("TextPlayButton"));
		Assert.Equal("Options", TextOf("TextOptionsButton"));
		Assert.True(SoundManager.instance.musicSource.isPlaying);

		string output = Type("click PlayButton");
		Assert.Contains("[scene] Leveling", output);
		Assert.Equal("SELECT CHAMPION", TextOf("TextSelectChampTitle"));
		Assert.NotNull(SoundManager.instance);
	}

	[Fact]
	public void EverySceneLoadsAndShowsItsTextsAndButtons()
	{
		// Each row pairs a scene name with a line fragment that the show command must print for
		// that scene.
		string[,] scenes = {
			{ "MainMenu", "TextExitButton: \"Exit\"" },
			{ "Leveling", "textLevel: \"Next level: 1\"" },
			{ "Shop", "TextReturnButton: \"Return\"" },
			{ "Main", "textTask: \"Level 1: Destroy 3 minions\"" },
			{ "DM", "StartGame: button" },
			{ "GA FREE - Demo00 (960x600px)", "Panel (Middle Center): image Panel" }
		};
		for (int k = 0; k < scenes.GetLength(0); k++)
		{
			Start(scenes[k, 0]);
			string shown = Type("show");
			Assert.Contains(scenes[k, 1], shown);
			Assert.DoesNotContain("[exception]", shown);
		}

		string output = Type("load Nowhere", "show");
		// A failed load leaves the previous scene, the GA demo from the last row, in place, so its
		// panel still shows.
		Assert.Contains("Scene 'Nowhere' couldn't be loaded", output);
		Assert.Contains("Panel (Middle Center)", output);
	}
}
