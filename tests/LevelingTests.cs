/*
 * Drives the Leveling screen from saves prepared in code, checking prices, purchases, scrolling,
 * champion choice and elixirs. Save reads or writes storage on every access, so an edited
 * PlayerData counts only after it is assigned back to Save. It must also be assigned before Start,
 * so the screen loads the prepared save. Gold is stored multiplied by obfGold, and Gold divides it
 * back out.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelingTests : Play
{
	/// <summary>A save whose active champion is owned, with the given gold.</summary>
	static PlayerData Player(int champion, int gold, int level = 1)
	{
		// A fresh copy of the stored save, edited here and returned without being written back.
		PlayerData data = Save;
		data.activeChampionId = champion;
		data.currentLevel = level;
		data.gold = gold * data.obfGold;
		((ChampionInfo)data.champions[champion]).unlocked = true;
		return data;
	}

	static ChampionInfo Champion(PlayerData data, int id) { return (ChampionInfo)data.champions[id]; }

	[Fact]
	public void ShowsTheActiveChampionWithPricesAndDamage()
	{
		PlayerData data = Player(5, 500, 7);
		ChampionInfo sion = Champion(data, 5);
		sion.skillsLevels = new int[] { 1, 0, 3 };
		sion.paramsLevels = new int[] { 2, 1, 0, 1 };
		sion.aaPool = 4;
		sion.manaStart = 1;
		Save = data;
		Start("Leveling");

		Assert.Equal("Sion", TextOf("textChampionName"));
		Assert.Equal("25", TextOf("textAADamage"));
		Assert.Equal("4", TextOf("textAAPool"));
		Assert.Equal("3", TextOf("textMaxMana"));
		Assert.Equal("1", TextOf("textStartMana"));
		Assert.Contains("Deal 32 damage", TextOf("textSkillDesc1"));
		Assert.Equal("", TextOf("textSkillLevel1"));
		Assert.Contains("for 90 damage, then smash the target for 180 damage", TextOf("textSkillDesc2"));
		Assert.Equal("Level 3", TextOf("textSkillLevel2"));
		// These are the seven price texts, indexes 0 to 6, for the levels set above at current
		// level 7.
		string[] prices = { "43", "27", "31", "52", "37", "31", "49" };
		for (int i = 0; i < 7; i++) Assert.Equal(prices[i], TextOf("textSkillPrice" + i));
		Assert.Equal("Next level: 7", TextOf("textLevel"));
		Assert.Equal("500", TextOf("textGold"));
	}

	[Fact]
	public void LevelUpChargesTheGoldAndSavesAndDisablesWhatCannotBeBought()
	{
		PlayerData data = Player(5, 40);
		Champion(data, 5).paramsLevels = new int[] { 2, 1, 0, 3 };
		Save = data;
		Start("Leveling");
		// With only 40 gold, the buy button at index 0 is disabled.
		Assert.False(Interactable("skillsButtons0"));
		Assert.Equal("MAX", TextOf("textSkillPrice3"));
		// Raising paramsLevels[3] to 3 makes index 3 read MAX and hides its up arrow.
		Assert.False(Interactable("skillsButtons3") || Shown("imageButtonUp3"));
		Assert.Contains("skillsButtons0 is disabled", Type("click skillsButtons0"));

		Type("click skillsButtons1");
		PlayerData saved = Save;
		Assert.Equal(4, Champion(saved, 5).aaPool);
		Assert.Equal(2, Champion(saved, 5).paramsLevels[1]);
		// The purchase costs 27, so 40 - 27 leaves 13.
		Assert.Equal(13, Gold(saved));
		Assert.Equal("4", TextOf("textAAPool"));
		Assert.Equal("13", TextOf("textGold"));
		// With 13 gold left, the buttons at indexes 1 and 5 can no longer be bought.
		Assert.False(Interactable("skillsButtons1") || Interactable("skillsButtons5"));

		// Calling the method directly still raises skillsLevels[0] to 1. This happens even though
		// the matching button stays disabled with 13 gold.
		The<LevelingController>().LevelUp(4);
		Assert.Equal(1, Champion(Save, 5).skillsLevels[0]);
	}

	[Fact]
	public void TheChampionStripScrollsBetweenItsEnds()
	{
		PlayerData data = Player(0, 100);
		Champion(data, 4).unlocked = true;
		Save = data;
		Start("Leveling");
		Assert.Contains("buttonScrollLeft is disabled", Type("click buttonScrollLeft"));
		// Before scrolling, the first slot shows champion 0.
		Assert.Equal("AshePortrait", Find("championsSelectable0").GetComponent<Image>().sprite.name);

		Type("click buttonScrollRight", "click buttonScrollRight", "click buttonScrollRight");
		// Each click shifts the strip by one, so slot 1 goes from champion 1 to champion 4 after
		// three clicks. Slot 1 is then the owned champion.
		Assert.Equal("LucianPortrait", Find("championsSelectable1").GetComponent<Image>().sprite.name);
		Assert.False(Interactable("buttonScrollRight"));
		Assert.Equal("ScrollRightDisabled", Find("buttonScrollRight").GetComponent<Image>().sprite.name);
		Assert.True(Interactable("buttonScrollLeft"));
		Assert.True(Interactable("championsSelectable1"));
		// Slots 0 and 2 now hold champions 3 and 5, which are not owned. Right scrolling stops at
		// 5, the last of the six.
		Assert.False(Interactable("championsSelectable0") || Interactable("championsSelectable2"));

		Type("click skillsButtons1");
		// The purchase redraw keeps the scroll position rather than resetting it.
		Assert.True(Interactable("championsSelectable1"));
		Assert.Contains("buttonScrollRight is disabled", Type("click buttonScrollRight"));
	}

	[Fact]
	public void SelectingAnOwnedChampionSavesAndRedrawsIt()
	{
		Start("MainMenu");
		Type("click PlayButton");
		// On a default save only champion 0 is owned, so slot 1 cannot be clicked.
		Assert.Contains("championsSelectable1 is disabled", Type("click championsSelectable1"));

		PlayerData data = Save;
		Champion(data, 1).unlocked = true;
		Save = data;
		Start("MainMenu");
		Type("click PlayButton");
		string output = Type("click championsSelectable1");
		Assert.Contains("[audio] efx: MalzaharSelect 1", output);
		Assert.Equal(1, Save.activeChampionId);
		Assert.Equal("Malzahar", TextOf("textChampionName"));
		Assert.Contains("Mark selected horizontal line", TextOf("textSkillDesc0"));
	}

	[Fact]
	public void AnElixirIsShownAndBoughtOnceForItsPrice()
	{
		Save = Player(0, 50, 250);
		Start("Leveling");
		// The elixir cost shown at level 250 is 12.
		Assert.Equal("12", TextOf("textElixirsCost"));
		Type("click imageElixirFrames2");
		Assert.True(Shown("panelElixir"));
		Assert.Equal("Elixir of Wrath", TextOf("textElixirName"));
		Assert.Equal("Increase attacks damage by 50%.", TextOf("textElixirDesc"));
		Type("click CloseButton");
		Assert.False(Shown("panelElixir"));

		// Buying from frame 1 sets activeElixir to 2 and takes 12 from 50, leaving 38.
		Type("click imageElixirFrames1", "click ActivateButton");
		PlayerData saved = Save;
		Assert.Equal(2, saved.activeElixir);
		Assert.Equal(38, Gold(saved));
		Assert.Equal("ElixirFrameActive", Find("imageElixirFrames1").GetComponent<Image>().sprite.name);
		Assert.False(Shown("panelElixir"));
		// With an elixir active, no frame can be activated, even a different one.
		Assert.Contains("ActivateButton is disabled", Type("click imageElixirFrames0", "click ActivateButton"));

		Start("Leveling");
		Assert.False(Interactable("ActivateButton"));
		// After a restart the button stays disabled, and calling ActivateElixir directly leaves
		// activeElixir at 2.
		The<LevelingController>().ActivateElixir();
		Assert.Equal(2, Save.activeElixir);
	}

	[Fact]
	public void PlayShopAndMenuButtonsOpenTheirScreens()
	{
		// Each row pairs a button with the scene it must load. The loop restarts Leveling before
		// each click.
		string[,] buttons = { { "PlayButton", "Main" }, { "ShopButton", "Shop" }, { "MenuButton", "MainMenu" } };
		for (int k = 0; k < 3; k++)
		{
			Start("Leveling");
			Assert.Contains("[scene] " + buttons[k, 1], Type("click " + buttons[k, 0]));
		}
	}
}
