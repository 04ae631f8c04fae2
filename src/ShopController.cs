/*
 * Runs the shop scene: it loads PlayerData, builds a ChampionData for each champion index, and
 * UpdateInfo redraws the gold, ownership, level and cost labels from the stored save. BuyChampion
 * checks cost, level and ownership before unlocking and saving. BuyGold hands real-money packs to
 * SoundManager, whose purchase callback credits gold and refreshes through the static
 * shopController. Gold is stored scaled by obfGold, so each comparison divides by it and each
 * change multiplies by it. Start's UpdateInfo uses the Translations that Awake builds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopController : MonoBehaviour {

	/// <summary>
	/// SoundManager.ProcessPurchase uses this static reference to refresh the shop; a second
	/// ShopController destroys its own object instead of replacing it.
	/// </summary>
	public static ShopController shopController;

	public Text textGold;
	public GameObject[] infoText;
	public Text[] textChampionsLevel;
	public Text[] textChampionsCost;
	public GameObject[] textChampionsOwned;
	public GameObject[] buttonChampionsBuy;
	
	public PlayerData gameSaveData;
	public int championsNumber = 0;
	public Hashtable allChampionsData = new Hashtable();
	public ProcessDataStorage processDataStorage = new ProcessDataStorage();

	public ChampionData activeChampionData;
	public ChampionInfo activeChampionInfo;

	//Audio Tracks
	public AudioClip[] musicTracks;
	public AudioClip sfxButtonTap;
	
	Translations translations;

	// Use this for initialization
	void Start () {

		gameSaveData = processDataStorage.Load ();
		championsNumber = gameSaveData.totalChampionsNumber;

		for (int i = 0; i < championsNumber; i++) {
			// allChampionsData is keyed by int index from 0 to totalChampionsNumber - 1, matching
			// gameSaveData.champions; both hold objects that are cast back when read.
			allChampionsData [i] = new ChampionData (i);
		}

		UpdateInfo ();
	}

	void Update() {
		if (gameSaveData.musicOn && SoundManager.instance != null && !SoundManager.instance.musicSource.isPlaying) {
			int randomIndex = UnityEngine.Random.Range(0, musicTracks.Length);
			SoundManager.instance.PlaySingle(1, musicTracks[randomIndex], 1f);
		}
	}

	void Awake () {
		if (shopController == null) {
			shopController = this;
		} else if(shopController != this) {
			Destroy(gameObject);
		}
		
		string[] textObjects = {
			"TextBuyGold1Button",
			"TextBuyGold2Button",
			"TextBuyGold3Button",
			"TextBuyChamp1Button",
			"TextBuyChamp2Button",
			"TextBuyChamp3Button",
			"TextBuyChamp4Button",
			"TextBuyChamp5Button",
			"TextBuyChamp6Button",
			"TextReturnButton",
			"TextOwned1",
			"TextOwned2",
			"TextOwned3",
			"TextOwned4",
			"TextOwned5",
			"TextOwned6",
			"TextComingSoon7",
			"TextComingSoon8",
			"TextComingSoon9"
		};
		
		string[] texts = {
			"Buy",
			"Buy",
			"Buy",
			"Buy",
			"Buy",
			"Buy",
			"Buy",
			"Buy",
			"Buy",
			"Return",
			"Owned",
			"Owned",
			"Owned",
			"Owned",
			"Owned",
			"Owned",
			"Coming soon",
			"Coming soon",
			"Coming soon"
		};
		
		translations = new Translations();
		translations.TranslateAll(textObjects, texts);
	}

	public void BuyChampion(int id) {
		PlaySFX();

		// Indexes at or past totalChampionsNumber are ignored, so a buy button for a champion the
		// save does not hold does nothing.
		if (id >= gameSaveData.totalChampionsNumber) {return;}

		activeChampionInfo = (ChampionInfo)gameSaveData.champions [id];
		activeChampionData = (ChampionData)allChampionsData [id];

		// Example: with obfGold 3 and gold 150 the player has 50, so a champion costing 60 is
		// refused. These three checks match the red colouring and disabled button in UpdateInfo.
		if (activeChampionData.championCost [activeChampionData.id] > (gameSaveData.gold / gameSaveData.obfGold)) {return;}
		if (activeChampionData.championLevel [activeChampionData.id] > gameSaveData.currentLevel) {return;}
		if (activeChampionInfo.unlocked == true) {return;}

		activeChampionInfo.unlocked = true;
		// The cost is multiplied back by obfGold so gold stays in stored units; in the example
		// above, a 40-cost champion subtracts 120, leaving 30 (10 shown).
		gameSaveData.gold -= activeChampionData.championCost [activeChampionData.id] * gameSaveData.obfGold;

		processDataStorage.Save (gameSaveData);
        
		UpdateInfo ();
	}

	public void BuyGold(int packType) {
		if (SoundManager.instance != null)
		{
			SoundManager.instance.MakePurchase(packType);
		}
		
		UpdateInfo ();
	}

	public void UpdateInfo() {
		// Reloads from storage instead of using the in-memory copy, so gold that
		// SoundManager.ProcessPurchase saved through its own loaded copy shows up here.
		gameSaveData = processDataStorage.Load ();

		textGold.font = translations.GetFont();
		textGold.text = translations.GetText("You have:") + " " + Mathf.RoundToInt(gameSaveData.gold / gameSaveData.obfGold).ToString ();
		for (int i = 0; i < gameSaveData.totalChampionsNumber; i++) {
			activeChampionInfo = (ChampionInfo)gameSaveData.champions [i];
			activeChampionData = (ChampionData)allChampionsData [i];

			if (activeChampionInfo.unlocked == true) {
				infoText [i].SetActive (false);
				textChampionsOwned [i].SetActive (true);
				buttonChampionsBuy [i].SetActive (false);
			} else {
				textChampionsOwned [i].SetActive (false);
				textChampionsLevel [i].font = translations.GetFont();
				textChampionsCost [i].font = translations.GetFont();
				textChampionsLevel [i].text = translations.GetText("Level") + ": " + activeChampionData.championLevel [activeChampionData.id].ToString ();
				textChampionsCost [i].text = translations.GetText("Cost:") + " " + activeChampionData.championCost [activeChampionData.id].ToString ();

				if (activeChampionData.championLevel [activeChampionData.id] > gameSaveData.currentLevel) {
					textChampionsLevel [i].color = Color.red;
				} else {
					textChampionsLevel [i].color = Color.white;
				}

				if (activeChampionData.championCost [activeChampionData.id] > (gameSaveData.gold / gameSaveData.obfGold)) {
					textChampionsCost [i].color = Color.red;
				} else {
					textChampionsCost [i].color = Color.white;
				}

				// The buy button is enabled only when both the level and the cost requirements
				// pass; owned champions have their button hidden instead.
				if (activeChampionData.championLevel [activeChampionData.id] > gameSaveData.currentLevel
					|| activeChampionData.championCost [activeChampionData.id] > (gameSaveData.gold / gameSaveData.obfGold)) {
					buttonChampionsBuy [i].GetComponent<Button> ().interactable = false;
				} else {
					buttonChampionsBuy [i].GetComponent<Button> ().interactable = true;
				}
			}
		}
	} // UpdateInfo

	public void Return() {
		PlaySFX();
		SceneManager.LoadScene("Leveling");
	}

	public void PlaySFX() {
		if (gameSaveData.soundsOn && SoundManager.instance != null) {
			SoundManager.instance.StopPlaySFX();
			SoundManager.instance.PlaySingle(0, sfxButtonTap, 1f);
		}
	}
}
