/*
 * Tests for the shop that seed Save with a chosen gold and level, open a scene and check the
 * shop's texts, visibility and buttons. Purchases go through simulated clicks via Type or through
 * direct calls to ShopController.BuyChampion and SoundManager.instance.ProcessPurchase, and
 * results are read back from Save.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
	/// <summary>
	/// Gold is stored multiplied by obfGold, so checks read it back through Gold rather than the
	/// raw field.
	/// </summary>
	static PlayerData Player(int gold, int level)
	{
		PlayerData data = Save;
		data.gold = gold * data.obfGold;
		data.currentLevel = level;
		return data;
	}

	[Fact]
	public void ShowsGoldAndWhatEachChampionNeeds()
	{
		PlayerData data = Player(220, 120);
		((ChampionInfo)data.champions[3]).unlocked = true;
		Save = data;
		Start("Shop");
		Assert.Equal("You have: 220", TextOf("textGold"));
		Assert.True(Shown("TextOwned1") && Shown("TextOwned4"));
		Assert.False(Shown("BuyChamp1Button") || Shown("infoText3"));
		Assert.Equal("Level: 100", TextOf("textChampionsLevel2"));
		Assert.Equal("Cost: 200", TextOf("textChampionsCost2"));
		Assert.True(Interactable("BuyChamp3Button"));
		Assert.Equal(Color.white, Find("textChampionsLevel2").GetComponent<Text>().color);
		Assert.Equal(Color.red, Find("textChampionsLevel4").GetComponent<Text>().color);
		Assert.Equal(Color.red, Find("textChampionsCost4").GetComponent<Text>().color);
		Assert.Equal(Color.white, Find("textChampionsCost1").GetComponent<Text>().color);
		Assert.False(Interactable("BuyChamp5Button"));
		Assert.False(Shown("TextOwned2"));
	}

	[Fact]
	public void AChampionIsBoughtOnlyWhenLevelAndGoldSuffice()
	{
		Save = Player(220, 120);
		Start("Shop");
		Assert.Contains("BuyChamp4Button is disabled", Type("click BuyChamp4Button"));
		// Calling BuyChampion directly gets past the disabled button, so this checks that the
		// controller itself refuses.
		The<ShopController>().BuyChampion(3);
		Assert.False(((ChampionInfo)Save.champions[3]).unlocked);

		Type("click BuyChamp3Button");
		PlayerData saved = Save;
		Assert.True(((ChampionInfo)saved.champions[2]).unlocked);
		// 220 gold minus the 200 cost leaves 20.
		Assert.Equal(20, Gold(saved));
		Assert.Equal("You have: 20", TextOf("textGold"));
		Assert.True(Shown("TextOwned3"));
		Assert.False(Interactable("BuyChamp2Button"));

		// With only 20 gold, this call must change neither the unlock flag nor the gold.
		The<ShopController>().BuyChampion(1);
		Assert.False(((ChampionInfo)Save.champions[1]).unlocked);
		Assert.Equal(20, Gold(Save));
	}

	[Fact]
	public void GoldPacksFailInTheStoreAndOnlyAPaidPurchaseAddsGold()
	{
		Save = Player(5, 1);
		Start("MainMenu");
		Type("click PlayButton", "click ShopButton");
		Assert.Contains("[store] 300_gold_pack: no payment taken", Type("click BuyGold2Button"));
		Assert.Equal(5, Gold(Save));
		Assert.Contains("[store] 1000_gold_pack", Type("click BuyGold3Button"));

		string[] packs = { "100_gold_pack", "300_gold_pack", "1000_gold_pack" };
		int[] added = { 70, 150, 320 };
		int gold = 5;
		// Each direct purchase adds 70, 150 and 320 in turn, so gold goes 5, 75, 225, 545.
		for (int k = 0; k < 3; k++)
		{
			Product product = new Product(new ProductDefinition(packs[k], ProductType.Consumable));
			Assert.Equal(PurchaseProcessingResult.Complete, SoundManager.instance.ProcessPurchase(new PurchaseEventArgs(product)));
			gold += added[k];
			Assert.Equal(gold, Gold(Save));
			Assert.Equal("You have: " + gold, TextOf("textGold"));
		}
		// Only bought gold counts: 70 + 150 + 320 = 540, without the starting 5.
		Assert.Equal(540, Mathf.RoundToInt(Save.totalCoinsBought / Save.obfGold));
	}

	[Fact]
	public void ReturnOpensLeveling()
	{
		Start("Shop");
		Assert.Contains("[scene] Leveling", Type("click ReturnButton"));
	}
}
