/*
 * Covers the main menu: language-driven texts and titles, quitting, the options panel, music and
 * sound toggles, reset, and music playback. Tests set the UI culture before Start, because texts
 * are chosen when the scene starts. Toggles are written to the save, so a second Start shows
 * whether they persist.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void TextsFollowTheSystemLanguage()
	{
		CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
		Start("MainMenu");
		Assert.Equal("Играть", TextOf("TextPlayButton"));
		Assert.Equal("Выкл", TextOf("TextMisicOff"));
		Assert.True(Shown("Title1Eng"));
		// In Russian the English title stays and the second Chinese title is switched off on its
		// own object, not just hidden by a parent.
		Assert.False(Find("Title2Chn").activeSelf);

		CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
		Start("MainMenu");
		Assert.Equal("开始游戏", TextOf("TextPlayButton"));
		Assert.True(Shown("Title1Chn") && Shown("Title2Chn"));
		Assert.False(Find("Title1Eng").activeSelf || Find("Title2Eng").activeSelf);
		// Chinese text drops to a normal font style.
		Assert.Equal(FontStyle.Normal, Find("TextExitButton").GetComponent<Text>().fontStyle);
	}

	[Fact]
	public void ExitButtonQuits()
	{
		Start("MainMenu");
		Assert.Contains("[application] quit", Type("click ExitButton"));
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void OptionsOpenAndReturnCloses()
	{
		Start("MainMenu");
		Assert.False(Shown("PanelOptions"));
		Type("click OptionsButton");
		Assert.True(Shown("PanelOptions") && Shown("MusicOn") && Shown("SoundsOn"));
		Assert.False(Shown("PanelResetConfirm"));
		Type("click ReturnButton");
		Assert.False(Shown("PanelOptions"));
	}

	[Fact]
	public void MusicAndSoundTogglesHoldAfterARestart()
	{
		Start("MainMenu");
		Type("click OptionsButton", "click MusicOn");
		Assert.False(SoundManager.instance.musicSource.isPlaying);
		Assert.True(Shown("MusicOff") && !Shown("MusicOn"));
		Assert.False(Save.musicOn);
		// The tap sound still plays on the click that turns sounds off.
		Assert.Contains("[audio] efx: ButtonTap", Type("click SoundsOn"));
		Assert.False(Save.soundsOn);
		// With both off, returning and running 30 frames makes no sound at all.
		Assert.DoesNotContain("[audio]", Type("click ReturnButton", "frames 30"));

		Start("MainMenu");
		Type("click OptionsButton");
		Assert.True(Shown("MusicOff") && Shown("SoundsOff"));
		Assert.False(SoundManager.instance.musicSource.isPlaying);
		string output = Type("click MusicOff");
		Assert.Contains("[audio] music: Track", output);
		// Sounds are still off from the first run, so turning music back on plays no tap.
		Assert.DoesNotContain("ButtonTap", output);
		Assert.True(Save.musicOn && Shown("MusicOn"));
	}

	[Fact]
	public void ResetAsksFirstThenKeepsSettingsAndBoughtCoins()
	{
		PlayerData data = Save;
		data.currentLevel = 30;
		data.soundsOn = false;
		// Bought coins are stored scaled by obfGold, like gold.
		data.totalCoinsBought = 70 * data.obfGold;
		((ChampionInfo)data.champions[2]).unlocked = true;
		Save = data;
		Start("MainMenu");
		Type("click OptionsButton", "click ResetButton");
		Assert.True(Shown("PanelResetConfirm"));
		Type("click ResetNoButton");
		Assert.False(Shown("PanelResetConfirm"));
		// Choosing No changes nothing in the save.
		Assert.Equal(30, Save.currentLevel);

		Type("click ResetButton", "click ResetYesButton");
		PlayerData reset = Save;
		Assert.Equal(1, reset.currentLevel);
		Assert.False(reset.soundsOn);
		// After reset the gold equals the 70 bought coins, while the champion unlock and level are
		// cleared.
		Assert.Equal(70, Gold(reset));
		Assert.Equal(data.obfGold, reset.obfGold);
		Assert.False(((ChampionInfo)reset.champions[2]).unlocked);
		Assert.Equal("The game was reset", TextOf("TextGameWasReset"));
		Assert.True(Shown("TextGameWasReset"));
		Assert.False(Shown("ResetButton") || Shown("PanelResetConfirm"));
	}

	[Fact]
	public void ANewTrackStartsWhenTheLastOneEnds()
	{
		Start("MainMenu");
		// No new track starts within the first 5000 frames, but one does within the next 500.
		Assert.DoesNotContain("[audio] music", Type("frames 5000"));
		Assert.Contains("[audio] music: Track", Type("frames 500"));
	}

	[Fact]
	public void EachScreenStartsAnyTrackWhenNoneIsPlaying()
	{
		Start("MainMenu");
		foreach (string scene in new[] { "MainMenu", "Leveling", "Shop", "Main" })
		{
			Type("load " + scene);
			string output = "";
			for (int k = 0; k < 30; k++)
			{
				// Music is stopped before every frame, so each screen must restart a track by
				// itself. Within 30 frames Track3 must be among the tracks it picks.
				SoundManager.instance.StopPlay();
				output += Type("frames 1");
			}
			Assert.Contains("[audio] music: Track3", output);
		}
	}
}
