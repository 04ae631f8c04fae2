/*
 * The scenes, built in code as the Unity editor's scene files would hold them: each object that
 * the scripts look up or dereference, its fields set, its buttons wired to their handlers. Art and
 * sound are blank placeholders named for what they stand for.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Each key is the name a LoadScene call uses; Main is built by the battle builder, and the
	/// second GA demo holds only a camera.
	/// </summary>
	public static void Register()
	{
		SceneManager.Register("MainMenu", MainMenu);
		SceneManager.Register("Leveling", Leveling);
		SceneManager.Register("Shop", Shop);
		SceneManager.Register("Main", Battle);
		SceneManager.Register("DM", DM);
		SceneManager.Register("GA FREE - Demo00 (960x600px)", GADemo00);
		SceneManager.Register("GA FREE - Demo01 (960x600px)", () => Go("Main Camera").AddComponent<Camera>());
	}

	// Building blocks

	static GameObject Go(string name, GameObject parent = null, bool active = true)
	{
		// Builders run inside the loop's scene load, which holds back Awake, so fields assigned
		// after AddComponent are in place before any Awake or OnEnable; the roots are woken once
		// the builder returns.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// Deactivating after parenting leaves the object inactive in the hierarchy, and its
		// scripts get no Awake until something activates it.
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "", bool active = true)
	{
		Text t = Go(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Img(string name, GameObject parent, string sprite, bool active = true)
	{
		Image image = Go(name, parent, active).AddComponent<Image>();
		image.sprite = Art(sprite);
		return image;
	}

	/// <summary>A button with its image; with a label name, a child Text of that name.</summary>
	static Button Btn(string name, GameObject parent, UnityAction onClick, string label = null)
	{
		// The button's image sprite takes the button's own name.
		Button button = Img(name, parent, name).gameObject.AddComponent<Button>();
		if (onClick != null) button.onClick.AddListener(onClick);
		// The optional label is a child Text with no text.
		if (label != null) Label(label, button.gameObject);
		return button;
	}

	/// <summary>A button labelled by the child Text "Text" + its name.</summary>
	static Button Labelled(string name, GameObject parent, UnityAction onClick, string text = "")
	{
		Button button = Btn(name, parent, onClick);
		// For example PlayButton gets the child TextPlayButton.
		Label("Text" + name, button.gameObject, text);
		return button;
	}

	/// <summary>
	/// A new sprite on every call, so two calls with one name give two distinct objects.
	/// </summary>
	static Sprite Art(string name) { return new Sprite(name); }

	static Sprite[] Arts(string prefix, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = Art(prefix + i);
		return sprites;
	}

	static AudioClip Sound(string name, float seconds = 0.5f)
	{
		// A mono clip at 44100 Hz whose sample count is seconds times the rate, truncated: 0.5 s
		// gives 22050 samples, 90 s gives 3969000.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	static AudioClip[] Tracks()
	{
		// Each scene gets its own three new tracks.
		return new AudioClip[] { Sound("Track1", 90f), Sound("Track2", 90f), Sound("Track3", 90f) };
	}

	static GameObject[] Objects<T>(T[] components) where T : Component
	{
		return Array.ConvertAll(components, c => c.gameObject);
	}

	/// <summary>
	/// Builds a ChampionData for the id only to read its name; used here for ids 0 to 5.
	/// </summary>
	static string ChampionName(int id) { return new ChampionData(id).name; }

	// Scenes

	static void MainMenu()
	{
		GameObject soundManagerObject = Go("SoundManager");
		SoundManager soundManager = soundManagerObject.AddComponent<SoundManager>();
		// The two audio sources are children of the sound manager object.
		soundManager.musicSource = Go("music", soundManagerObject).AddComponent<AudioSource>();
		soundManager.efxSource = Go("efx", soundManagerObject).AddComponent<AudioSource>();

		MenuController menu = Go("MenuController").AddComponent<MenuController>();
		GameObject canvas = Go("Canvas");
		menu.Title1Eng = Img("Title1Eng", canvas, "Title1Eng").gameObject;
		menu.Title2Eng = Img("Title2Eng", canvas, "Title2Eng").gameObject;
		menu.Title1Chn = Img("Title1Chn", canvas, "Title1Chn").gameObject;
		menu.Title2Chn = Img("Title2Chn", canvas, "Title2Chn").gameObject;
		Button[] menuButtons = {
			Labelled("PlayButton", canvas, menu.GameStart),
			Labelled("OptionsButton", canvas, menu.ToggleOptionsMenu),
			Labelled("ExitButton", canvas, menu.GameExit)
		};
		// The search starts at the button itself, which has no Text, then goes to its children, so
		// each entry is the button's Text-prefixed label.
		menu.menuButtonsTexts = Array.ConvertAll(menuButtons, b => b.GetComponentInChildren<Text>());
		foreach (Text t in menu.menuButtonsTexts) t.fontStyle = FontStyle.Bold;

		GameObject options = menu.panelOptions = Go("PanelOptions", canvas);
		Label("TextMusic", options);
		Label("TextSounds", options);
		// Both music buttons call ToggleAudio(1) and both sound buttons ToggleAudio(2); the
		// listeners added below run after that call and swap which button of each pair is active.
		GameObject musicOn = menu.MusicOn = Btn("MusicOn", options, () => menu.ToggleAudio(1), "TextMusicOn").gameObject;
		GameObject musicOff = menu.MusicOff = Btn("MusicOff", options, () => menu.ToggleAudio(1), "TextMisicOff").gameObject;
		GameObject soundsOn = menu.SoundsOn = Btn("SoundsOn", options, () => menu.ToggleAudio(2), "TextSoundsOn").gameObject;
		GameObject soundsOff = menu.SoundsOff = Btn("SoundsOff", options, () => menu.ToggleAudio(2), "TextSoundsOff").gameObject;
		musicOn.GetComponent<Button>().onClick.AddListener(() => { musicOn.SetActive(false); musicOff.SetActive(true); });
		musicOff.GetComponent<Button>().onClick.AddListener(() => { musicOff.SetActive(false); musicOn.SetActive(true); });
		soundsOn.GetComponent<Button>().onClick.AddListener(() => { soundsOn.SetActive(false); soundsOff.SetActive(true); });
		soundsOff.GetComponent<Button>().onClick.AddListener(() => { soundsOff.SetActive(false); soundsOn.SetActive(true); });
		menu.resetButton = Labelled("ResetButton", options, menu.ShowResetConfirm);
		// Starts inactive, so show and Find skip it until it is activated.
		menu.gameResetText = Label("TextGameWasReset", options, "", false);
		Labelled("ReturnButton", options, menu.ToggleOptionsMenu);

		GameObject confirm = menu.panelResetConfirm = Go("PanelResetConfirm", canvas);
		Label("TextResetAlert", confirm);
		Label("TextResetQuery", confirm);
		Labelled("ResetYesButton", confirm, menu.ResetTheGame);
		Labelled("ResetNoButton", confirm, menu.ResetCancel);

		menu.musicTracks = Tracks();
		menu.sfxButtonTap = Sound("ButtonTap");
	}

	static void Leveling()
	{
		LevelingController lc = Go("LevelingController").AddComponent<LevelingController>();
		GameObject canvas = Go("Canvas");
		Label("TextSelectChampTitle", canvas);
		// Left scroll passes 1, right scroll passes 2.
		lc.buttonScrollLeft = Btn("buttonScrollLeft", canvas, () => lc.ScrollChampions(1));
		lc.championsSelectable = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// A fresh copy per pass, because a lambda capturing i would see its final value 3;
			// slot i calls SelectChampion(i).
			int slot = i;
			lc.championsSelectable[i] = Btn("championsSelectable" + i, canvas, () => lc.SelectChampion(slot)).gameObject;
		}
		lc.buttonScrollRight = Btn("buttonScrollRight", canvas, () => lc.ScrollChampions(2));
		// Each scroll button gets two sprites, the plain one at index 0 and the Disabled one at
		// index 1.
		lc.spritesScrollLeft = new Sprite[] { Art("ScrollLeft"), Art("ScrollLeftDisabled") };
		lc.spritesScrollRight = new Sprite[] { Art("ScrollRight"), Art("ScrollRightDisabled") };
		lc.portraits = new Sprite[6];
		// Portrait i is named after champion i, its name followed by Portrait.
		for (int i = 0; i < 6; i++) lc.portraits[i] = Art(ChampionName(i) + "Portrait");

		lc.imagePortait = Img("imagePortait", canvas, "ChampionLoading");
		lc.textChampionName = Label("textChampionName", canvas);
		Label("TextChampAADamageT", canvas);
		lc.textAADamage = Label("textAADamage", canvas);
		Label("TextChampAAPoolT", canvas);
		lc.textAAPool = Label("textAAPool", canvas);
		Label("TextChampManaPoolT", canvas);
		lc.textMaxMana = Label("textMaxMana", canvas);
		Label("TextChampStartManaT", canvas);
		lc.textStartMana = Label("textStartMana", canvas);
		lc.imageSkill = new Image[3];
		lc.textSkillDesc = new Text[3];
		lc.textSkillLevel = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			lc.imageSkill[i] = Img("imageSkill" + i, canvas, "SkillIcon");
			lc.textSkillDesc[i] = Label("textSkillDesc" + i, canvas);
			lc.textSkillLevel[i] = Label("textSkillLevel" + i, canvas);
		}
		lc.skillsButtons = new GameObject[7];
		lc.textSkillPrice = new Text[7];
		lc.imageButtonUp = new GameObject[7];
		lc.imageButtonGold = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			int param = i;
			// Skill button i calls LevelUp(i) for i from 0 to 6 and holds its price text, up arrow
			// and gold coin as children.
			GameObject button = lc.skillsButtons[i] = Btn("skillsButtons" + i, canvas, () => lc.LevelUp(param)).gameObject;
			lc.textSkillPrice[i] = Label("textSkillPrice" + i, button);
			lc.imageButtonUp[i] = Img("imageButtonUp" + i, button, "ArrowUp").gameObject;
			lc.imageButtonGold[i] = Img("imageButtonGold" + i, button, "GoldCoin").gameObject;
		}
		lc.textLevel = Label("textLevel", canvas);
		lc.textGold = Label("textGold", canvas);

		lc.imageElixirFrames = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			// Frames count from 0 but elixirs from 1: frame 2 calls ShowElixir(3).
			int elixir = i + 1;
			lc.imageElixirFrames[i] = Btn("imageElixirFrames" + i, canvas, () => lc.ShowElixir(elixir)).image;
			// Replaces the sprite that Btn took from the button's name.
			lc.imageElixirFrames[i].sprite = Art("ElixirFrame");
		}
		lc.imageElixirActiveFrameSprite = Art("ElixirFrameActive");
		lc.imageElixirSprites = new Sprite[] { Art("ElixirOfIron"), Art("ElixirOfSorcery"), Art("ElixirOfWrath") };
		GameObject panel = lc.panelElixir = Go("panelElixir", canvas);
		lc.imageElixirSelected = Img("imageElixirSelected", panel, "ElixirFrame");
		lc.textElixirName = Label("textElixirName", panel);
		lc.textElixirDesc = Label("textElixirDesc", panel);
		Label("TextElixirWarning", panel);
		Label("TextElixirCost", panel);
		lc.textElixirsCost = Label("textElixirsCost", panel);
		lc.buttonActivateElixir = Labelled("ActivateButton", panel, lc.ActivateElixir);
		Labelled("CloseButton", panel, lc.HideElixir);

		Labelled("PlayButton", canvas, lc.StartGame);
		Labelled("MenuButton", canvas, lc.MainMenu);
		Labelled("ShopButton", canvas, lc.GoShop);

		lc.musicTracks = Tracks();
		lc.sfxButtonTap = Sound("ButtonTap");
		lc.sfxSkillUp = Sound("SkillUp");
		lc.sfxElixirUse = Sound("ElixirUse");
		lc.sfxChampionSelect = new AudioClip[6];
		for (int i = 0; i < 6; i++) lc.sfxChampionSelect[i] = Sound(ChampionName(i) + "Select", 1.5f);
	}

	static void Shop()
	{
		ShopController shop = Go("ShopController").AddComponent<ShopController>();
		GameObject canvas = Go("Canvas");
		shop.textGold = Label("textGold", canvas);
		// BuyGold1Button to BuyGold3Button call BuyGold(1) to BuyGold(3).
		for (int n = 1; n <= 3; n++)
		{
			int pack = n;
			Labelled("BuyGold" + n + "Button", canvas, () => shop.BuyGold(pack));
		}
		shop.infoText = new GameObject[6];
		shop.textChampionsLevel = new Text[6];
		shop.textChampionsCost = new Text[6];
		shop.textChampionsOwned = new GameObject[6];
		shop.buttonChampionsBuy = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// Indices count from 0 but names from 1: i 0 gives TextOwned1 and BuyChamp1Button,
			// which calls BuyChampion(0).
			int id = i;
			Img("ShopPortrait" + i, canvas, ChampionName(i) + "Portrait");
			shop.infoText[i] = Go("infoText" + i, canvas);
			shop.textChampionsLevel[i] = Label("textChampionsLevel" + i, shop.infoText[i]);
			shop.textChampionsCost[i] = Label("textChampionsCost" + i, shop.infoText[i]);
			shop.textChampionsOwned[i] = Label("TextOwned" + (i + 1), canvas).gameObject;
			shop.buttonChampionsBuy[i] = Labelled("BuyChamp" + (i + 1) + "Button", canvas, () => shop.BuyChampion(id)).gameObject;
		}
		// TextComingSoon7 to TextComingSoon9 follow the six champion slots.
		for (int n = 7; n <= 9; n++) Label("TextComingSoon" + n, canvas);
		Labelled("ReturnButton", canvas, shop.Return);
		shop.musicTracks = Tracks();
		shop.sfxButtonTap = Sound("ButtonTap");
	}

	/// <summary>The skill whose animation each of the 14 animation prefabs shows.</summary>
	static readonly int[] animationSkills = { 1, 3, 4, 5, 6, 7, 9, 10, 11, 12, 13, 14, 15, 18 };

	static string SkillName(int skill)
	{
		// Skill numbers 1 to 18 fill a three-column table row by row: skill 5 is row 1, column 1,
		// and skill 18 is row 5, column 2; the table of ChampionData(0) is read.
		return new ChampionData(0).championsSkills[(skill - 1) / 3, (skill - 1) % 3];
	}

	static void Battle()
	{
		GameObject cameraObject = Go("Main Camera");
		// The camera sits 10 units back on z with an orthographic half-height of 5.5.
		cameraObject.transform.position = new Vector3(0f, 0f, -10f);
		cameraObject.AddComponent<Camera>().orthographicSize = 5.5f;

		MainController mc = Go("Controller").AddComponent<MainController>();

		// Prefabs: kept under an inactive holder, so that only their clones take part in the game.
		GameObject prefabs = Go("Prefabs", null, false);
		// Under the inactive holder the item and its children get no frames and Find skips them; a
		// clone made with Instantiate has no parent and keeps each object's own active flag, so
		// the clone runs.
		GameObject item = mc.itemPrefab = Go("Item", prefabs);
		item.AddComponent<SpriteRenderer>();
		item.AddComponent<ItemBehaviour>();
		// HPBar21 is the last of the 22 states HPBar0 to HPBar21 set below.
		Go("HPBar", item).AddComponent<SpriteRenderer>().sprite = Art("HPBar21");
		// The frames and flares start inactive on every clone.
		Go("frameRed", item, false).AddComponent<SpriteRenderer>().sprite = Art("FrameRed");
		Go("frameBlue", item, false).AddComponent<SpriteRenderer>().sprite = Art("FrameBlue");
		Go("FlareRed", item, false).AddComponent<ParticleSystem>();
		Go("FlareBlue", item, false).AddComponent<ParticleSystem>();
		mc.animationPrefabs = new GameObject[animationSkills.Length];
		for (int k = 0; k < animationSkills.Length; k++)
		{
			// Each animation prefab is named and drawn after its skill.
			GameObject anim = mc.animationPrefabs[k] = Go(SkillName(animationSkills[k]), prefabs);
			anim.AddComponent<SpriteRenderer>().sprite = Art(SkillName(animationSkills[k]));
			Go("Particles", anim).AddComponent<ParticleSystem>().Play();
		}

		mc.sprites = new Sprite[8];
		// Indices 0 to 3 give Attack0 to Attack3 and 4 to 7 give Mana4 to Mana7, so each name
		// carries its index.
		for (int i = 0; i < 8; i++) mc.sprites[i] = Art(i <= 3 ? "Attack" + i : "Mana" + i);
		mc.spritesMinions = new Sprite[] { Art("Minion"), Art("SuperMinion"), Art("SiegeMinion") };
		mc.spritesHPBarStates = Arts("HPBar", 22);
		mc.buttonFrames = new Sprite[] { Art("SkillFrame"), Art("SkillFrameSelected") };
		// No panels to adjust in this scene.
		mc.UIPanelsToAdjust = new GameObject[0];

		GameObject canvas = Go("Canvas");
		mc.towerImageObject = Img("towerImageObject", canvas, "Tower");
		// The tower durability shows 10 before any script changes it.
		mc.textTowerDurability = Label("textTowerDurability", canvas, "10");
		mc.textTask = Label("textTask", canvas);
		// The icon starts inactive, and its two frame images, as its children, stay hidden with
		// it.
		mc.itemsToCollectIcon = Img("itemsToCollectIcon", canvas, "ItemToCollect", false);
		Img("ImageItemToCollectFrameBlue", mc.itemsToCollectIcon.gameObject, "FrameBlue");
		Img("ImageItemToCollectFrameRed", mc.itemsToCollectIcon.gameObject, "FrameRed");
		mc.textTurn = Label("textTurn", canvas);
		mc.championPortrait = Btn("championPortrait", canvas, mc.ProcessPause).gameObject;
		mc.textAttack = Label("textAttack", canvas);
		mc.textMana = Label("textMana", canvas);
		mc.buttonSkill = new Button[4];
		mc.imageButtonFrames = new Image[4];
		mc.skillsCDs = new Text[3];
		mc.skillsMPs = new Text[3];
		for (int i = 0; i < 4; i++)
		{
			// Button 0 is the attack and has no cooldown or mana labels; buttons 1 to 3 put theirs
			// at index i-1, so buttonSkill3 holds skillsCDs2.
			int skill = i;
			Button b = mc.buttonSkill[i] = Btn("buttonSkill" + i, canvas, () => mc.SelectSkill(skill));
			b.image.sprite = Art(i == 0 ? "Attack" : "SkillIcon");
			mc.imageButtonFrames[i] = Img("imageButtonFrames" + i, b.gameObject, "SkillFrame");
			if (i == 0) continue;
			mc.skillsCDs[i - 1] = Label("skillsCDs" + (i - 1), b.gameObject);
			mc.skillsMPs[i - 1] = Label("skillsMPs" + (i - 1), b.gameObject);
		}

		GameObject results = mc.panelResults = Go("panelResults", canvas);
		// Index 0 holds the victory banner and index 1 the defeat banner.
		mc.resultImage = new GameObject[] { Img("resultImage0", results, "VictoryBanner").gameObject, Img("resultImage1", results, "DefeatBanner").gameObject };
		SceneTexts texts = new SceneTexts();
		mc.TextVictory = new GameObject[3];
		mc.TextDefeat = new GameObject[3];
		// One victory and one defeat text for each language index 0 to 2, all inactive, taken from
		// the VICTORY and DEFEAT entries of a new SceneTexts.
		for (int lang = 0; lang < 3; lang++)
		{
			mc.TextVictory[lang] = Label("TextVictory" + lang, results, texts.texts["VICTORY"][lang], false).gameObject;
			mc.TextDefeat[lang] = Label("TextDefeat" + lang, results, texts.texts["DEFEAT"][lang], false).gameObject;
		}
		mc.textGold = Label("textGold", results);
		mc.textFlawless = Label("TextFlawless", results);
		// Its click goes to ExitLevel.
		Labelled("EndContinueButton", results, mc.ExitLevel);

		GameObject exit = mc.panelExit = Go("panelExit", canvas);
		Labelled("ContinueButton", exit, mc.ProcessPause);
		Labelled("ReturnButton", exit, mc.ReturnToLeveling);
		Labelled("ExitButton", exit, mc.ExitGame);

		mc.panelHelp = Go("panelHelp", canvas);
		mc.textHelp = Label("textHelp", mc.panelHelp);
		mc.helpPanels = new GameObject[5];
		// Help1 to Help5 start inactive; Help3 alone has a second text, and every Continue button
		// calls CloseHelp.
		for (int n = 1; n <= 5; n++)
		{
			GameObject help = mc.helpPanels[n - 1] = Go("Help" + n, canvas, false);
			Label("TextHelp" + n + "Title", help);
			Label("TextHelp" + n + "Text", help);
			if (n == 3) Label("TextHelp3Text2", help);
			Labelled("Help" + n + "Continue", help, mc.CloseHelp);
		}

		mc.musicTracks = Tracks();
		mc.sfxButtonTap = Sound("ButtonTap");
		mc.musicVictory = Sound("Victory", 5f);
		mc.musicDefeat = Sound("Defeat", 5f);
		mc.sfxItemsSwap = Sound("ItemsSwap");
		mc.sfxMinionAAHit = Sound("MinionAAHit");
		mc.sfxTowerDamage = Sound("TowerDamage");
		mc.sfxItemsMatch = Sound("ItemsMatch");
		mc.sfxItemsFall = Sound("ItemsFall");
		mc.sfxMinionDestroyed = Sound("MinionDestroyed");
		mc.sfxMinionsMove = Sound("MinionsMove");
		mc.sfxMinionUpgrade = Sound("MinionUpgrade");
		mc.sfxChampionsSkills = new AudioClip[18];
		// Skill sound s-1 is named by SkillName(s) and lasts 1 s, for all 18 skills, while the
		// animations cover only 14.
		for (int s = 1; s <= 18; s++) mc.sfxChampionsSkills[s - 1] = Sound(SkillName(s), 1f);
	}

	static void DM()
	{
		Go("Main Camera").AddComponent<Camera>();
		DMGameManager gm = Go("GameManager").AddComponent<DMGameManager>();
		DMScoreManager score = Go("ScoreManager").AddComponent<DMScoreManager>();
		gm.menuCanvas = Go("MenuCanvas");
		Labelled("StartGame", gm.menuCanvas, gm.StartGame, "Start Game");
		// The game canvas starts inactive, so its buttons cannot be found or clicked until
		// something activates it; the menu canvas is active.
		gm.gameCanvas = Go("GameCanvas", null, false);
		score.scoreText = Label("ScoreText", gm.gameCanvas);
		Labelled("IncreaseScore", gm.gameCanvas, score.IncreaseScore, "+1");
		Labelled("ClearScore", gm.gameCanvas, score.ClearScore, "Clear");
		Labelled("BackToMenu", gm.gameCanvas, gm.BackToMenu, "Back To Menu");

		GameObject coin = Go("Coin");
		// The coin starts 5 units right of the origin, the ground 3 below it and the dead zone at
		// x -20.
		coin.transform.position = new Vector3(5f, 0f, 0f);
		coin.AddComponent<SpriteRenderer>().sprite = Art("Coin");
		coin.AddComponent<DMMoveObject>();
		coin.AddComponent<DMMarkerCoin>();
		coin.AddComponent<SpriteOutline>().color = new Color(1f, 0.84f, 0f);
		GameObject ground = Go("Ground");
		ground.transform.position = new Vector3(0f, -3f, 0f);
		ground.AddComponent<SpriteRenderer>().sprite = Art("Ground");
		ground.AddComponent<DMMarkerGround>();
		GameObject deadZone = Go("DeadZone");
		deadZone.transform.position = new Vector3(-20f, 0f, 0f);
		deadZone.AddComponent<SpriteRenderer>().sprite = Art("DeadZone");
		deadZone.AddComponent<DMMarkerDeadZone>();
	}

	static void GADemo00()
	{
		Go("Main Camera").AddComponent<Camera>();
		Go("GUIAnimSystemFREE").AddComponent<GUIAnimSystemFREE>();
		GameObject canvas = Go("Canvas");
		// The panel is an Image with a child title text.
		GameObject panel = Img("Panel (Middle Center)", canvas, "Panel").gameObject;
		Label("TextTitle", panel, "GUI Animator FREE");
		Go("GA_FREE_Demo00").AddComponent<GA_FREE_Demo00>();
	}
}
