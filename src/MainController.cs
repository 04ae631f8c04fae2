/*
 * Runs one battle of a match-three board: swapping two cells makes lines that charge attack and
 * mana, while minion cells step down their columns each turn toward a tower at row 1. Update
 * drives a state machine held in actionState: input and skills at 0, item movement at 1 and 5,
 * match check at 2, fade-out at 3, removal and refill at 4, minion steps at 6, field and over-time
 * damage at 7 and end-of-turn upkeep at 8. Each handler returns at once unless its own state is
 * current, so one frame can pass through several states. All handlers share the items grid, in
 * which rows 1 to 9 are on screen and rows 10 to 20 wait above as the supply for falls and spawns.
 * Start must run before the first Update because it loads the save, seeds the random generator
 * from the level and fills the grid; the outcome is checked only while the board is idle at state
 * 0, after which results are saved and gameState becomes 0.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//скрипт для сцены основного игрового процесса

public enum Swipe {Tap, Up, Down, Left, Right, None};

/// <summary>
/// SelectSkill, CloseHelp, ExitLevel and ExitGame are not called from within the class and are
/// entered from outside it; all other work is started from Start and Update.
/// </summary>
public class MainController : MonoBehaviour {

	//графические объекты
	public GameObject itemPrefab;
	/// <summary>
	/// Scratch reference reassigned by CreateNewItem on every call, so after a fill it holds only
	/// the last object instantiated.
	/// </summary>
	public GameObject itemInstance;
	/// <summary>
	/// Gem sprites indexed by item type, which CreateNewItem draws from 0 to itemsNumber - 1, so at
	/// least eight are read.
	/// </summary>
	public Sprite[] sprites;
	/// <summary>
	/// Index 0 is the ordinary minion sprite, 1 the super or upgraded minion and 2 the siege
	/// minion.
	/// </summary>
	public Sprite[] spritesMinions;
	/// <summary>
	/// Indexed by hpBarStep in UpdateMinionsVisualHPandEffects, which ranges from 0 to 21, so 22
	/// sprites are read; index 0 also serves cells with no health left.
	/// </summary>
	public Sprite[] spritesHPBarStates;
	/// <summary>
	/// Index 0 is the basic attack button and 1 to 3 the champion's skills, while skillsCDs and
	/// skillsMPs are indexed 0 to 2 for the same three skills.
	/// </summary>
	public Button[] buttonSkill;
    public Text[] skillsCDs;
    public Text[] skillsMPs;
	/// <summary>
	/// Index 0 is shown on victory and index 1 on defeat by CheckLevelEnd.
	/// </summary>
	public GameObject[] resultImage;
	/// <summary>
	/// buttonFrames[0] is the plain frame and [1] the highlight; imageButtonFrames holds four
	/// frames, one per entry of buttonSkill.
	/// </summary>
	public Sprite[] buttonFrames;
    public Image[] imageButtonFrames;
    public GameObject[] UIPanelsToAdjust;

	//для обработки тапов и свайпов
	private Vector2 firstPressPos, secondPressPos, currentSwipe;
	/// <summary>
	/// Static, so the last gesture outlives this component; DetectInput writes it and both
	/// SelectItem and ProcessUserAction read it in the same frame.
	/// </summary>
	private static Swipe swipeDirection;
	/// <summary>
	/// Measured in screen pixels between press and release; anything shorter counts as Swipe.Tap.
	/// </summary>
	private float minSwipeLength = 5f;

	//информация по объектам-кристаллам
	public Item[,] items = new Item[101, 11];
	/// <summary>
	/// The grid is addressed items[row, column] from 1, with row 1 at the bottom next to the tower;
	/// 20 rows by 7 columns are filled, 9 rows are visible, and the 101 by 11 array leaves index 0
	/// and the upper rows unused.
	/// </summary>
	private int currentBotLine = 1, allLinesNumberY = 20, screenLinesNumberY = 9, screenLinesNumberX = 7;
	/// <summary>
	/// itemId grows by one for every Item created, so each gets a distinct id; totalItemsMatched
	/// sums matchCount over the whole level for the defeat gold rule.
	/// </summary>
	private int objectType, itemId, totalItemsMatched;
	/// <summary>
	/// Counts cells flagged for removal in the current chain; DamageMinion and a minion reaching
	/// the tower also raise it so a removal pass runs without gem lines, and ProcessItemsRemove
	/// sets it back to 0.
	/// </summary>
	public int matchCount;
	/// <summary>
	/// initialPoint is the world position of cell (1,1); worldPoint holds the last press converted
	/// from screen space.
	/// </summary>
	private Vector3 initialPoint = new Vector3(-2.798f, -2.24f), worldPoint;//output
	/// <summary>
	/// Cells are laid out 0.93 apart, this value plus 0.03, while GetCellByCoords divides by this
	/// value alone and corrects afterwards.
	/// </summary>
	private float itemOffset = 0.9f; //output
	private int[,] lastSelectedItem = new int[1, 2];

	//для анимаций
	public int actionState;//0-wait for input, 1-movement, 2-check match, 3-remove matched items, 4-new move availability check/shuffle 5-remove items that came out of bounds
	/// <summary>
	/// Only a swap in SelectItem sets it to 1; a chain started by a skill kill reaches state 6 with
	/// 0 and returns to input, so using skills does not spend a turn.
	/// </summary>
	public int turnState; //0-end of turn, 1-turn start
	/// <summary>
	/// step is the movement speed in world units per second; removeAnimationStart of 0 means the
	/// fade has not begun.
	/// </summary>
	private float step = 5f, removeAnimationStart = 0, removeAnimationDuration = 0.5f;

	//игровое состояние
	private int gameState; //0 - level cleared/failed, 1 - level in in progress, 2 - pause
    /// <summary>
    /// Raised once per turn in TurnEndRoutine and shown by UpdateStats; on level 1 it also decides
    /// when help panels appear.
    /// </summary>
    public int turnCount = 1;
    /// <summary>
    /// Index of the next help panel, 0 to 4, raised only by CloseHelp.
    /// </summary>
    private int helpStatus;
    public GameObject championPortrait;

	//служебные переменные, ини
	private int itemsNumber = 8;
	/// <summary>
	/// minionsSpawnChance is a percentage per roll; minionsAtStart falls by one on each successful
	/// minion roll, and while it is positive visible rows get 10 points more.
	/// </summary>
	private int minionsSpawnChance = 10, minionsAtStart = 2;
	private Sprite spriteCurrent;
	/// <summary>
	/// Lies outside the gem range 0 to 7, so a minion never lines up with gems; only runs of
	/// minions with equal minionType match each other.
	/// </summary>
	private int minionItemType = 100;
	private float minionDamage = 1f;
	public Text textTurn, textTowerDurability, textTask, textAttack, textMana;
	public GameObject panelResults, panelExit;
	public Text textGold, textFlawless;
	public GameObject panelHelp;
	public Text textHelp;
	public GameObject[] helpPanels;
    public GameObject[] TextVictory;
	public GameObject[] TextDefeat;

	//игровые данные
	private float attackCharge, towerDurability, towerDurabilityMax;
	/// <summary>
	/// Remaining kills for the kill-count goal; every minion death lowers it, clamped at 0,
	/// whatever the level type.
	/// </summary>
	public int minionsLeft;
	private int minionsKilled;
	/// <summary>
	/// Keeps minions to one step per turn: state 6 is reached again after every removal chain in
	/// the turn, and this flag sends those later visits straight on to state 7.
	/// </summary>
	private bool minionMoveDone;
	/// <summary>
	/// levelType picks the win condition checked in CheckLevelEnd; turnsToDefend counts down once
	/// per turn in survival levels.
	/// </summary>
	private int levelType, turnsToDefend;
	/// <summary>
	/// megaMinionsLeft becomes 1 as soon as a siege minion is made, which stops CreateNewItem from
	/// making another.
	/// </summary>
	private int megaMinionsLeft, megaMinionsKilled;
	private int superMinionsSpawned, superMinionsKilled;
	/// <summary>
	/// Last decimal digit of the level number, which Start maps to a level type.
	/// </summary>
	private int levelCurrentEndSign = 1;
	/// <summary>
	/// Target count and gem type for collection levels; itemsToCollectNumber falls as gems of that
	/// type are matched.
	/// </summary>
	private int itemsToCollectNumber, itemsToCollectType;
	private Sprite itemsToCollectSprite;
	public Image itemsToCollectIcon;

	//объект, по которому стучит миньон
	public Image towerImageObject;
	/// <summary>
	/// 0 while the tower is not flashing; otherwise the Time.time at which the flash stops.
	/// </summary>
	private float towerDamageAnimationTime;

	//для анимаций действий нажатий скиллов
	public GameObject[] animationPrefabs;
	/// <summary>
	/// Slot index equals activeSkillLocal: 0 for the basic attack and 1 to 3 for skills, so each
	/// skill button drives its own slot; ProcessActionAnimation and AnimationsInProgress look only
	/// at slots 1 to 3.
	/// </summary>
	public Animation[] animations = new Animation[4];
	public int activeAnimations;
	/// <summary>
	/// Replaced by ten bolt objects each time skill 15 is cast; ProcessActionAnimation moves them.
	/// </summary>
	public GameObject[] auxAnimationObjects;

	//таймер для всковерканий объектов
	private float innerTimer;

	//информация о нажатых скиллах
	private int activeSkillGlobal, activeSkillLocal;
	/// <summary>
	/// Each row describes one target as row, column, damage and a flag; row 0 also carries the cell
	/// tapped on the board, and a row or column of 0 there means no cell has been chosen yet.
	/// </summary>
	private int[,] activeSkillParams = new int[25, 4];
    private int activeSkillTargetsNumber;

	//массив для точек поля, может быть на них какой-либо эффект
	private FieldPoint[,] fieldPoints = new FieldPoint[11, 9];

	//информация о чемпионах
	public int championsNumber;
	/// <summary>
	/// Keyed by champion index from 0 to championsNumber - 1 and rebuilt in every Start.
	/// </summary>
	public Hashtable allChampionsData = new Hashtable();
	/// <summary>
	/// Per-champion tables read by champion and skill index: skill sprite names, cooldowns, mana
	/// costs, damage by level and whether a skill needs a target.
	/// </summary>
	public ChampionData activeChampionData;
	/// <summary>
	/// Taken from the save; it carries the player's current mana, attack pool, cooldowns, skill
	/// levels and parameter levels.
	/// </summary>
	public ChampionInfo activeChampionInfo;

	//звуки и музыка
	public AudioClip[] musicTracks;
	public AudioClip sfxButtonTap, musicVictory, musicDefeat;
	public AudioClip sfxItemsSwap, sfxMinionAAHit, sfxTowerDamage, sfxItemsMatch, sfxItemsFall, sfxMinionDestroyed, sfxMinionsMove, sfxMinionUpgrade;
	/// <summary>
	/// Indexed by activeSkillGlobal - 1, one clip for each skill number.
	/// </summary>
	public AudioClip[] sfxChampionsSkills;

	//данные о состоянии игры
	public PlayerData gameSaveData;
    /// <summary>
    /// Load in Start supplies the save object; Save is called once, when the level ends.
    /// </summary>
    public ProcessDataStorage processDataStorage = new ProcessDataStorage();

	//данные об используемом языке
	Translations translations;

	/// <summary>
	/// Runs before Start, so translations is ready when Start reads the language. The keys in lit
	/// and the texts in litText are paired by index and passed together to TranslateAll, so both
	/// arrays must keep the same length and order.
	/// </summary>
	void Awake() {
		//записываем литералы, которе затем будут использоваться в игре
		string[] lit = new string[21] {
			"TextHelp1Title","TextHelp2Title","TextHelp3Title","TextHelp4Title","TextHelp5Title","TextHelp1Continue",
			"TextHelp2Continue","TextHelp3Continue","TextHelp4Continue","TextHelp5Continue","TextHelp1Text","TextHelp2Text","TextHelp3Text",
			"TextHelp3Text2","TextHelp4Text","TextHelp5Text","TextContinueButton","TextReturnButton","TextExitButton","TextEndContinueButton","TextFlawless"};
		string[] litText = new string[21] {
			"Help","Help","Help","Help","Help","Continue","Continue","Continue","Continue","Continue", "Swap ANY two items to make lines of 3 or more of same type.",
			"Complete lines of items gives you a mana or an attack resource.","Attack x3","Mana","Stop minions before they get to the wall! Destroy them with champion skills and attacks.","Tap on champion portrait to open MENU.","Continue",
			"Return","Exit","Continue","Perfect!"};

		//инициализируем класс для перевода
		translations = new Translations ();

		//получаем тексты
		translations.TranslateAll (lit, litText);
	}

    /// <summary>
    /// Sets up the level from the save: chooses the level type and goal from the level number,
    /// builds all 20 rows of every column, loads the active champion's skill icons and portrait,
    /// applies any elixir, fits the camera and shifts the collection icon. The random generator is
    /// seeded before the board is built, so the same level with the same save seed yields the same
    /// starting board.
    /// </summary>
    private void Start () {

		// Horizontal shift for the collection icon, built up further down by language and by the
		// length of the level number.
		float iconOffset = 0f;
        
        //инициализируем значения игровых данных
        gameSaveData = processDataStorage.Load(); //CLOUD
        // Durability starts at 10; the colour table in ProcessMinionsMovement covers the whole
        // values from 9 down to 0.
        towerDurabilityMax = 10f;
        towerDurability = towerDurabilityMax;
		// Default kill-count goal; the switch below replaces it for some end digits.
		levelType = 1; //1 - Kill X minions, 2 - Survive X turns, 3 - Kill 3 super minions, 4 - Kill 3 siege minion, 5 - Collect X item
		// Seeded with currentLevel times gameSeed, so a replay of the same level with the same
		// save draws the same sequence.
		UnityEngine.Random.InitState (gameSaveData.currentLevel * gameSaveData.gameSeed); //выставляем рандом в зависимоти от текущего уровня

		//определяем тип уровня
		if (gameSaveData.currentLevel < 10) {
			// Reduces the level number to its last digit: for 47 the second branch gives 7, for
			// 153 the third gives 53 % 10 = 3, and numbers of 10000 or more keep the initial 1.
			levelCurrentEndSign = gameSaveData.currentLevel;
		} else if (gameSaveData.currentLevel < 100) {
			levelCurrentEndSign = gameSaveData.currentLevel % 10;
		} else if (gameSaveData.currentLevel < 1000) {
			levelCurrentEndSign = (gameSaveData.currentLevel % 100) % 10;
		} else if (gameSaveData.currentLevel < 10000) {
			levelCurrentEndSign = ((gameSaveData.currentLevel % 1000) % 100) % 10;
		}
		// End digits 2 and 8 give survival, 4 and 7 collection, 5 super minions and 0 a siege
		// minion; 1, 3, 6 and 9 keep the kill-count goal.
		switch (levelCurrentEndSign) {
		case 2:
		case 8:
			levelType = 2;
			break;
		case 4:
		case 7:
			levelType = 5;
			//определяем параметры уровня
			itemsToCollectType = UnityEngine.Random.Range (0, itemsNumber);
			itemsToCollectSprite = sprites [itemsToCollectType];
			// Three plus one per 40 levels: level 81 gives 3 + 80 / 40 = 5; the cap is 7 * 2 - 5 =
			// 9, first reached at level 241.
			itemsToCollectNumber = 3 + Mathf.FloorToInt ((gameSaveData.currentLevel - 1) / 40);
			if (itemsToCollectNumber > (screenLinesNumberX * 2 - 5)) {
				itemsToCollectNumber = (screenLinesNumberX * 2 - 5);
			}
			//рисуем иконку
			itemsToCollectIcon.sprite = itemsToCollectSprite;
			int frameBlueRed;
			// Types 0 to 3 keep the red frame and 4 to 7 the blue one; the other frame child is
			// hidden.
			if (itemsToCollectType <= 3) {
				frameBlueRed = 1; //красной
			} else {
				frameBlueRed = 2; //голубой
			}
			GameObject imageFrameBlue = ServiceFuncs.getChildGameObject (itemsToCollectIcon.gameObject, "ImageItemToCollectFrameBlue");
			GameObject imageFrameRed = ServiceFuncs.getChildGameObject (itemsToCollectIcon.gameObject, "ImageItemToCollectFrameRed");
			if (frameBlueRed == 1) {
				imageFrameBlue.SetActive (false);
			} else {
				imageFrameRed.SetActive (false);
			}
			itemsToCollectIcon.gameObject.SetActive (true);
			break;
		case 5:
			levelType = 3;
			break;
		case 0:
			levelType = 4;
			break;
		}
		// Levels 1 to 3 always use the kill-count goal whatever their end digit.
		if(gameSaveData.currentLevel <= 3) {
			levelType = 1;
		}

		//инициализируем миньонов на первом уровне
		minionsLeft = 8 + Mathf.FloorToInt((gameSaveData.currentLevel - 1) / 35);
		// The first three levels override the formula with 3, 5 and 7 minions.
		if (gameSaveData.currentLevel == 1) {
			minionsLeft = 3;
		}
		if (gameSaveData.currentLevel == 2) {
			minionsLeft = 5;
		}
		if (gameSaveData.currentLevel == 3) {
			minionsLeft = 7;
		}
		if (minionsLeft > 17) {
			minionsLeft = 17;
		}
		minionsKilled = 0;
		megaMinionsLeft = 0;
		megaMinionsKilled = 0;
		superMinionsSpawned = 0;
		superMinionsKilled = 0;

		//инициализируем для режима удержания
		turnsToDefend = 9 + Mathf.FloorToInt((gameSaveData.currentLevel - 1) / 30);
        // Nine plus one per 30 levels, level 61 giving 11, capped at 25.
        if (turnsToDefend > 25) turnsToDefend = 25;

        //заполняем столбики кристаллами
        for (int i = 1; i <= screenLinesNumberX; i++) {
            // Filled column by column from row 1 upward, so when CreateNewItem calls isLineMatch
            // the two cells below and the two to the left already exist.
            for (int j = 1; j <= allLinesNumberY; j++) {
                items[j, i] = CreateNewItem(j, i);
            }
        }

        //выключаем панели результатов, выхода и помощи
        panelResults.SetActive (false);
		panelExit.SetActive (false);
        panelHelp.SetActive(false);

        //инициализируем чемпионов
        championsNumber = gameSaveData.totalChampionsNumber;
		// Builds a ChampionData for every champion index, though only the active one is read
		// below.
		for (int k = 0; k < championsNumber; k++) {
            allChampionsData[k] = new ChampionData(k);
        }

		//здесь читаем скилы активного чемиона
        activeChampionInfo = (ChampionInfo)gameSaveData.champions[gameSaveData.activeChampionId];
        activeChampionData = (ChampionData)allChampionsData[gameSaveData.activeChampionId];

        //выставляем иконки для скилов
        for (int i = 0; i < 3; i++)
        {
            // Icons load from Resources at Champions/<champion name>/<skill sprite name>; skills 0
            // to 2 go to buttons 1 to 3 because button 0 is the basic attack.
            Sprite sprite = Resources.Load("Champions/" + activeChampionData.name + "/" + activeChampionData.championsSkills[activeChampionData.id, i], typeof(Sprite)) as Sprite;
            buttonSkill[i + 1].image.sprite = sprite;
        }

		//выставляем портрет чемпиона
		Sprite spritePortrait = Resources.Load("Champions/" + activeChampionData.name + "/" + activeChampionData.name, typeof(Sprite)) as Sprite;
		championPortrait.GetComponent<Image>().sprite = spritePortrait;

		//выставляем начальное кол-во маны
		activeChampionInfo.manaCurrent = activeChampionInfo.manaStart;

		//вычищаем анимации
		AnimationsClear();

		//выставляем состояние игра
		gameState = 1;

		//выставляем камеру
		SetCamera();

		//смотрим, есть ли какие-либо эликсиры
		if (gameSaveData.activeElixir == 1) {
			//выставляем начальные запасы маны второму
			activeChampionInfo.manaCurrent = activeChampionInfo.manaMax;
			// Elixir 1 fills mana to its maximum and attack charge to its pool, overriding the
			// starting mana set earlier in this method.
			attackCharge = activeChampionInfo.aaPool;
		}
		// Elixir 2 lowers each skill's cooldown and mana cost by 1 on the activeChampionData built
		// in this Start.
		if(gameSaveData.activeElixir == 2) {
			//снижаем кулдаун
			for(int i = 0; i < 3; i++) {
				activeChampionData.skillsCD[i] -= 1;
				activeChampionData.skillsMP[i] -= 1;
			}
		}

		//выставляем смещение иконки сбора объектов для разных языков
		if (translations.GetLanguage () == 0) {
			// Language 0 adds 0.5 and language 1 adds 1.5, then each extra digit of the level
			// number adds 0.2; language 1 on level 150 gives 1.5 + 0.2 + 0.2 = 1.9.
			iconOffset += 0.5f;
		}
		if (translations.GetLanguage () == 1) {
			iconOffset += 1.5f;
		}
		if(gameSaveData.currentLevel > 9) {
			iconOffset += 0.2f;
		}
		if(gameSaveData.currentLevel > 99) {
			iconOffset += 0.2f;
		}
		if(gameSaveData.currentLevel > 999) {
			iconOffset += 0.2f;
		}
		// Only x changes; the icon is moved even on levels where it stays hidden.
		itemsToCollectIcon.gameObject.transform.position = new Vector3(itemsToCollectIcon.gameObject.transform.position.x + iconOffset, itemsToCollectIcon.gameObject.transform.position.y, itemsToCollectIcon.gameObject.transform.position.z);

        // Effects play at 0.3 volume in this scene when sounds are on.
        if (gameSaveData.soundsOn && SoundManager.instance != null)
        {
            SoundManager.instance.efxSource.volume = 0.3f;
        }
	}

	/// <summary>
	/// Each frame checks the pause keys, reads input only at state 0, then calls every state
	/// handler in a fixed order. Because each handler tests actionState on entry and may set the
	/// next state, a later handler in the list can act in the same frame, for example
	/// ProcessItemsRemove setting 5 and ProcessItemsMovement starting at once.
	/// </summary>
	void Update () {

        //пауза по системной кнопке
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            // Pause is refused once the level has ended at gameState 0; the return skips the rest
            // of the frame.
            if (gameState != 0)
            {
                ProcessPause();
                return;
            }
        }
        
		// Board input is read only while the machine waits at state 0.
		if (actionState == 0) {
			if (DetectInput()) {
				//получаем координаты тапа
				worldPoint = Camera.main.ScreenToWorldPoint (firstPressPos);
				worldPoint.Set (worldPoint.x, worldPoint.y, 0f);

				//возвращаем номер итема из входных координат
				int[] selection = GetCellByCoords (worldPoint);

				//вызов функции проверки и сдвига итемов
				SelectItem (selection [0], selection [1]);
			}
		}

		//обработка выделенного итема
		ProcessActionAnimation ();

		//анимация исчезновения сматченных объектов:  actionState = 3
		ProcessItemsRemoveAnimation ();

		//удаление сматченных елементов, смещение оставшихся объектов:  actionState = 4
		ProcessItemsRemove ();

		//анимация смещения итемов на экране: actionState = 1, actionState = 5
		ProcessItemsMovement ();

		//движение миньонов, если ход закончился: actionState = 6
		ProcessMinionsMovement ();

		//обработка Area of effect и Damage over Time: actionState = 7
		ProcessAOEandDOT ();

		//рутина окончания хода, проход по обновлению анимаций и макетов: actionState = 8
		TurnEndRoutine ();

		//обновление информации: actionState = 0
		UpdateStats ();

		//проверка на наличие match-элементов:   actionState = 2
		CheckCompleteLines ();

		//проверка на завершение уровня
		CheckLevelEnd();

		//дёргающиеся объекты
		ShakeObjects();

		//анимация башни при ударе по ней
		AnimateTowerDamage ();

		//отдельно для первого уровня помощь, в виде окошек с текстом
		if(gameSaveData.currentLevel == 1) {
			// Shows panel helpStatus on turns 1, 3, 5, 7 and 9 of level 1; the condition stays
			// true every frame until CloseHelp raises helpStatus.
			if((turnCount == 1 && helpStatus == 0) || (turnCount == 3 && helpStatus == 1) || (turnCount == 5 && helpStatus == 2) || (turnCount == 7 && helpStatus == 3) || (turnCount == 9 && helpStatus == 4)) {
				ShowHelp ();
			}
		}

		//музыка
		if (gameSaveData.musicOn && SoundManager.instance != null && !SoundManager.instance.musicSource.isPlaying) {
			//циклически проигрываем домашнюю мелодию
			int trackNumber = UnityEngine.Random.Range(0, musicTracks.Length);
            // When no music is playing a random track is picked, so tracks follow one another in
            // random order.
            SoundManager.instance.PlaySingle(1, musicTracks[trackNumber], 1f);
		}
	}

	/// <summary>
	/// Returns true when the two cells below or the two cells to the left already hold the given
	/// type, which would complete a line of three. x is the column and y the row. Rows 1 and 2 skip
	/// the downward test and columns 1 and 2 the sideways one, so no index below 1 is read.
	/// </summary>
	public bool isLineMatch(int x, int y, int type) {
		if (y > 2) {
			if (items [y-1, x].itemType == type && items [y-2, x].itemType == type) {
				return true;
			}
		}
		if (x > 2) {
			if (items [y, x-1].itemType == type && items [y, x-2].itemType == type) {
				return true;
			}
		}
		return false;
	}
		
	//по-новой получаем номер итема из входных координат
	private int[] GetCellByCoords(Vector3 coords) {
		int[] cellDimension = new int[2];
		// Converts a world point to (column, row). For cell (1,1) at initialPoint: 0 + 0.45 + 1.06
		// = 1.51, minus 1.51 / 35 gives 1.47, floored to 1. For column 7, 5.58 / 0.9 + 1.51 =
		// 7.71, minus 0.22 gives 7.49, floored to 7. The 1/35 reduction is close to the ratio of
		// 0.9 to the 0.93 spacing. Points off the board give values outside 1 to 7 and 1 to 9,
		// which SelectItem rejects.
		float offsetX = (coords.x - initialPoint.x) / itemOffset + itemOffset / 2 + 1.06f;
		float offsetY = (coords.y - initialPoint.y) / itemOffset + itemOffset / 2 + 1.06f;
		offsetX -= offsetX / 35;
		offsetY -= offsetY / 35;
		cellDimension [0] = Mathf.FloorToInt (offsetX);
		cellDimension [1] = Mathf.FloorToInt (offsetY);
		return cellDimension;
	}

	//возращаем координаты по ячейкам
	private Vector3 GetCoordsOfCell(int i, int j) {
		// Inverse of GetCellByCoords for cell centres: i is the column, j the row, and cells are
		// 0.93 apart, so (2,1) lies 0.93 right of initialPoint.
		return new Vector3 (initialPoint.x + (itemOffset + 0.03f) * (i - 1), initialPoint.y + (itemOffset + 0.03f) * (j - 1), 0f);
	}

	//пересаживаем кристаллы в игровые ячейки - переписываем массив items по координатам
	private void RearrangeItemsByCoords() {
		// Rebuilds the visible 7 by 9 part of items from where each object actually stands,
		// placing every item in the cell its position maps to; it relies on the positions forming
		// one item per cell. Rows above 9 keep their entries. ProcessActionAnimation calls it
		// after the knockback of skill 16.
		Item[,] itemsTMP = new Item[screenLinesNumberY+1, screenLinesNumberX+1];
		int[] cellNumPosition = new int[2];
		for (int i = 1; i <= screenLinesNumberX; i++) {
			for (int j = 1; j <= screenLinesNumberY; j++) {
				cellNumPosition = GetCellByCoords (items [j, i].itemObject.transform.position);
				itemsTMP [cellNumPosition[1], cellNumPosition[0]] = items [j, i];
			}
		}
		for (int i = 1; i <= screenLinesNumberX; i++) {
			for (int j = 1; j <= screenLinesNumberY; j++) {
				items [j, i] = itemsTMP [j, i];
			}
		}
	}

	//выбор предмета на свайпе/тапе
	public void SelectItem(int x, int y) {
		// Row and column of the neighbour the swipe points at.
		int adjY = 1, adjX = 1;

		//если идет обработка действия - выходим из метода
		if(actionState != 0) return;

		//если игра на паузе - выходим из метода
		if (gameState == 2) return;

		//если идет анимация - выходим из метода
		if (AnimationsInProgress ()) return;

		// Cells off the board are ignored. A cell inside then goes to CheckUserAction first, so a
		// tap can fire the basic attack or an armed skill on it before any swap is considered.
		if ((x > screenLinesNumberX) || (y > screenLinesNumberY) || ((x < 1)) || ((y < 1))) {
			return;
		}

		//находим выделенный итем
		CheckUserAction(y, x);

		//валидация свайпов
		if (swipeDirection == Swipe.Up) {
			// A swipe that would leave the board from an edge cell is dropped.
			if (y >= screenLinesNumberY) return;
		}
		if (swipeDirection == Swipe.Down) {
			if (y <= 1) return;
		}
		if (swipeDirection == Swipe.Left) {
			if (x <= 1) return;
		}
		if (swipeDirection == Swipe.Right) {
			if (x >= screenLinesNumberX) return;
		}

		//узнаем, какой свайп и определяем в зависимости от него соседний объект
		switch (swipeDirection) {
		// Taps were already handled through CheckUserAction and diagonal swipes come back as None,
		// so neither swaps.
		case Swipe.Tap:
		case Swipe.None:
			return;
		case Swipe.Up:
			adjY = y + 1;
			adjX = x;
			break;
		case Swipe.Down:
			adjY = y - 1;
			adjX = x;
			break;
		case Swipe.Left:
			adjY = y;
			adjX = x - 1;
			break;
		case Swipe.Right:
			adjY = y;
			adjX = x + 1;
			break;
		}

		//проверяем, есть ли минионы, если есть - выходим
		if (items [y, x].itemType == minionItemType || items [adjY, adjX].itemType == minionItemType) {
			// Neither cell of a swap may hold a minion; such a swipe does nothing and starts no
			// turn.
			return;
		}

		//сдвигаем соседний и активный итемы
		ItemsShift (y, x, adjY, adjX);

		//звук
		if (gameSaveData.soundsOn && SoundManager.instance != null) {
			SoundManager.instance.PlaySingle(0, sfxItemsSwap, 1f);
		}

		//установка значения действия анимаций
		actionState = 1;
		// Only this path sets turnState, so only a swap leads to minion steps and the end of turn.
		// A swap that makes no line still counts: CheckCompleteLines finds nothing and goes to
		// state 6, and the two items stay where they were moved.
		turnState = 1; //признак начала хода
	}

	//обработка перемещения итемов
	private void ProcessItemsMovement() {

		//если не все анимации закончились - выходим
		if (actionState != 1 && actionState != 5) return;

		//ставим флаг того, что все анимации закончились
		bool allAnimsEnded = true;

		//ищем объекты, которые нужно переместить, то делаем это
		for (int i = 1; i <= screenLinesNumberX; i++) {
			// All 20 rows are scanned, so items falling from the upper rows move in the same pass
			// as visible ones.
			for (int j = 1; j <= allLinesNumberY; j++) {
				if (items [j, i].isMoving) {
					float zPosition;
					// Minions travel at z -1, in front of gems.
					if (items[j, i].itemType == minionItemType) {
						zPosition = -1f;
					} else {
						zPosition = 0f;
					}
					// Moves at step = 5 units per second, so one cell of 0.93 takes about 0.19 s.
					items [j, i].itemObject.transform.position = Vector3.MoveTowards (items [j, i].itemObject.transform.position, new Vector3 (items [j, i].targetPoint.x, items[j, i].targetPoint.y, zPosition), step * Time.deltaTime);
					// Exact comparison holds because MoveTowards returns the target itself once it
					// is within one step.
					if (items [j, i].itemObject.transform.position.x == items [j, i].targetPoint.x && items [j, i].itemObject.transform.position.y == items [j, i].targetPoint.y) {
						items [j, i].isMoving = false;
						continue;
					}
					allAnimsEnded = false;
				}
			}
		}

		//если все анимации закончились - переходим к следующей функции
		if (allAnimsEnded == true) {
			// Reached only when no item is still moving, which leads to a match check.
			actionState = 2;
		}
	}
		
	//создаем новый itemMatch
	public Item CreateNewItem(int j, int i) {
		// Builds one Item for cell (row j, column i): draws a type, decides whether it becomes a
		// minion, instantiates the prefab with the matching sprite, places it at the cell and, in
		// siege or super levels, strengthens the minion. Up to 1000 draws are tried to avoid a
		// type that completes a line with the cells below or to the left; if all fail, the last
		// draw is kept.
		Item tempItem = new Item();
		float itemZPosition = 0f;
		int minionsSpawnChanceMod;

		//получить случайный номер типа кристалла
		for (int repeat = 0; repeat <= 999; repeat++) {
			objectType = UnityEngine.Random.Range(0, itemsNumber);
			minionsSpawnChanceMod = minionsSpawnChance;
			if (levelType == 4) {
				minionsSpawnChanceMod-=1;
			}
			// Chance in percent: 10 normally, 9 in siege levels, and 10 more on visible rows while
			// minionsAtStart is positive except in super levels; a visible row 6 at the start of a
			// kill level has 20.
			if (j <= screenLinesNumberY && minionsAtStart > 0 && levelType != 3) {
				minionsSpawnChanceMod += 10;
			}
			// Minions appear only from row 5 up, so the four rows nearest the tower start free of
			// them. Each successful roll uses up one minionsAtStart, including rolls in super
			// levels that end up placing no minion.
			if (UnityEngine.Random.Range (1, 101) <= minionsSpawnChanceMod && j >= 5) {
				minionsAtStart--;
				if (levelType == 3) {
					if (superMinionsSpawned < 3) {
						// In super levels a minion is placed only while fewer than three supers
						// exist, the first from row 8, the second from row 15 and the third from
						// row 22 up.
						if (j >= 8 && superMinionsSpawned < 1 || j >= 15 && superMinionsSpawned < 2 || j >= 22) {
							objectType = minionItemType;
						}
					}
				} else {
					objectType = minionItemType;
				}
			}
			if (!isLineMatch (i, j, objectType)) {
				break;
			}
		}
		if (objectType == minionItemType) {
			// Minions use the ordinary minion sprite and stand at z -1.
			spriteCurrent = spritesMinions[0];
			itemZPosition = -1f;
		} else {
			spriteCurrent = sprites [objectType];
		}
			
		//создаем экземпляр объекта
		itemInstance = Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);

		//присваиваем объекту спрайт
        itemInstance.GetComponent<SpriteRenderer>().sprite = spriteCurrent;

		//получаем ID
		itemId++;

		//инициализируем item
		tempItem.Initialize(itemId, j, i, objectType, itemInstance, gameSaveData.currentLevel);

		//выставляем позицию объекта
		tempItem.itemObject.transform.position = new Vector3(initialPoint.x + (itemOffset+0.03f) * (i - 1), initialPoint.y + (itemOffset+0.03f) * (j - 1), itemZPosition);

		//определяем, является ли миньон осадным
		if (levelType == 4 && objectType == minionItemType && (j >= (screenLinesNumberY+6) && j <= (screenLinesNumberY+11)) && megaMinionsLeft == 0) {
			//увеличиваем его КХ и ЗЩ
			if (gameSaveData.currentLevel <= 15) {
				// A siege minion is made at most once, in rows 15 to 20 of a siege level. Its
				// health is multiplied by 10 up to level 15 and by the Item's own multiplier after
				// that, and its damage of 10 equals the tower's full durability, so if it reaches
				// row 1 the tower falls in one hit.
				tempItem.minionHPMax *= 10f;
			} else {
				tempItem.minionHPMax *= tempItem.megaMinionsHPMultiplier;
			}
			tempItem.minionHP = tempItem.minionHPMax;
			tempItem.minionDamage = 10f;
			tempItem.minionType = 3; //осадное оружие 
			tempItem.itemObject.GetComponent<SpriteRenderer>().sprite = spritesMinions[2];
			megaMinionsLeft = 1;
		}
		//определяем, является ли миньон суперминционом
		if (levelType == 3 && objectType == minionItemType && superMinionsSpawned < 3) {
			//увеличиваем его КХ и ЗЩ
			if (gameSaveData.currentLevel <= 15) {
				// Super minions get four times the health up to level 15, then the Item's super
				// multiplier, and also deal 10 damage.
				tempItem.minionHPMax *= 4f;
			} else {
				tempItem.minionHPMax *= tempItem.superMinionsHPMultiplier;
			}
			tempItem.minionHP = tempItem.minionHPMax;
			tempItem.minionDamage = 10f;
			tempItem.minionType = 2; //суперминион
			tempItem.itemObject.GetComponent<SpriteRenderer>().sprite = spritesMinions[1];
			// Counts toward the limit of three; once reached, neither this method nor
			// TurnEndRoutine makes more minions in a super level.
			superMinionsSpawned++;
		}

		//возвращаем объект
		return tempItem;
	}

	//проверка на наличие 3-х и более итемов подряд
	private void CheckCompleteLines() {

		// Runs at state 2 once non-persistent animations have ended. It marks lines with
		// MarkAdjacentItems, flags every cell in a line for removal, turns the middle minion of a
		// minion line into a stronger one instead, converts gem lines into attack charge and mana,
		// counts gems of the collection type, then clears the marks. Any flagged cell sends the
		// chain to the fade at state 3; none sends it to minion movement at state 6.
		int itemType = 0, adjLength, collectedNumber = 0;
		float PowerPoint = 0f, ManaPoint = 0f, PowerPointModifier = 0f;
	    bool isMinionImproved = false;

		//если сейчас не идет совпадений - ничего не делаем
		if (actionState != 2) return;

		//если идет анимация - выходим из метода
		if (AnimationsInProgress ()) return;

		//если башня пала - заканчиваем игру
		if (towerDurability <= 0) {
			// A fallen tower stops the chain at state 0, where CheckLevelEnd shows the defeat.
			actionState = 0;
			return;
		}

		//помечаем смежные объекты
		MarkAdjacentItems();

		for (int j = 1; j <= screenLinesNumberY; j++) {
			for (int i = 1; i <= screenLinesNumberX; i++) {
				// A cell counts if it belongs to a horizontal or vertical line; minion cells are
				// flagged and counted too but give no resources.
				if (items [j, i].jAdjacency > 0 || items [j, i].iAdjacency > 0) {
					if (items [j, i].minionToImprove == false) {
						matchCount++;
						items [j, i].match = true;
						if (items [j, i].itemType != minionItemType) {
							if (items [j, i].jAdjacency > items [j, i].iAdjacency) {
								adjLength = items [j, i].jAdjacency;
							} else {
								adjLength = items [j, i].iAdjacency;
							}
							// Each gem earns by its longest line: 0.3333 in a line of 3, so the
							// three make about 1; 0.5 in a line of 4, making 2; and 1 in a line of
							// 5 or 6. A length of 7 matches no case and keeps the value left by
							// the previous cell.
							switch (adjLength) {
							case 3:
								PowerPointModifier = 0.3333f;
								break;
							case 4:
								PowerPointModifier = 2f / 4f;
								break;
							case 5:
								PowerPointModifier = 1f;
								break;
							case 6:
								PowerPointModifier = 1f;
								break;
							}
							// Cells with resource 2 add to mana and all others to attack.
							if (items [j, i].resource == 2) {
								ManaPoint += PowerPointModifier;
							} else {
								PowerPoint += PowerPointModifier;
							}
							itemType = items [j, i].itemType;
							// itemsToCollectType stays 0 outside collection levels, so type-0 gems
							// are counted there as well, but the count is only applied in
							// collection levels.
							if (itemType == itemsToCollectType) collectedNumber++;
						}
					} else {
						// The middle minion of a line stays on the board with the super sprite,
						// four times the damage and five times the health, fully healed; the rest
						// of the line is removed.
						items [j, i].itemObject.GetComponent<SpriteRenderer>().sprite = spritesMinions[1];
						items [j, i].minionDamage *= 4f;
						items [j, i].minionHPMax *= 5f;
						items [j, i].minionHP = items [j, i].minionHPMax;
						isMinionImproved = true;
					}
				}
			}
		}

		//очищаем массив сматченных итемов
		ResetAdjacency ();

		//обработка навыков и действий
		if (matchCount > 0) {
			//копим на экстра атаку
			totalItemsMatched += matchCount;
			// Attack gains three per rounded power point: one line of three gives 0.9999, rounded
			// to 1, for 3 charge; mana gains the rounded mana points, so one line of three gives
			// 1. Both are capped at their maximums.
			attackCharge += Mathf.RoundToInt(PowerPoint) * 3;
			if (attackCharge > activeChampionInfo.aaPool) {
				attackCharge = activeChampionInfo.aaPool;
			}
			activeChampionInfo.manaCurrent += Mathf.RoundToInt(ManaPoint);
			if (activeChampionInfo.manaCurrent > activeChampionInfo.manaMax) {
				activeChampionInfo.manaCurrent = activeChampionInfo.manaMax;
			}
			//обрабатываем уровень со сбором итемов
			if (PowerPointModifier > 0 && levelType == 5 && collectedNumber > 0) {
				itemsToCollectNumber -= collectedNumber;
				if (itemsToCollectNumber < 0) {
					itemsToCollectNumber = 0;
				}
			}
			//звук, если PowerPoint или ManaPoints > 0
			if (gameSaveData.soundsOn && SoundManager.instance != null) {
				// The match sound wins over the upgrade sound when both happen in one pass.
				if(PowerPointModifier > 0) {
					SoundManager.instance.StopPlaySFX();
					SoundManager.instance.PlaySingle(0, sfxItemsMatch, 0.25f);
				} else if(isMinionImproved) {
					SoundManager.instance.StopPlaySFX();
					SoundManager.instance.PlaySingle(0, sfxMinionUpgrade, 1f);
				}
			}
		}

		//выделенные итемы уходят в анимацию, или ничего не происходит и итемы прыгают назад
		if (matchCount > 0) {
			actionState = 3;
		} else {
			actionState = 6;
		}
	}

	//Анимация исчезновения совпавших итемов
	private void ProcessItemsRemoveAnimation() {

		//если чек итемов не закончен - выходим из метода
		if (actionState != 3) return;
			//ставим начало анимации
			if (removeAnimationStart == 0) {
				// The start time is recorded on the first frame of state 3 only; flare particles
				// start on matched gems, not on minions.
				removeAnimationStart = Time.time;
				//включаем огонёк
				for (int i = 1; i <= screenLinesNumberX; i++) {
					for (int j = 1; j <= screenLinesNumberY; j++) {
						if (items [j, i].match == true && items[j, i].itemType != minionItemType) {
							items [j, i].flareAnimationObject.SetActive (true);
							items [j, i].flareAnimationObject.GetComponent<ParticleSystem> ().Play ();
						}
					}
				}
			}

			//обрабатываем анимацию
			float alpha;
			for (int i = 1; i <= screenLinesNumberX; i++) {
				for (int j = 1; j <= screenLinesNumberY; j++) {
					if (items [j, i].match == true) {
						// Brightness falls linearly from 1 to 0 over 0.5 s by tinting RGB toward
						// black; at 0.25 s it is 0.5.
						alpha = 1f - (Time.time - removeAnimationStart) / removeAnimationDuration;
						if (alpha < 0f) alpha = 0f;
						if (items [j, i].itemObject != null) {
                            items[j, i].itemObject.GetComponent<SpriteRenderer>().color = new Color(alpha, alpha, alpha);
						}
						if (Time.time - removeAnimationStart >= removeAnimationDuration) {
							// Once the time is up each flagged object is destroyed, on this frame
							// and on any later one before the state changes.
							Destroy (items [j, i].itemObject);
						}
					}
				}
			}

			//проверка на конец анимаций
			if(Time.time - removeAnimationStart > removeAnimationDuration) {
				// The start time returns to 0 so the next fade starts fresh, and removal runs at
				// state 4.
				removeAnimationStart = 0;
				actionState = 4;
			}
	}

	//обработка сматченных итемов
	private void ProcessItemsRemove() {
		
		//заполняем пустыми итемами
		Item[,] tempItems = new Item[101, 11];
				
		//если анимация исчезновения итемов не закончена - выходим из метода
		if (actionState != 4) return;

		//если анимация закончена, убираем сматченные итемы
		for (int i = 1; i <= screenLinesNumberX; i++) {
			
			//перемежаем элементы оставшиеся
			int currentElementsInStack = 0, k = 1, z = 1;
			// Compacts one column. A flagged item is overwritten by shifting everything above it
			// down one place, and the same index is checked again; an unflagged item is copied to
			// the next free row of tempItems. z ends as the first row to refill: with 2 flagged
			// items in a column, rows 19 and 20 get new items.
			for(int j = 1; j <= allLinesNumberY; j++) {
				if (items [j, i].match == true) {
					for(int y = j; y <= allLinesNumberY-1; y++) {
						items[y, i] = items[y+1, i];
					}
					// The step back is limited to 99 removals in a column, which bounds the loop.
					if (currentElementsInStack < 99) {
						j--;
					}
					currentElementsInStack++;
					z--;
				} else {
					// Items landing in a visible row have their object switched back on.
					tempItems[k, i] = items [j, i];
					if(k <= screenLinesNumberY) {
						tempItems [k, i].itemObject.SetActive (true);
					}
					k++;
					z++;
				}
			}

			//плодим новые
			for (int j = z; j <= allLinesNumberY; j++) {
				// New items are created at their own cell positions above the screen.
				tempItems[j, i] = CreateNewItem(j, i);
			}
			
		}

		//перезаписываем итем
		items = tempItems;

		//в зависимости от координат итемов перемещаем игровые объекты 
		for (int i = 1; i <= screenLinesNumberX; i++) {
			for (int j = 1; j <= allLinesNumberY; j++) {
				// Every item whose object is not at its cell's position gets a target there, and
				// state 5 animates the fall; the target's z is 0.
				Vector3 targetPosition = new Vector3 (initialPoint.x + (itemOffset+0.03f) * (i - 1), initialPoint.y + (itemOffset+0.03f) * (j - 1));
				if (items [j, i].itemObject.transform.position != targetPosition) {
					items [j, i].isMoving = true;
					items [j, i].targetPoint = targetPosition;
				}
			}
		}

		//ставим состояние перемещения итемов
		actionState = 5;

		//обновляем матчкаунт
		matchCount = 0;
	}

	//движение миньонов, если ход закончился
	public void ProcessMinionsMovement() {

		bool soundMove = false;
		bool soundAttack = false;

		//если ход закончился или не идет анимация - выходим
		if (actionState != 6) return;

		//если ход уже закончился и все остановилось - выходим
		if(turnState == 0) {
			// Reached with turnState 0 after chains started by skill kills, which therefore end
			// without minion steps or turn upkeep.
			actionState = 0;
			return;			
		}

		//если ход уже сделан, то всё ок
		if (minionMoveDone) {
			// Later visits in the same turn pass on to field and over-time damage.
			actionState = 7;
			return;
		}

		//иначе делаем ход
		minionMoveDone = true;

		// Columns are scanned from row 1 upward, so a minion swapped one row down is not met again
		// in this pass.
		for (int i = 1; i <= screenLinesNumberX; i++) {
			for (int j = 1; j <= allLinesNumberY; j++) {

				//если не миньон - выходим
				if (items [j, i].itemType != minionItemType) continue;

				// Minions with effect 1, 2, 4 or 6 stay where they are this turn.
				if(items[j, i].HasEffect(1) || items[j, i].HasEffect(2) || items[j, i].HasEffect(4) || items[j, i].HasEffect(6)) {
					continue;
				}

				//проверяем выше ли СВОБОДНО он 
				if (j > 1) {
					//свободно, если НЕ минион
					if (j == 2 && items [1, i].itemType == minionItemType) {
						continue;
					} else {
						// A minion in row 2 waits when row 1 holds a minion; otherwise it swaps
						// with the cell below, gem or minion.
						ItemsShift (j, i, j-1, i);
						soundMove = true;
					}
				} else {
					//заканчиваем игру
					items [j, i].match = true;
					// A minion in row 1 strikes the tower with its own damage and is flagged for
					// removal; durability is clamped at 0.
					towerDurability -= items [j, i].minionDamage;
					if (towerDurability < 0f) {
						towerDurability = 0f;
					}
					textTowerDurability.text = towerDurability.ToString ();

					//меняем цвет цифрей
					switch (((int)towerDurability)) {
					// Colour follows the whole number of durability, from green at 9 to red at 1
					// and 0; at 10 the text keeps its colour.
					case 9:
						textTowerDurability.color = new Color32 (35, 210, 10, 255);
						break;
					case 8:
						textTowerDurability.color = new Color32 (85, 190, 10, 255);
						break;
					case 7:
						textTowerDurability.color = new Color32 (130, 160, 10, 255);
						break;
					case 6:
						textTowerDurability.color = new Color32 (160, 130, 10, 255);
						break;
					case 5:
						textTowerDurability.color = new Color32 (185, 100, 10, 255);
						break;
					case 4:
						textTowerDurability.color = new Color32 (210, 70, 10, 255);
						break;
					case 3:
						textTowerDurability.color = new Color32 (230, 40, 10, 255);
						break;
					case 2:
						textTowerDurability.color = new Color32 (240, 20, 10, 255);
						break;
					case 1:
						textTowerDurability.color = new Color32 (255, 0, 10, 255);
						break;
					case 0:
						textTowerDurability.color = new Color32 (255, 0, 10, 255);
						break;
					}

					//ставим такое состояние, чтобы проанализировать удары по башне
					actionState = 3;

					//заставляем пройти любую анимацию
					matchCount++;
					// The tower hit shakes the minion downward and flashes the tower. The state 3
					// set above is replaced by 1 after the loop, so the hit minion leaves through
					// movement, then a match check that sees matchCount above 0, then the fade.
					MarkObjectForShake (j, i, 1f, 30, 1);
					MarkTowerForDamageAnimation ();
					soundAttack = true;
				}
			}
		}

		//устанавливаем состояние анимации
		actionState = 1;

		//звук
		if (gameSaveData.soundsOn && SoundManager.instance != null) {
			// If both happen, the tower sound stops the move sound.
			if(soundMove) {
				SoundManager.instance.StopPlaySFX();
				SoundManager.instance.PlaySingle(0, sfxMinionsMove, 1f);
			}
			if(soundAttack) {
				SoundManager.instance.StopPlaySFX();
				SoundManager.instance.PlaySingle(0, sfxTowerDamage, 1f);
			}
		}
	}
		
	//смещение двух итемов друг на друга
	public void ItemsShift(int j1, int i1, int j2, int i2) {

		//запоминаем позицию первого итема
		Vector3 position = items [j1, i1].itemObject.transform.position;
		// Swaps two cells of items and sends each object toward the other's place. When the second
		// item is still travelling, the first takes its pending target rather than its current
		// position, so overlapping moves still end on cell centres. For the second item, the
		// first's saved target is used when the first is moving and not at its newly assigned
		// target, otherwise the first's saved position. The stored y and x fields are exchanged
		// and both items are flagged moving.
		Vector3 targetPoint = items [j1, i1].targetPoint;
		int y = items [j1, i1].y;
		int x = items [j1, i1].x;
		float zPosition = 0f;
		if (items [j1, i1].itemType == minionItemType) {
			zPosition = -1f;
		}

		//смещаем первый
		items [j1, i1].y = items [j2, i2].y;
		items [j1, i1].x = items [j2, i2].x;
		if (items [j2, i2].isMoving && items [j2, i2].itemObject.transform.position != items [j2, i2].targetPoint) {
			items [j1, i1].targetPoint = items [j2, i2].targetPoint;
		} else {
			items [j1, i1].targetPoint = items [j2, i2].itemObject.transform.position;
		}
		items [j1, i1].targetPoint.z = zPosition;

		//смещаем второй
		items [j2, i2].y = y;
		items [j2, i2].x = x;
		if (items [j1, i1].isMoving && items [j1, i1].itemObject.transform.position != items [j1, i1].targetPoint) {
			items [j2, i2].targetPoint = targetPoint;
		} else {
			items [j2, i2].targetPoint = position;
		}

		//переносим первый итем во временную переменную
		Item tempItem = items [j1, i1];

		//переносим второй итем в первый
		items [j1, i1] = items [j2, i2];

		//переносим временный итем во второй
		items [j2, i2] = tempItem;

		//задаем флаг перемещения
		items [j1, i1].isMoving = true;
		items [j2, i2].isMoving = true;
	}

	//обновить данные - обновить надписи на экранах
	public void UpdateStats() {
		// Runs only at state 0, so the labels change when the board comes to rest rather than
		// during a chain.
		string task = string.Empty; 
		//показ соответствующего панелям экрана
		if (actionState != 0) return;

		//обновляем количество ходов
		textTurn.text = translations.GetText("Turn:") + " " + turnCount;

		//выводим название типа уровня
		switch(levelType) {
		case 1:
			task = translations.GetText("Destroy *N* minions");
			task = task.Replace("*N*", minionsLeft.ToString());
			break;
		case 2:
			task = translations.GetText("Hold on *N* turns");
			task = task.Replace("*N*", turnsToDefend.ToString());
			break;
		case 3:
			task = translations.GetText("Destroy *N* super minions");
			// Super levels show how many of the three remain.
			task = task.Replace("*N*", (3 - superMinionsKilled).ToString());
			break;
		case 4:
			task = translations.GetText("Destroy a siege minion");
			break;
		case 5:
			task = translations.GetText("Collect *N*");
			task = task.Replace("*N*", itemsToCollectNumber.ToString());
			break;
		}
        // The level prefix is added after the goal text is chosen.
        task = translations.GetText("Level") + " " + gameSaveData.currentLevel + ": " + task;
        textTask.text = task;

		//обновляем надписи
		textAttack.text = attackCharge + "/" + activeChampionInfo.aaPool;
		textMana.text = translations.GetText("Mana:") + " " + activeChampionInfo.manaCurrent + "/" + activeChampionInfo.manaMax;
		for(int i = 0; i < 3; i++) {
			// Cooldowns come from activeChampionInfo and mana costs from activeChampionData.
			skillsCDs[i].text = activeChampionInfo.skillsOnCD[i].ToString();
			skillsMPs[i].text = activeChampionData.skillsMP[i].ToString();
		}

		//обновляем доступность кнопок (слабое место - привязывание по позиции номера кнопки)
		for(int i = 0; i <= 3; i++) {
			// The attack button is disabled with no charge; a skill button when mana is below its
			// cost, its cooldown is running or its level is 0.
			if((i == 0 && attackCharge <= 0) || (i > 0 && (activeChampionInfo.manaCurrent < activeChampionData.skillsMP [i-1] || activeChampionInfo.skillsOnCD [i-1] > 0)) || (i > 0 && activeChampionInfo.skillsLevels [i-1] == 0)) {
				//если всёплохо - серый и неактивен
				buttonSkill[i].interactable = false;
			} else {
				//если всёхорошо - нормал и активен
				buttonSkill[i].interactable = true;
			}
		}

		//выделение нажатой кнопки
		for(int i = 0; i <= 3; i++) {
			// The frame of activeSkillLocal is highlighted. ProcessUserAction resets it to 0 when
			// a skill fires but returns early when a targeted skill still needs a cell, leaving
			// the selected skill highlighted until a tap on the board completes it.
			imageButtonFrames [i].sprite = buttonFrames [0];
		}
		imageButtonFrames [activeSkillLocal].sprite = buttonFrames [1];
	}

	//проверка на конец уровня
	public void CheckLevelEnd() {

		// Runs only at state 0. Defeat is checked first and wins over victory; either one shows
		// the result panel, sets actionState to -1, which no handler accepts, computes and adds
		// gold, saves, and sets gameState 0.
		int endLevel = 0, gold = 0;

		//пропускаем работу функции, если не готовы к работе
		if (actionState != 0) return;

		//проверяем на выигрыш/проигрыш - установка gameState, отображение панели
		if (towerDurability <= 0) {
			resultImage[0].SetActive(false);
            resultImage[1].SetActive(true);
            panelResults.SetActive (true);
			actionState = -1;
			endLevel = 1;
	    }
		if (endLevel == 0) {
			//если цель уровня выполнена - выигрыш
			if ((levelType == 1 && minionsLeft <= 0)
				|| (levelType == 2 && turnsToDefend <= 0)
			    || (levelType == 3 && superMinionsKilled >= 3)
			    || (levelType == 4 && megaMinionsKilled >= 1) 
			    || (levelType == 5 && itemsToCollectNumber <= 0)) {
				// Victory depends only on the goal of the current level type.
				resultImage [0].SetActive (true);
				resultImage [1].SetActive (false);
				panelResults.SetActive (true);
				actionState = -1;
				endLevel = 2;
			}
		}

		if (endLevel > 0) {

            //чистка полей
            ResetCooldowns();

            //показ панели, отображение полученных результатов
            int flawlessIncrement = Mathf.FloorToInt (totalItemsMatched / 3f);

			//записываем сумму полученной игры
			gold = 10 + Mathf.FloorToInt (gameSaveData.currentLevel / 40f);
			// Gold is 10 plus one per 40 levels, plus one per started 130 levels when the tower is
			// undamaged: level 130 with full durability gives 10 + 3 + 1 = 14.
			if (towerDurability == towerDurabilityMax) {
				gold += Mathf.CeilToInt (gameSaveData.currentLevel / 130f);
			}

			//обработка проигрыша
			if (endLevel == 1) {
				// A defeat pays 1 gold if at least 30 cells were matched during the level, since
				// flawlessIncrement is totalItemsMatched / 3 rounded down; otherwise nothing.
				if (flawlessIncrement >= 10) {
					gold = 1;
				} else {
					gold = 0;
				}

				//звук
				if (gameSaveData.soundsOn && SoundManager.instance != null) {
					SoundManager.instance.StopPlay();
					SoundManager.instance.PlaySingle(1, musicDefeat, 0.8f);
				}

				//по-английски - TextDefeat[0]
				//по-русски - TextDefeat[1]
				switch(translations.GetLanguage()) {

				case 0: //английский
					TextDefeat [0].SetActive (true);
					break; 
				case 1: //русский
					TextDefeat [1].SetActive (true);
					break;
                case 2: //китайский
                    TextDefeat[2].SetActive(true);
                    break;
                }
			}

			if (endLevel == 2) {

				//переходим на следующий уровень
				gameSaveData.currentLevel++;
				// A win moves the save to the next level and spends the active elixir.
				gameSaveData.activeElixir = 0;

				//звук
				if (gameSaveData.soundsOn && SoundManager.instance != null) {
					SoundManager.instance.StopPlay();
					SoundManager.instance.PlaySingle(1, musicVictory, 0.25f);
				}

				//выводим плашку победы на том языке, который используется
				switch (translations.GetLanguage()) {
				case 0: //английский
                        TextVictory[0].SetActive(true);
					break;
				case 1: //русский
						TextVictory[1].SetActive(true);
                    break;
                case 2:
                        TextVictory[2].SetActive(true);
                    break;
                }
            }

			//выдаем золото, вызываем обновление данных о используемом игроком золоте
			gameSaveData.gold += gold * gameSaveData.obfGold;

			// The saved total grows by gold times gameSaveData.obfGold, while the label shows gold
			// itself.
			textGold.text = translations.GetText ("Gold earned:") + " " + gold;
			// The flawless label is kept only when durability is still at its maximum.
			if (towerDurability < towerDurabilityMax) {
				textFlawless.text = string.Empty;
			}

			//сохраняем значение состояния игры
			processDataStorage.Save(gameSaveData); //CLOUD

			//готовим игру к выходу
			gameState = 0;
		}
	}

	//возврат в меню уровней
	public void ExitLevel() {
        // Loads the Leveling scene directly, with no sound and no change to pause state.
        SceneManager.LoadScene("Leveling");
    }

	/// <summary>
	/// Clears all three skill cooldowns; CheckLevelEnd calls it before saving.
	/// </summary>
	public void ResetCooldowns () {
		activeChampionInfo.skillsOnCD [0] = 0;
		activeChampionInfo.skillsOnCD [1] = 0;
		activeChampionInfo.skillsOnCD [2] = 0;
	}

	//рутина окончания хода
	public void TurnEndRoutine () {

		//проверяем, нужно ли спавнить миньонов (самый нижний итем = 100)
		if (actionState != 8) return;
		// Upkeep at state 8. Each column has a 10% roll to turn its top row, row 20, into a minion
		// by reinitialising the existing Item; in super levels every such minion is a super minion
		// and spawning stops after three.
		for (int i = 1; i <= screenLinesNumberX; i++) {
			if (UnityEngine.Random.Range (1, 101) <= minionsSpawnChance) {
				if (superMinionsSpawned < 3 || levelType != 3) {
					// The item keeps its id and object; only its type, sprite and stats change.
					items [allLinesNumberY, i].Initialize (items [allLinesNumberY, i].ItemId, allLinesNumberY, i, minionItemType, items [allLinesNumberY, i].itemObject, gameSaveData.currentLevel);
					items [allLinesNumberY, i].hpBarObject.SetActive (true);
					if (items [allLinesNumberY, i].itemFrameObject != null) {
						items [allLinesNumberY, i].itemFrameObject.SetActive (false);
					}
					items [allLinesNumberY, i].itemObject.GetComponent<SpriteRenderer> ().sprite = spritesMinions [0]; //спрайт миньона
					items [allLinesNumberY, i].itemType = minionItemType;
					if (levelType == 3) {
						//увеличиваем его КХ и ЗЩ
						if (gameSaveData.currentLevel <= 15) {
							items [allLinesNumberY, i].minionHPMax *= 4f;
						} else {
							items [allLinesNumberY, i].minionHPMax *= items [allLinesNumberY, i].superMinionsHPMultiplier;
						}
						items [allLinesNumberY, i].minionHP = items [allLinesNumberY, i].minionHPMax;
						items [allLinesNumberY, i].minionDamage = 10f;
						items [allLinesNumberY, i].minionType = 2; //суперминион
						items [allLinesNumberY, i].itemObject.GetComponent<SpriteRenderer> ().sprite = spritesMinions [1];
						superMinionsSpawned++;
					}
				}
			}
		}

		// Cooldowns fall by one per turn and stop at 0.
		for (int i = 0; i <= 2; i++) {
			if (activeChampionInfo.skillsOnCD [i] > 0) {
				activeChampionInfo.skillsOnCD [i] = activeChampionInfo.skillsOnCD [i] - 1;
			}
		}
	
		// Effect timers tick over all 20 rows; an expired effect's slot is set to 0, and effects 1
		// to 3 also restore the normal colour.
		for (int i = 1; i <= allLinesNumberY; i++) {
			for (int j = 1; j <= screenLinesNumberX; j++) {
				int ef = 0;
				foreach (int effType in items[i, j].effect) {
					if (effType > 0) {
						items [i, j].effectDuration [ef]--;
						if (items [i, j].effectDuration [ef] <= 0) {
							switch (effType) {
							case 1:
							case 2:
							case 3:
								items [i, j].itemObject.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
								break;
							}
							items [i, j].effect [ef] = 0;
						}
					}
					ef++;
				}
				// Clearing these flags lets field and over-time damage hit again next turn.
				items [i, j].AOEDamagedCurrentTurn = false;
				items [i, j].DOTDamagedCurrentTurn = false;
			}
		}

		//FieldPoints
		ProcessFieldPoint();

		//следующее состояние
		actionState = 0;
		// The machine returns to input and minions may step again next turn.
		turnState = 0;
        turnCount++;
		minionMoveDone = false;

		//выключаем объекты анимаций
		for(int i = 0; i < 4; i++) {
			// Persistent skill animations count turns down and are stopped and cleared when they
			// reach 0; durations of 3 or 7 are set in SetActionAnimation.
			if (animations [i].inProgress) {
				if (animations [i].persistent) {
					if (animations [i].duration > 0f) {
						animations [i].duration -= 1f;
					}
					if (animations [i].duration <= 0f) {
						if (animations [i].animationObjects [0] != null) {
							ParticleSystem[] particleSystems = animations [i].animationObjects [0].GetComponentsInChildren<ParticleSystem>();
							foreach(ParticleSystem particle in particleSystems) {
								particle.Stop ();
							}
						}
						animations [i].Clear ();
					}
				}
			}
		}

		//обработка ударов по башне в обычном режиме
		if (levelType == 2) {
			// Survival levels count one turn down here; CheckLevelEnd declares the win at 0.
			turnsToDefend--;
		}

		UpdateMinionsVisualHPandEffects ();
	}

	//обработка действий мыши и тачей
	public bool DetectInput()
	{
		// Returns true only on the frame the press ends, after setting swipeDirection; the start
		// point is stored when the press begins. Touch uses only the first finger; without touches
		// the left mouse button is read the same way.
		if (Input.touches.Length > 0) 
		{
			Touch t = Input.GetTouch (0);
			if (t.phase == TouchPhase.Began) 
			{
				firstPressPos = new Vector2 (t.position.x, t.position.y);
			}
			if (t.phase == TouchPhase.Ended) 
			{
				secondPressPos = new Vector2 (t.position.x, t.position.y);
				currentSwipe = new Vector3 (secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

				// A release within 5 pixels of the press is a tap.
				if (currentSwipe.magnitude < minSwipeLength) {
					swipeDirection = Swipe.Tap;
					return true;
				}

				// After normalising, a direction is taken only when the cross-axis part lies
				// between -0.5 and 0.5, that is within 30 degrees of an axis; (0.6, 0.8) fits none
				// and stays None.
				currentSwipe.Normalize ();
				swipeDirection = Swipe.None;

				if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f) {
					swipeDirection = Swipe.Up;
				} else if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f) {
					swipeDirection = Swipe.Down;
				} else if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {
					swipeDirection = Swipe.Left;
				} else if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {
					swipeDirection = Swipe.Right;
				}
				return true;
			}
		} 
		else 
		{
			// Mouse input follows the same tap threshold and direction rules as touch.
			if (Input.GetMouseButtonDown (0)) 
			{//save began touch 2d point
				firstPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			}
			if (Input.GetMouseButtonUp (0)) 
			{//save ended touch 2d point
				secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);

				//create vector from the two points
				currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y, 0f);

				//если свайп слишком маленький, то тап
				if (currentSwipe.magnitude < minSwipeLength) {
					swipeDirection = Swipe.Tap;
					return true;
				}

				//normalize the 2d vector
				currentSwipe.Normalize ();
				swipeDirection = Swipe.None;

				//swipe upwards
				if (currentSwipe.y > 0f && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f) {
					swipeDirection = Swipe.Up;
				//swipe down
				} else if (currentSwipe.y < 0f && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f) {
					swipeDirection = Swipe.Down;
				}
				//swipe left
				else if (currentSwipe.x < 0f && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {
					swipeDirection = Swipe.Left;
				}
				//swipe right
				else if (currentSwipe.x > 0f && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {
					swipeDirection = Swipe.Right;
				}
				return true;
			}
		}
		return false;
	}

    //ОСНОВНОЙ ЭТАП ДЕЙСТВИЯ НАЖАТИЙ НА СКИЛЛЫ И ОБРАБОТКИ НАЖАТИЙ НА ИКОНКИ УЛЬТ
    public void SelectSkill(int skill)
    {

        //блокируем, если игра на паузе
        if (gameState == 2) return;

        //очищаем региструы активированных умений
        activeSkillGlobal = 0;
        activeSkillLocal = 0;
        activeSkillParams[0, 0] = 0;
        activeSkillParams[0, 1] = 0;

        //выбираем нужный скилл
        if (skill != 0)
        {
            // Skill numbers run three per champion: champion 0 has 1 to 3, champion 1 has 4 to 6,
            // and so on up to 18, the highest case in ProcessUserAction. A call with 0 selects the
            // basic attack. Clearing the target cell first makes a targeted skill wait for a board
            // tap.
            activeSkillGlobal = activeChampionInfo.id * 3 + skill;
            activeSkillLocal = skill;
        }

        //запускаем обработку используемого скилла
        ProcessUserAction();
    }

    //ПЕРВЫЙ ЭТАП ДЕЙСТВИЯ НАЖАТИЙ НА ОСНОВНОЙ ИГРОВОЙ ЭКРАН - ВЫБОР ТАПНУТОЙ ЯЧЕЙКИ
    public void CheckUserAction(int j, int i)
    {
        // Stores the tapped row and column as the target and tries the selected action at once.
        activeSkillParams[0, 0] = j;
        activeSkillParams[0, 1] = i;
        ProcessUserAction();
    }

    //ВТОРОЙ ЭТАП - ОБРАБОТКА НАЖАТИЙ НА ИГРОВЫЕ ЯЧЕЙКИ И ИКОНКИ УЛЬТ - СУТЬ ДЕЙСТВИЯ
    public void ProcessUserAction()
    {
        // Carries out the selected action at the target in activeSkillParams row 0. It returns
        // early while the board is busy, for a basic attack without a tapped minion, charge or
        // tap, and for a targeted skill without a target; only after these checks are costs paid.
        // Each case picks targets, calls DamageMinion, places effects or field points, and calls
        // SetActionAnimation. At the end the selection and target are reset.
        int activeSkillDamage = 0;
        int targetsCount = 0, minionsCount = 0;
        int attempts = 0;
        int y = 0;
        int x = 0;
        int jFrom = 0, iFrom = 0, jTo = 0, iTo = 0;
        // Rows a minion is knocked back by skill 16; super and siege minions go only 2.
        int tossRangeY = 5;

        //пром. переменные
        activeSkillTargetsNumber = 0;
        // The selected slot's animation is cleared on every call, even one that returns early.
        animations[activeSkillLocal].Clear();

        //если обрабатывается первый или второй - выходим и ждём
        if (actionState != 0) return;

        //выход, если свайп и белый активен или не свайп, пустая ячейка и белый активен
        if (activeSkillGlobal == 0)
        {
            // A basic attack needs a chosen cell holding a minion, charge above 0 and a tap rather
            // than a swipe.
            if (
           (activeSkillParams[0, 0] == 0 || activeSkillParams[0, 1] == 0) ||
       (items[activeSkillParams[0, 0], activeSkillParams[0, 1]].itemType != minionItemType) ||
       attackCharge <= 0 ||
       !(swipeDirection == Swipe.Tap)
       ) return;
        }

        //если не кликаемый объект - выход
        if (!(activeSkillLocal == 0) && activeChampionData.isSkillshot[activeChampionInfo.id, activeSkillLocal - 1] != 0 && activeSkillParams[0, 0] == 0) return;

        //только по минионам
        if (!(activeSkillLocal == 0) && activeChampionData.isSkillshot[activeChampionInfo.id, activeSkillLocal - 1] == 2 && items[activeSkillParams[0, 0], activeSkillParams[0, 1]].itemType != minionItemType) return;

        //компенсируем затраты скилла
        if (activeSkillGlobal == 0)
        {
            // Costs are paid only after every target check has passed: one charge for the attack,
            // or the skill's mana with its cooldown started.
            attackCharge--;
        }
        else
        {
            //проверка
            if (activeChampionInfo.manaCurrent < activeChampionData.skillsMP[activeSkillLocal - 1] || activeChampionInfo.skillsOnCD[activeSkillLocal - 1] > 0) return;

            //узнаем стоимость скилла и его кулдаун
            activeChampionInfo.manaCurrent -= activeChampionData.skillsMP[activeSkillLocal - 1];
            activeChampionInfo.skillsOnCD[activeSkillLocal - 1] = activeChampionData.skillsCD[activeSkillLocal - 1];
        }

        //узнаем урон, который наносится
        if(activeSkillGlobal != 0) {
            // Damage is read by champion, skill and the skill's level minus one, so level 1 uses
            // the first entry.
            activeSkillDamage = activeChampionData.championsSkillsDamage[activeChampionInfo.id, activeSkillLocal - 1, activeChampionInfo.skillsLevels [activeSkillLocal - 1]-1];
        }

        //звук
        if (gameSaveData.soundsOn && SoundManager.instance != null)
        {
            SoundManager.instance.StopPlaySFX();
        }

        switch (activeSkillGlobal)
        {
            case 0:
                //спец. атака
                activeSkillDamage = activeChampionData.championsAALevels[activeChampionInfo.id, activeChampionInfo.paramsLevels[0]];
				if (gameSaveData.activeElixir == 3) {
					activeSkillDamage = Mathf.CeilToInt (activeSkillDamage * 1.5f);
				}
                DamageMinion(activeSkillParams[0, 0], activeSkillParams[0, 1], activeSkillDamage, 0);
                MarkObjectForShake(activeSkillParams[0, 0], activeSkillParams[0, 1], 0.5f, 10f, 0);
                //щелчок
                if (gameSaveData.soundsOn && SoundManager.instance != null)
                {
                    SoundManager.instance.PlaySingle(0, sfxMinionAAHit, 1f);
                }
                break;
            case 1://мечебрюх
                // Skill 1 hits the target once and, if it survives, puts effect 1 on it for 2
                // turns.
                activeSkillTargetsNumber = 1;
                activeSkillParams[0, 2] = activeSkillDamage;
                activeSkillParams[0, 3] = 1;
                DamageMinion(activeSkillParams[0, 0], activeSkillParams[0, 1], activeSkillDamage, 1); //меняем кнопки в этой функции
                SetActionAnimation(activeSkillGlobal, activeSkillParams[0, 0], activeSkillParams[0, 1]);
                break;
            case 2://дикорост
                // Skill 2 picks up to three visible minions at random, each with a 31 in 101
                // chance per pass, and repeats whole passes until three are picked or every minion
                // seen was picked; with no minions the first pass ends it.
                activeSkillTargetsNumber = 3;

                //генерим объекты
                while(true) {
                    //чистим списки
                    targetsCount = 0;
                    minionsCount = 0;
                    for (int j = 1; j <= screenLinesNumberY; j++)
                    {
                        for (int i = 1; i <= screenLinesNumberX; i++)
                        {
                            if (items[j, i].itemType == minionItemType)
                            {
                                if (UnityEngine.Random.Range(0, 101) <= 30)
                                {
                                    activeSkillParams[targetsCount, 0] = j;
                                    activeSkillParams[targetsCount, 1] = i;
                                    activeSkillParams[targetsCount, 2] = activeSkillDamage;
                                    activeSkillParams[targetsCount, 3] = 0;
                                    targetsCount++;
                                }
                                minionsCount++;
                                if (targetsCount == 3) break;
                            }
                        }
                        if (targetsCount == 3) break;
                    }
                    if (targetsCount >= 3 || targetsCount >= minionsCount) break;
                }
                
                //наносим дамаг по ним с учетом списков
                for (int t = 0; t < targetsCount; t++)
                {
                    DamageMinion (activeSkillParams [t, 0], activeSkillParams [t, 1], activeSkillParams [t, 2], 0);
                    SetActionAnimation (activeSkillGlobal, activeSkillParams [t, 0], activeSkillParams [t, 1]);
                }
                break;
            case 3://пр.удар
                // Skill 3 hits every visible minion in the target column and the columns either
                // side, each gaining effect 1 if it survives.
                for(int i = (activeSkillParams[0, 1]-1); i <= (activeSkillParams[0, 1]+1); i++) {
                    if (i >= 1 && i <= screenLinesNumberX) {
                        for (int j = 1; j <= screenLinesNumberY; j++) {
                            if (items [j, i].itemType != minionItemType)
                                continue;
                            DamageMinion(j, i, activeSkillDamage, 1);
                            activeSkillTargetsNumber++;
                        }
                    }
                }
                SetActionAnimation (activeSkillGlobal, activeSkillParams[0, 0], activeSkillParams[0, 1]);
                break;
            case 4://гл.стена
                // Skill 4 lays a field point with the skill damage on every column of the target
                // row; ProcessAOEandDOT applies it each turn and ProcessFieldPoint counts down its
                // 3 turns.
                for (int i = 1; i <= screenLinesNumberX; i++) {
					fieldPoints [activeSkillParams [0, 0], i].SetPoint (activeSkillDamage, 0, 3); //Last param in Turns
                }
                SetActionAnimation (activeSkillGlobal, activeSkillParams[0, 0], activeSkillParams[0, 1]);
                break;
            case 5://призр
                // Skill 5 deals no damage itself: effect 3 lasts 3 turns, causes over-time damage
                // in ProcessAOEandDOT and, if the minion dies, passes to another minion through
                // ApplyMaleficVisions.
                items [activeSkillParams [0, 0], activeSkillParams [0, 1]].PutEffect (3, 3);
                items [activeSkillParams [0, 0], activeSkillParams [0, 1]].itemObject.GetComponent<SpriteRenderer> ().color = new Color32 (163, 52, 188, 255);
                SetActionAnimation (activeSkillGlobal, activeSkillParams[0, 0], activeSkillParams[0, 1]);
                break;
            case 6://смертьзап.
                // Skill 6 damages the target and, if it survives, holds it for 3 turns with effect
                // 4.
                DamageMinion (activeSkillParams [0, 0], activeSkillParams [0, 1], activeSkillDamage, 4);
                items [activeSkillParams [0, 0], activeSkillParams [0, 1]].itemObject.GetComponent<SpriteRenderer> ().color = new Color32 (163, 52, 188, 255);
                SetActionAnimation (activeSkillGlobal, activeSkillParams[0, 0], activeSkillParams[0, 1]);
                break;
            case 7://м.снайпер
                // Skill 7 doubles its damage against a minion already below full health.
                if (items [activeSkillParams [0, 0], activeSkillParams [0, 1]].minionHP < items [activeSkillParams [0, 0], activeSkillParams [0, 1]].minionHPMax) {
                    activeSkillDamage *= 2;
                }
                DamageMinion (activeSkillParams [0, 0], activeSkillParams [0, 1], activeSkillDamage, 0);
                SetActionAnimation (activeSkillGlobal, activeSkillParams[0, 0], activeSkillParams[0, 1]);
                break;
            case 8://разр.см
                //генерим объекты
                while(true) {
                    //чистим списки
                    targetsCount = 0;
                    // Skill 8 takes the first three minions in scan order, lowest row first and
                    // left to right within a row, doubling damage on wounded ones; a single pass
                    // always settles it.
                    minionsCount = 0;
                    for (int j = 1; j <= screenLinesNumberY; j++) {
                        for (int i = 1; i <= screenLinesNumberX; i++) {
                            if (items [j, i].itemType != minionItemType) continue;
                            activeSkillParams [targetsCount, 0] = j;
                            activeSkillParams [targetsCount, 1] = i;
                            if (items [j, i].minionHP < items [j, i].minionHPMax) {
                                activeSkillParams [targetsCount, 2] = activeSkillDamage * 2;
                            } else {
                                activeSkillParams [targetsCount, 2] = activeSkillDamage;
                            }
                            activeSkillParams [targetsCount, 3] = 0;
                            targetsCount++;
                            minionsCount++;
                            if (targetsCount == 3) break;
                        }
                        if (targetsCount == 3) break;
                    }
                    if (targetsCount >= 3 || targetsCount >= minionsCount) break;
                }
                //наносим дамаг по ним с учетом списков
                for (int t = 0; t < targetsCount; t++) {
                    DamageMinion (activeSkillParams [t, 0], activeSkillParams [t, 1], activeSkillParams [t, 2], 0);
                    SetActionAnimation (activeSkillGlobal, activeSkillParams [t, 0], activeSkillParams [t, 1]);
                }
                break;
            case 9://тунг.удар
                targetsCount = 0;
                minionsCount = 0;
                // Skill 9 covers a 5 by 5 square around the target clipped to the screen, shaking
                // every cell; the target takes full damage and other minions half, so 7 gives them
                // 3.
                y = activeSkillParams[0, 0];
                x = activeSkillParams[0, 1];

                //активируем анимацию обязательно внутри малого цикла чтобы анимация была с теми же спрайтами
                jFrom = activeSkillParams [0, 0] - 2; if (jFrom < 1) jFrom = 1;
                iFrom = activeSkillParams [0, 1] - 2; if (iFrom < 1) iFrom = 1;
                jTo = activeSkillParams [0, 0] + 2; if (jTo > screenLinesNumberY) jTo = screenLinesNumberY;
                iTo = activeSkillParams [0, 1] + 2; if (iTo > screenLinesNumberX) iTo = screenLinesNumberX;

                for (int j = jFrom; j <= jTo; j++) {
                    for (int i = iFrom; i <= iTo; i++) {
                        MarkObjectForShake (j, i, 0.7f, 15f, 0);
                        if (items [j, i].itemType != minionItemType)
                            continue;
                        activeSkillParams [targetsCount, 0] = j;
                        activeSkillParams [targetsCount, 1] = i;
                        if ((y != j || x != i)) {
                            activeSkillParams [targetsCount, 2] = Mathf.RoundToInt (activeSkillDamage / 2);
                        } else {
                            activeSkillParams [targetsCount, 2] = activeSkillDamage;
                        }
                        targetsCount++;
                    }
                }
                for (int t = 0; t < targetsCount; t++) {
                    DamageMinion (activeSkillParams [t, 0], activeSkillParams [t, 1], activeSkillParams [t, 2], 0);
                }
                SetActionAnimation (activeSkillGlobal, y, x);
                break;
            case 10://сиеня
                // Skill 10 places effect 5 for 7 turns and then hits the target; ProcessAOEandDOT
                // uses that effect for over-time damage.
                items [activeSkillParams [0, 0], activeSkillParams [0, 1]].PutEffect (5, 7); //Последний PutEffect параметр - длительность
                SetActionAnimation (activeSkillGlobal, activeSkillParams[0, 0], activeSkillParams[0, 1]);
                DamageMinion (activeSkillParams [0, 0], activeSkillParams [0, 1], activeSkillDamage, 0);
                break;
            case 11://сраг.меньер
                // Skill 11 chains up to five hits. Each pass visits visible live minions, skipping
                // each with a 51 in 101 chance and skipping the one hit last, so a minion can be
                // hit again later but not twice in a row. At most 101 passes are made.
                attempts = 0;
                targetsCount = 0;
                while(true) {
                    for (int j = 1; j <= screenLinesNumberY; j++) {
                        for (int i = 1; i <= screenLinesNumberX; i++) {
                            if (items [j, i].itemType != minionItemType)
                                continue;
                            if (UnityEngine.Random.Range (0, 101) <= 50)
                                continue;
                            if (items [j, i].minionHP <= 0)
                                continue;
                            if (j == y && i == x)
                                continue;
                            DamageMinion (j, i, activeSkillDamage, 0);
                            SetActionAnimation (activeSkillGlobal, j, i);
                            targetsCount++;
                            y = j;
                            x = i;
                            if (targetsCount >= 5)
                                break;
                        }
                        if (targetsCount >= 5)
                            break;
                    }
                    attempts++;
                    if (targetsCount >= 5 || attempts > 100)
                        break;
                }
                break;
            case 12://земг
                targetsCount = 0;
                minionsCount = 0;
                y = activeSkillParams[0, 0];
                x = activeSkillParams[0, 1];
                // Skill 12 lays field points and deals damage on the 3 by 3 square around the
                // target; DamageMinion ignores cells that are not minions.
                jFrom = activeSkillParams [0, 0] - 1; if (jFrom < 1) jFrom = 1;
                iFrom = activeSkillParams [0, 1] - 1; if (iFrom < 1) iFrom = 1;
                jTo = activeSkillParams [0, 0] + 1; if (jTo > screenLinesNumberY) jTo = screenLinesNumberY;
                iTo = activeSkillParams [0, 1] + 1; if (iTo > screenLinesNumberX) iTo = screenLinesNumberX;
                for (int j = jFrom; j <= jTo; j++) {
                    for (int i = iFrom; i <= iTo; i++) {
                        fieldPoints[j, i].SetPoint(activeSkillDamage, 0, 3);
                        DamageMinion(j, i, activeSkillDamage, 0);
                    }
                }
                SetActionAnimation(activeSkillGlobal, activeSkillParams[0, 0], activeSkillParams[0, 1]);
                break;
            case 13://нем.стена
                targetsCount = 0;
                minionsCount = 0;
                y = activeSkillParams[0, 0];
                x = activeSkillParams[0, 1];
                // Skill 13 hits minions in the target column from 2 rows below to 3 rows above;
                // hitting two or more refunds one attack charge, up to the pool.
                jFrom = activeSkillParams [0, 0] - 2; if (jFrom < 1) jFrom = 1;
                jTo = activeSkillParams [0, 0] + 3; if (jTo > screenLinesNumberY) jTo = screenLinesNumberY;
                for (int j = jFrom; j <= jTo; j++) {
                    if (items [j, x].itemType != minionItemType)
                        continue;
                    activeSkillParams [targetsCount, 0] = j;
                    activeSkillParams [targetsCount, 1] = x;
                    activeSkillParams [targetsCount, 2] = activeSkillDamage;
                    targetsCount++;
                    minionsCount++;
                }
                if (minionsCount >= 2 && attackCharge < activeChampionInfo.aaPool) {
                    attackCharge += 1;
                }
                for (int t = 0; t < targetsCount; t++) {
                    DamageMinion (activeSkillParams [t, 0], activeSkillParams [t, 1], activeSkillParams [t, 2], 0);
                }
                SetActionAnimation (activeSkillGlobal, y, x);
                break;
            case 14://имп.удар
                targetsCount = 0;
                minionsCount = 0;
                y = activeSkillParams[0, 0];
                x = activeSkillParams[0, 1];
                // Skill 14 hits the target and its four direct neighbours, a plus shape within the
                // 3 by 3 square, with the same refund rule.
                jFrom = activeSkillParams [0, 0] - 1; if (jFrom < 1) jFrom = 1;
                iFrom = activeSkillParams [0, 1] - 1; if (iFrom < 1) iFrom = 1;
                jTo = activeSkillParams [0, 0] + 1; if (jTo > screenLinesNumberY) jTo = screenLinesNumberY;
                iTo = activeSkillParams [0, 1] + 1; if (iTo > screenLinesNumberX) iTo = screenLinesNumberX;
                for (int j = jFrom; j <= jTo; j++) {
                    for (int i = iFrom; i <= iTo; i++) {
                        if (j == y || i == x) {
                            if (items [j, i].itemType != minionItemType)
                                continue;
                            activeSkillParams [targetsCount, 0] = j;
                            activeSkillParams [targetsCount, 1] = i;
                            activeSkillParams [targetsCount, 2] = activeSkillDamage;
                            targetsCount++;
                            minionsCount++;
                        }
                    }
                }
                if (minionsCount >= 2 && attackCharge < activeChampionInfo.aaPool) {
                    attackCharge += 1;
                }
                for (int t = 0; t < targetsCount; t++) {
                    DamageMinion (activeSkillParams [t, 0], activeSkillParams [t, 1], activeSkillParams [t, 2], 0);
                }
                SetActionAnimation (activeSkillGlobal, y, x);
                break;
            case 15://пожиратель
                // Skill 15 only starts its animation; damage is dealt later as each of ten bolts
                // reaches a minion in ProcessActionAnimation.
                SetActionAnimation (activeSkillGlobal, activeSkillParams[0, 0], activeSkillParams[0, 1]);
                break;
            case 16://регресс
                //смотрим сколько объектов выше по столбцу
                targetsCount = 0;
                minionsCount = 0;
                y = activeSkillParams[0, 0];
                x = activeSkillParams[0, 1];
                // Skill 16 damages minions from the target row up to tossRangeY rows higher,
                // clipped at row 9, then throws the target up to the top row of that range. The
                // animation stores column and row as x and y of plain vectors, read back as
                // indices in ProcessActionAnimation.
                if (items [y, x].minionType == 2 || items [y, x].minionType == 3) {
                    tossRangeY = 2;
                }
                jTo = activeSkillParams [0, 0] + tossRangeY; if (jTo > screenLinesNumberY) jTo = screenLinesNumberY;
                for (int j = y; j <= jTo; j++) {
                    if (items [j, x].itemType != minionItemType)
                        continue;
                    activeSkillParams [targetsCount, 0] = j;
                    activeSkillParams [targetsCount, 1] = x;
                    activeSkillParams [targetsCount, 2] = activeSkillDamage;
                    targetsCount++;
                    minionsCount++;
                }
                //наносим дамаг по ним с учетом списков
                for (int t = 0; t < targetsCount; t++) {
                    DamageMinion (activeSkillParams [t, 0], activeSkillParams [t, 1], activeSkillParams [t, 2], 0);
                }
                //задаем анимацию отбрасывания
                animations [activeSkillLocal].targets [animations [activeSkillLocal].targetsCounter, 0] = y;
                animations [activeSkillLocal].targets [animations [activeSkillLocal].targetsCounter, 1] = x;
                animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (x, y, 0f);
                animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (x, jTo, 0f);
                animations [activeSkillLocal].targetsCounter++;
                animations [activeSkillLocal].inProgress = true;
                animations [activeSkillLocal].skill = activeSkillGlobal;
                //отправляем цель на верхнюю позицию
                items [y, x].isMoving = true;
                // The target is sent to where the item at the top row stands;
                // ProcessActionAnimation moves the column and RearrangeItemsByCoords fixes the
                // grid afterwards.
                items [y, x].targetPoint = items [jTo, x].itemObject.transform.position;
                break;
            case 17:
                targetsCount = 0;
                minionsCount = 0;
                y = activeSkillParams[0, 0];
                x = activeSkillParams[0, 1];
                // Skill 17 hits every minion in a 5 by 5 square with full damage, giving survivors
                // effect 6 for 2 turns.
                jFrom = activeSkillParams [0, 0] - 2; if (jFrom < 1) jFrom = 1;
                iFrom = activeSkillParams [0, 1] - 2; if (iFrom < 1) iFrom = 1;
                jTo = activeSkillParams [0, 0] + 2; if (jTo > screenLinesNumberY) jTo = screenLinesNumberY;
                iTo = activeSkillParams [0, 1] + 2; if (iTo > screenLinesNumberX) iTo = screenLinesNumberX;
                for (int j = jFrom; j <= jTo; j++) {
                    for (int i = iFrom; i <= iTo; i++) {
                        MarkObjectForShake (j, i, 0.7f, 15f, 0);
                        if (items [j, i].itemType != minionItemType)
                            continue;
                        activeSkillParams [targetsCount, 0] = j;
                        activeSkillParams [targetsCount, 1] = i;
                        activeSkillParams [targetsCount, 2] = activeSkillDamage;
                        targetsCount++;
                    }
                }
                for (int t = 0; t < targetsCount; t++) {
                    DamageMinion (activeSkillParams [t, 0], activeSkillParams [t, 1], activeSkillParams [t, 2], 6);
                }
                SetActionAnimation (activeSkillGlobal, y, x);
                break;
            case 18://м.удар
                for (int i = (activeSkillParams [0, 1] - 1); i <= (activeSkillParams [0, 1] + 1); i++) {
                    if (i >= 1 && i <= screenLinesNumberX) {
                        // Skill 18 deals half damage to minions in the rows below the target in
                        // its column and both neighbours, then full damage with effect 4 on the
                        // target.
                        for (int j = 1; j <= activeSkillParams [0, 0] - 1; j++) {
                            if (items [j, i].itemType != minionItemType)
                                continue;
                            DamageMinion (j, i, activeSkillDamage / 2, 0);
                        }
                    }
                }
                DamageMinion (activeSkillParams [0, 0], activeSkillParams [0, 1], activeSkillDamage, 4);
                SetActionAnimation (activeSkillGlobal, activeSkillParams [0, 0], activeSkillParams [0, 1]);
                break;
		}

		//проиграть звук скилла
		if(activeSkillGlobal > 0) {
			if (gameSaveData.soundsOn && SoundManager.instance != null)
			{
				// The clip index is the skill number minus one.
				SoundManager.instance.PlaySingle(0, sfxChampionsSkills[activeSkillGlobal-1], 1f);
			}
		}

		//ставим параметры, обозначающие, что всё отработано
		activeSkillGlobal = 0;
        // Clearing the selection returns the highlight to the attack button and makes a targeted
        // skill need a new selection.
        activeSkillLocal = 0;
        activeSkillParams[0, 0] = 0;
        activeSkillParams[0, 1] = 0;
    }

	//нанисение повреждения
	public void DamageMinion(int j, int i, int damage, int effect) {
		//если не миньон - выходим
		if (items[j, i].itemType != minionItemType) return;

		//наносим дамаг
		items [j, i].minionHP -= damage;

		// On death the minion is flagged for removal and counts as a kill for every goal that
		// applies. Each kill in a super level counts as a super kill, because every minion made
		// there is a super minion.
		if (items [j, i].minionHP <= 0) {
			items [j, i].match = true;
			matchCount++;
			minionsLeft--; 
			if (minionsLeft < 0) {
				minionsLeft = 0;
			}
			minionsKilled++;
			if (levelType == 3) {
				superMinionsKilled++;
			}
			if(levelType == 4) {
				if(items [j, i].minionType == 3) {
					megaMinionsKilled++;
				}
			}
			// State 2 starts a match check and removal chain at once, outside the normal turn
			// flow.
			actionState = 2;
			if(items[j, i].HasEffect(3)) {
				ApplyMaleficVisions ();
			}
		} else {
			// A survivor gains the effect: 1 and 6 last 2 turns, 2 and 4 last 3; effect 0 adds
			// nothing.
			switch (effect) {
			case 1:
				items [j, i].PutEffect (effect, 2); //последний параметр - длительность
				break;
			case 2:
				items [j, i].PutEffect (effect, 3); //последний параметр - длительность
				break;
			case 4:
				items [j, i].PutEffect (effect, 3); //последний параметр - длительность
				break;
			case 6:
				items [j, i].PutEffect (effect, 2); //последний параметр - длительность
				break;
			}
		}

		// Health bars and tints are redrawn after every hit.
		UpdateMinionsVisualHPandEffects ();
	}

	//ограничитель поворотов для Point в ячейке объекта
	public void ProcessFieldPoint() {
		for (int i = 1; i <= screenLinesNumberX; i++) {
			for (int j = 1; j <= screenLinesNumberY; j++) {
				// Each active field point loses one turn and is cleared when it reaches 0.
				if (fieldPoints [j, i].turns > 0) {
					fieldPoints [j, i].turns--;
					if (fieldPoints [j, i].turns == 0) {
						fieldPoints [j, i].ClearPoint ();
					}
				}
			}
		}
	}

	//обработка AOE и DOT дамагов
	public void ProcessAOEandDOT() {
		bool actionInitiated = false;
		int level = 0;
		// At state 7, visible minions standing on active field points take that damage, and live
		// minions with effect 3 or 5 take over-time damage from the champion's second skill for
		// effect 3 or first skill for effect 5. Per-turn flags allow one hit of each kind per
		// minion per turn. Any hit goes back to state 2 so kills are removed; the chain later
		// returns here, finds the flags set, and moves on to state 8.
		if (actionState == 7) {
			for (int i = 1; i <= screenLinesNumberX; i++) {
				for (int j = 1; j <= allLinesNumberY; j++) {
					if (items [j, i].itemType == minionItemType) {
						//Купол
						if (screenLinesNumberY >= j && screenLinesNumberX >= i) {
							// The bounds test limits field damage to visible rows.
							if (fieldPoints [j, i].turns > 0 && !items [j, i].AOEDamagedCurrentTurn) {
								DamageMinion (j, i, fieldPoints [j, i].damage, 0);
								items [j, i].AOEDamagedCurrentTurn = true;
								actionInitiated = true;
							}
						}
						//ДОТы
						if (items [j, i].minionHP > 0) {
							foreach (int effType in items[j, i].effect) {
								switch (effType) {
								case 3:
								case 5:
									// When both effects are present, effect 5 sets the level last
									// and wins.
									if (items [j, i].HasEffect (3)) level = 1;
									if (items [j, i].HasEffect (5)) level = 0;
									if (items [j, i].DOTDamagedCurrentTurn) break;
									DamageMinion (j, i, activeChampionData.championsSkillsDamage [activeChampionInfo.id, level, activeChampionInfo.skillsLevels[level]-1], 0);
									items [j, i].DOTDamagedCurrentTurn = true;
									actionInitiated = true;
									break;
								}
							}
						}
					}
				}
			}
			if (actionInitiated) {
				actionState = 2;
			} else {
				actionState = 8;
			}
		}
	}

	//Добавляет эффект случайному миньону объекту
	private void ApplyMaleficVisions() {
		// Spreads effect 3 when a carrier dies: collects every live visible minion, picks one at
		// random, gives it effect 3 for 4 turns with its visual and tint, and marks it as already
		// hit this turn so over-time damage waits for the next one. With no live minion nothing
		// happens.
		int randomMinion = 0;
		int[,] minions = new int[30,2];
		int counter = 0;
		for (int i = 1; i <= screenLinesNumberX; i++) {
			for (int j = 1; j <= screenLinesNumberY; j++) {
				if (items [j, i].itemType != minionItemType)
					continue;
				if (items [j, i].minionHP <= 0)
					continue;
				minions [counter, 0] = j;
				minions [counter, 1] = i;
				counter++;
			}
		}
		if (counter > 0) {
			randomMinion = UnityEngine.Random.Range (0, counter);
			items [minions[randomMinion,0], minions[randomMinion,1]].PutEffect (3, 4);
			items [minions[randomMinion,0], minions[randomMinion,1]].DOTDamagedCurrentTurn = true;
			items [minions[randomMinion,0], minions[randomMinion,1]].animationEffect [0] = Instantiate (animationPrefabs [3], new Vector3(items [minions[randomMinion,0], minions[randomMinion,1]].itemObject.transform.position.x, items [minions[randomMinion,0], minions[randomMinion,1]].itemObject.transform.position.y, -5f), Quaternion.identity);
			items [minions [randomMinion, 0], minions [randomMinion, 1]].animationEffect [0].transform.parent = items [minions [randomMinion, 0], minions [randomMinion, 1]].itemObject.transform;
			items [minions [randomMinion, 0], minions [randomMinion, 1]].itemObject.GetComponent<SpriteRenderer> ().color = new Color32 (163, 52, 188, 255);
		}
	}

	//подготовка игрового процесса анимации
	private void SetActionAnimation (int skill, int j, int i) {
		// Records one target for the selected skill slot at index targetsCounter, chooses its
		// prefab and start and end points, instantiates it, and for some skills parents, rotates
		// or hides it; repeated calls for one cast fill successive indices. Persistent skills get
		// a duration in turns that TurnEndRoutine counts down.
		GameObject animationObject;
		float animationAngle = 0f;

		//запоминаем скилл и цель анимации
		animations[activeSkillLocal].skill = skill;
		animations [activeSkillLocal].targets [animations [activeSkillLocal].targetsCounter, 0] = j;
		animations [activeSkillLocal].targets [animations [activeSkillLocal].targetsCounter, 1] = i;

		//подставляем необходимый префаб анимации
		animationObject = animationPrefabs [0];
		// Skills without a case here keep prefab 0.
		switch (skill) {
		case 1:
		case 2:
			animationObject = animationPrefabs [0];
			break;
		case 3:
			animationObject = animationPrefabs [1];
			break;
		case 4:
			animationObject = animationPrefabs [2];
			break;
		case 5:
			animationObject = animationPrefabs [3];
			break;
		case 6:
			animationObject = animationPrefabs [4];
			break;
		case 7:
		case 8:
			animationObject = animationPrefabs [5];
			break;
		case 9:
			animationObject = animationPrefabs [6];
			break;
		case 10:
			animationObject = animationPrefabs [7];
			break;
		case 11:
			animationObject = animationPrefabs [8];
			break;
		case 12:
			animationObject = animationPrefabs [9];
			break;
		case 13:
			animationObject = animationPrefabs [10];
			break;
		case 14:
			animationObject = animationPrefabs [11];
			break;
		case 15:
			animationObject = animationPrefabs [12];
			break;
        case 18:
			animationObject = animationPrefabs [13];
			break;
		}

		//подставляем координаты
		switch (skill) {
		case 1:
		case 2:
		case 7:
			// Projectiles of skills 1, 2 and 7 fly from (0, -4) below the board to the target.
			animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (0.0f, -4.0f, -5f);
			animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items [j, i].itemObject.transform.position.x, items [j, i].itemObject.transform.position.y, -5f);
			// The angle turns the projectile toward the target: the vector runs from target to
			// start, its unsigned angle from up is taken, and the sign flips for targets right of
			// the start. For a target at (2, 0) the vector (-2, -4) is 153.4 degrees from up,
			// giving 180 + 153.4 = 333.4.
			Vector3 targetVector1 = animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter]+animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter]*-1f;
			if (targetVector1.x < 0) {
				animationAngle = 180f - Vector2.Angle (Vector2.up, new Vector2 (targetVector1.x, targetVector1.y))*-1f; 
			} else {
				animationAngle = 180f - Vector2.Angle (Vector2.up, new Vector2 (targetVector1.x, targetVector1.y)); 
			}
			break;
		case 3:
			animations [activeSkillLocal].startPositions[animations [activeSkillLocal].targetsCounter] = new Vector3 (items [j, i].itemObject.transform.position.x, -4.0f, -5f);
			animations [activeSkillLocal].targetsPositions[animations [activeSkillLocal].targetsCounter] = new Vector3 (items [j, i].itemObject.transform.position.x, 6.5f, -5f);
			break;
		case 4:
			animations [activeSkillLocal].startPositions[animations [activeSkillLocal].targetsCounter] = new Vector3 (0f, items [j, i].itemObject.transform.position.y - 0.18f, -5f);
			animations [activeSkillLocal].targetsPositions[animations [activeSkillLocal].targetsCounter] = animations [activeSkillLocal].startPositions[animations [activeSkillLocal].targetsCounter];
			// Field effects stay in place for 3 turns; skill 10's stays for 7.
			animations[activeSkillLocal].duration = 3f;
			animations[activeSkillLocal].persistent = true;
			break;
		case 5:
			animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items[j, i].itemObject.transform.position.x, items[j, i].itemObject.transform.position.y, -5f);
			animations [activeSkillLocal].targetsPositions[animations [activeSkillLocal].targetsCounter] = animations [activeSkillLocal].startPositions[animations [activeSkillLocal].targetsCounter];
			animations[activeSkillLocal].duration = 3f;
			animations[activeSkillLocal].persistent = true;
			break;
		case 6:
			animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items[j, i].itemObject.transform.position.x, items[j, i].itemObject.transform.position.y, -5f);
			animations [activeSkillLocal].targetsPositions[animations [activeSkillLocal].targetsCounter] = animations [activeSkillLocal].startPositions[animations [activeSkillLocal].targetsCounter];
			animations[activeSkillLocal].duration = 3f;
			animations[activeSkillLocal].persistent = true;
			break;
		case 8:
			animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items[j, i].itemObject.transform.position.x, items[j, i].itemObject.transform.position.y - 0.8f, -5f);
			animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items [j, i].itemObject.transform.position.x, items [j, i].itemObject.transform.position.y - 1f, -5f);
			break;
		case 9:
		case 17:
			animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items[j, i].itemObject.transform.position.x, items[j, i].itemObject.transform.position.y, -5f);
			animations [activeSkillLocal].targetsPositions[animations [activeSkillLocal].targetsCounter] = animations [activeSkillLocal].startPositions[animations [activeSkillLocal].targetsCounter];
			break;
		case 10:
			animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items[j, i].itemObject.transform.position.x, items[j, i].itemObject.transform.position.y, -5f);
			animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter] = animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter];
			animations [activeSkillLocal].duration = 7f;
			animations [activeSkillLocal].persistent = true;
			break;
		case 11:
			if (animations [activeSkillLocal].targetsCounter == 0) {
				animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (0.0f, -4.0f, -5f);
			} else {
				// Each chain bolt after the first starts where the previous one ended.
				animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter - 1];
			}
			animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items [j, i].itemObject.transform.position.x, items [j, i].itemObject.transform.position.y, -5f);
			Vector3 targetVector2 = animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter]+animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter]*-1f;
			if (targetVector2.x < 0) {
				animationAngle = 180f - Vector2.Angle (Vector2.up, new Vector2 (targetVector2.x, targetVector2.y))*-1f; 
			} else {
				animationAngle = 180f - Vector2.Angle (Vector2.up, new Vector2 (targetVector2.x, targetVector2.y)); 
			}
			break;
		case 12:
			animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items [j, i].itemObject.transform.position.x + 0.21f, items [j, i].itemObject.transform.position.y - 0.06f, -5f);
			animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter] = animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter];
			animations [activeSkillLocal].duration = 3f;
			animations [activeSkillLocal].persistent = true;
			break;
		case 13:
			animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items [j, i].itemObject.transform.position.x, items [j, i].itemObject.transform.position.y + 2.55f, -5f);
			animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter] = animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter];
			break;
		case 14:
			animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items [j, i].itemObject.transform.position.x, items [j, i].itemObject.transform.position.y, -5f);
			animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter] = animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter];
			break;
		case 15:
			animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items [j, i].itemObject.transform.position.x, -2f, -5f);
			animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter] = new Vector3 (items [j, i].itemObject.transform.position.x, 6.5f, -5f);
			// Skill 15 makes ten bolts under the target column, alternating 0.1 left and right and
			// spaced downward from y -3; the main object is hidden.
			auxAnimationObjects = new GameObject[10];
			for (int k = 0; k < 10; k++) {
				float xOffset;
				if (k % 2 == 0) {
					xOffset = 0.1f;
				} else {
					xOffset = -0.1f;
				}
				// k / 0.9 grows by about 1.11 per bolt, so bolt 9 starts 10 units below y -3.
				float yOffset = k / 0.9f;
				Vector3 pos = new Vector3 (items [j, i].itemObject.transform.position.x + xOffset, -3f - yOffset, -5f);
				auxAnimationObjects [k] = Instantiate (animationObject, pos, Quaternion.identity);
			}
			break;
		case 18:
			animations [activeSkillLocal].startPositions[animations [activeSkillLocal].targetsCounter] = new Vector3 (items [j, i].itemObject.transform.position.x, -4f, -5f);
			animations [activeSkillLocal].targetsPositions[animations [activeSkillLocal].targetsCounter] = new Vector3 (items [j, i].itemObject.transform.position.x, items [j, i].itemObject.transform.position.y, -5f);
			break;
		}

		//создаем объект
		animations[activeSkillLocal].animationObjects [animations [activeSkillLocal].targetsCounter] = Instantiate(animationObject, animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter], Quaternion.identity);
		animations [activeSkillLocal].animationObjects [animations [activeSkillLocal].targetsCounter].transform.Rotate (0f, 0f, animationAngle);
		// The straight-line length is what ProcessActionAnimation compares the travelled distance
		// against.
		animations [activeSkillLocal].magnitudes [animations [activeSkillLocal].targetsCounter] = (animations [activeSkillLocal].targetsPositions [animations [activeSkillLocal].targetsCounter] - animations [activeSkillLocal].startPositions [animations [activeSkillLocal].targetsCounter]).magnitude;

		//полевые скилы помещаем в item и поворачиваем их
		switch (skill) {
		case 5:
		case 6:
		case 10:
			// Skills 5, 6 and 10 attach their effect to the minion's object so it follows the
			// minion.
			animations [activeSkillLocal].animationObjects [animations [activeSkillLocal].targetsCounter].transform.parent = items [j, i].itemObject.transform;
			break;
		case 8:
			Vector3 targetPoint = new Vector3 (animations [activeSkillLocal].animationObjects [animations [activeSkillLocal].targetsCounter].transform.position.x, animations [activeSkillLocal].animationObjects [animations [activeSkillLocal].targetsCounter].transform.position.y - 0.85f, animations [activeSkillLocal].animationObjects [animations [activeSkillLocal].targetsCounter].transform.position.z);
			// Skill 8 starts tilted 45 degrees around a point 0.85 below it and stays hidden until
			// its turn in the sequence.
			animations [activeSkillLocal].animationObjects [animations [activeSkillLocal].targetsCounter].transform.RotateAround (targetPoint, transform.forward, 45f);
			animations [activeSkillLocal].animationObjects [animations [activeSkillLocal].targetsCounter].SetActive(false);
			break;
		case 11:
			animations [activeSkillLocal].animationObjects [animations [activeSkillLocal].targetsCounter].SetActive(false);
			break;
		case 13:
			animations [activeSkillLocal].animationObjects [animations [activeSkillLocal].targetsCounter].transform.Rotate (-90f, 0f, 0f);
			break;
		case 15:
			animations [activeSkillLocal].animationObjects [animations [activeSkillLocal].targetsCounter].SetActive(false);
			break;
		}

		//увеличиваем кол-во анимаций
		animations [activeSkillLocal].targetsCounter++;

		//задаём флаги анимаций
		animations [activeSkillLocal].inProgress = true;
	}

	//обработка анимаций действий скиллов
	private void ProcessActionAnimation() {
		//обращение по каждой проигрываемой анимации по ее скиллу
		for(int i = 1; i < 4; i++) {
			//если анимация не проигрывается - выходим, если постоянна - выходим
			if (!animations [i].inProgress) continue;
			// Persistent animations are left to TurnEndRoutine; slot 0 is never played here.
			if (animations [i].persistent) continue;
			//флаг завершения анимации
			bool anyAnimationsInProgress = true;
			float speed, offset, destroyDelay;
			destroyDelay = 0.5f; //задержка уничтожения объекта по умолчанию

			// Projectile skills fly at their speed until they are within offset of the target,
			// then are destroyed after destroyDelay; skill 18 flies at 14, second only to skill 1,
			// and lingers 0.2 s.
			switch (animations [i].skill) {
			case 1:
			case 2:
			case 3:
			case 7:
			case 11:
			case 18:
				speed = 8f;
				offset = 0.5f;
				switch (animations [i].skill) {
				case 1:
					speed = 16f;
					break;
				case 3:
					speed = 6f;
					offset = 0f;
					break;
				case 7:
					speed = 10f;
					offset = 1f;
					break;
				case 11:
					offset = 0f;
					break;
				case 18:
					speed = 14f;
					offset = 1f;
					destroyDelay = 0.2f;
					break;
				}
				// Skill 11 bolts play one at a time in targetsSequence order; the others are
				// skipped this frame.
				for (int j = 0; j < animations [i].targetsCounter; j++) {
					if (animations [i].skill == 11) {
						if (j != animations [i].targetsSequence)
							continue;
						animations [i].animationObjects [j].SetActive(true);
					}
					//move spear
					Vector3 direction = animations [i].targetsPositions [j]-animations [i].startPositions [j];
					// Distance travelled is summed frame by frame because the object moves by
					// translation.
					if (animations [i].distances [j] < animations [i].magnitudes [j] - offset) {
						animations [i].distances [j] += (direction.normalized * Time.deltaTime * speed).magnitude;
						animations [i].animationObjects [j].transform.Translate (direction.normalized * Time.deltaTime * speed, Space.World);
						anyAnimationsInProgress = false;
					} else {
						if (animations [i].skill == 11) {
							animations [i].targetsSequence++;
							animations [i].animationObjects [j].SetActive(false);
						}
						Destroy (animations [i].animationObjects [j], destroyDelay);
					}
					//wait for the last bolt
					if (animations [i].skill == 11) {
						// The chain counts as finished once targetsSequence reaches five.
						anyAnimationsInProgress = false;
						if (animations [i].targetsSequence >= 5) {
							anyAnimationsInProgress = true;
						}
					}
				}
				break;
			case 8:
				//move dome
				for (int j = 0; j < animations [i].targetsCounter; j++) {
					if (j != animations [i].targetsSequence)
						continue;
					animations [i].animationObjects [j].SetActive(true);
					// Skill 8 swings each dome at 270 degrees per second until it has turned 60
					// degrees, one at a time, and ends after the third.
					float rotSpeed = -270f * Time.deltaTime;
					if (animations [i].rotationAngles [j] < 60f) {
						Vector3 targetPoint = new Vector3 (animations [i].animationObjects [j].transform.position.x, animations [i].animationObjects [j].transform.position.y - 0.85f, animations [i].animationObjects [j].transform.position.z);
						animations [i].animationObjects [j].transform.RotateAround (targetPoint, transform.forward, rotSpeed);
						animations [i].rotationAngles [j] += Mathf.Abs (rotSpeed);
					} else {
						animations [i].targetsSequence++;
						animations [i].animationObjects [j].SetActive(false);
						Destroy (animations [i].animationObjects [j], 0.5f);
					}
					anyAnimationsInProgress = false;
					if (animations [i].targetsSequence >= 3) {
						anyAnimationsInProgress = true;
					}
				}
				break;
			case 9:
			case 17:
				// Skills 9, 17, 13 and 14 end at once; only the destruction of their object is
				// delayed.
				Destroy (animations [i].animationObjects [0], 1f);
				break;
			case 13:
			case 14:
				Destroy (animations [i].animationObjects [0], 2f);
				break;
			case 15:
				speed = 5.5f;
				offset = 0.2f;
				// Each active bolt rises at 5.5 units per second toward the lowest live minion in
				// the target column and, within 0.3 units of it, deals the champion's third skill
				// damage and disappears. The animation ends when bolt 9 lands. With no live minion
				// the target row is 10, just above the screen.
				float hitDistance = 0.3f;
				Vector3 boltDirection = new Vector3 (animations [i].animationObjects [0].transform.position.x, 6.5f, -5f)-new Vector3 (animations [i].animationObjects [0].transform.position.x, -2f, -5f);
				for (int j = 0; j < 10; j++) {
					if (auxAnimationObjects [j].activeSelf) {
						//find next minions
						int[] firstAliveMinion = FindFirstAliveMinionY(animations [i].startPositions [0]);
						//move bolt
						float distToTarget = Vector3.Distance(auxAnimationObjects [j].transform.position, new Vector3 (items [firstAliveMinion[1], firstAliveMinion[0]].itemObject.transform.position.x, items [firstAliveMinion[1], firstAliveMinion[0]].itemObject.transform.position.y, -5f));
						if (distToTarget > hitDistance) {
							auxAnimationObjects [j].transform.Translate (boltDirection.normalized * Time.deltaTime * speed, Space.World);
							anyAnimationsInProgress = false;
						} else {
							DamageMinion (firstAliveMinion [1], firstAliveMinion [0], activeChampionData.championsSkillsDamage [activeChampionInfo.id, 2, activeChampionInfo.skillsLevels [2]-1], 0);
							auxAnimationObjects [j].SetActive (false);
							if (j == 9) {
								anyAnimationsInProgress = true;
								Destroy (animations [i].animationObjects [0]);
							}
						}
					}
				}
				break;
			case 16:
				float zPosition = -1f;
				// The tossed minion moves at 14 units per second; once any other item of the
				// column is found moving, speed drops to 5 for the rest of this pass.
				speed = 14f;
				//move row
				int xBound = (int)animations [i].targetsPositions [0].x;
				//настройка переменной замедления
                for (int j = 1; j <= allLinesNumberY; j++) {
					if (!items [j, xBound].isMoving)
						continue;
					anyAnimationsInProgress = false;
					if (j != animations [i].targets [0, 0])
						speed = 5f;
					if (items [j, xBound].itemType == minionItemType) {
						zPosition = -1f;
					} else {
						zPosition = 0f;
					}
					items [j, xBound].itemObject.transform.position = Vector3.MoveTowards (items [j, xBound].itemObject.transform.position, new Vector3 (items [j, xBound].targetPoint.x, items [j, xBound].targetPoint.y, zPosition), speed * Time.deltaTime);
					if (items [j, xBound].itemObject.transform.position.x == items [j, xBound].targetPoint.x && items [j, xBound].itemObject.transform.position.y == items [j, xBound].targetPoint.y) {
						items [j, xBound].isMoving = false;
						anyAnimationsInProgress = true;
						// When a moving item lands alive, every item from the row above the start
						// row up to the landing row is sent one cell lower, closing the gap left
						// by the toss; a target that died is only noted, and nothing moves.
						if (items [j, xBound].minionHP > 0) {
							//change positions
							for (int k = (int)animations [i].startPositions [0].y + 1; k <= (int)animations [i].targetsPositions [0].y; k++) {
								items [k, xBound].isMoving = true;
								items [k, xBound].targetPoint = GetCoordsOfCell (xBound, k - 1);
							}
						} else {
							//тут перемещать не надо ниче, раз зашибло объект то ничо двигать не нужно
							if (j == animations [i].targets [0, 0] && xBound == animations [i].targets [0, 1]) {
								animations [i].targetMinionDied = true;
							}
						}
					}
				}
				break;
			}

			//ends actions
			if (anyAnimationsInProgress) {
				// After skill 16 finishes in slot 1 with its target alive, the grid is rebuilt
				// from object positions so items match the cells they now occupy.
				if (animations[1].skill == 16 && !animations[1].targetMinionDied) {
					RearrangeItemsByCoords ();
				}
				animations [i].Clear ();
				UpdateMinionsVisualHPandEffects ();
			}
		}
	}

	//графики будут обновляться только во время смены ячейки
	private void UpdateMinionsVisualHPandEffects() {
		// Redraws the visible cells: a cell with health at or below 0 gets bar sprite 0, others a
		// step of health over maximum times 21, rounded, so 5 of 20 gives 5 and full health 21.
		// The tint then follows the entries of the effect array in order, so the last entry
		// decides the colour.
		for (int i = 1; i <= screenLinesNumberX; i++) {
			for (int j = 1; j <= screenLinesNumberY; j++) {
				//спрайты хп прошивки баров
				if (items [j, i].minionHP <= 0) {
					//если объект мертв
					items [j, i].hpBarObject.GetComponent<SpriteRenderer> ().sprite = spritesHPBarStates [0]; //спрайт
				} else {
					int hpBarStep = Mathf.RoundToInt (items [j, i].minionHP / items [j, i].minionHPMax * 21f); //RoundToInt
					items [j, i].hpBarObject.GetComponent<SpriteRenderer> ().sprite = spritesHPBarStates [hpBarStep]; //спрайт
					//отдельная обработка эффектов объекта
					foreach (int effType in items[j, i].effect) {
						switch (effType) {
						case 1:
							items [j, i].itemObject.GetComponent<SpriteRenderer> ().color = new Color32 (59, 187, 240, 255);
							break;
						case 2:
							items [j, i].itemObject.GetComponent<SpriteRenderer> ().color = new Color32 (59, 187, 240, 255);
							break;
						case 4:
							items [j, i].itemObject.GetComponent<SpriteRenderer> ().color = new Color32 (128, 128, 128, 255);
							break;
						case 6:
							items [j, i].itemObject.GetComponent<SpriteRenderer> ().color = new Color32 (128, 128, 128, 255);
							break;
						default:
							items [j, i].itemObject.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
							break;
						}
					}
				}
			}
		}
	}

	//проверка на наличие анимаций
	private bool AnimationsInProgress() {
		// Only non-persistent animations in slots 1 to 3 count, so lingering field effects don't
		// block input or match checks.
		bool status = false;

		//ищем непостоянные анимации в процессе
		for(int i = 1; i < 4; i++) {
			if (animations [i].inProgress && !animations [i].persistent) {
				status = true;
			}
		}
		return status;
	}

	//сброс всех анимаций на начальную установку
	private void AnimationsClear() {
		//выключаем анимации
		for(int i = 1; i < 4; i++) {
			// Slot 0 is not cleared here.
			animations [i].Clear ();
		}
	}

	//маркировка миньонов на встряхивание
	private void MarkObjectForShake(int j, int i, float duration, float magnitude, int type) {
		// shakeTill is the Time.time at which shaking stops; type 0 jitters sideways, type 1
		// sinks.
		items [j, i].shakeTill = Time.time + duration;
		items [j, i].shakeMagnitude = magnitude;
		items [j, i].shakeType = type;
	}

	//встряхивание миньонов, ранее помеченных для этой цели
	private void ShakeObjects() {
		float shakeX = 0, shakeY = 0;
		float zPosition = 0;
		// innerTimer only grows and drives the jitter phase.
		innerTimer += Time.deltaTime;
		for (int i = 1; i<=screenLinesNumberX; i++) {
			for (int j = 1; j<=screenLinesNumberY; j++) {
				if (items [j, i].shakeTill <= 0) continue;
				if (items [j, i].itemType == minionItemType) {
					zPosition = -1f;
				} else {
					zPosition = 0f;
				}
				shakeX = items [j, i].itemObject.transform.position.x;
				shakeY = items [j, i].itemObject.transform.position.y;
				//0 = shakeX, 1 = shakeX&Y
				if (items [j, i].shakeType == 0) {
					// Type 0 rebuilds x from the cell's centre each frame, plus
					// PingPong(innerTimer, m) - m / 2 scaled by deltaTime; with m = 10 and 0.016 s
					// frames the offset stays within 0.08 units.
					shakeX = initialPoint.x + (itemOffset + 0.03f) * (i - 1) + (Mathf.PingPong (innerTimer, items [j, i].shakeMagnitude) - items [j, i].shakeMagnitude / 2f) * Time.deltaTime;
					items [j, i].itemObject.transform.position = new Vector3 (shakeX, items [j, i].itemObject.transform.position.y, zPosition);
				} else {
					// Type 1 lowers the object 0.2 units per second while the shake lasts.
					items [j, i].itemObject.transform.position = new Vector3 (shakeX, shakeY - 0.2f * Time.deltaTime, zPosition);
				}
				// When time runs out, type 0 snaps back to the cell centre; type 1 stays where it
				// sank.
				if (items [j, i].shakeTill <= Time.time) {
					items [j, i].shakeTill = 0f;
					items [j, i].shakeMagnitude = 0f;
					//0 = shakeX, 1 = shakeX&Y
					if (items [j, i].shakeType == 0) {
						items [j, i].itemObject.transform.position = new Vector3 (initialPoint.x + (itemOffset + 0.03f) * (i - 1), initialPoint.y + (itemOffset + 0.03f) * (j - 1), zPosition);
					}
				}
			}
		}
	}

	//анимация, подсветки башни красным от удара
	private void MarkTowerForDamageAnimation() {
		towerDamageAnimationTime = Time.time + 1.5f;
	}

	//анимация мигающей красной подсветки башни
	private void AnimateTowerDamage() {
		if (towerDamageAnimationTime <= 0) return;
		// The green and blue channels pulse between 100 and 200, so the tower flashes red for 1.5
		// s and then returns to white.
		int colorSwitch = (int)(Mathf.PingPong (Time.time * 300f, 100f)) + 100;
		towerImageObject.GetComponent<Image> ().color = new Color32 (255, (byte)colorSwitch, (byte)colorSwitch, 255);
		if (Time.time > towerDamageAnimationTime) {
			towerDamageAnimationTime = 0f;
			towerImageObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
		}
	}

	//выход
	public void ExitGame() {
		PlayTapSFX();
        Application.Quit();
    }

	//запуск паузального меню
	public void ProcessPause() {
		// Toggles between play and pause by gameState; pausing sets timeScale to 0, which stops
		// deltaTime-based movement, and shows the exit panel. After the level ends, gameState 0
		// changes nothing.
		PlayTapSFX ();

		//если игра продолжается - пауза
		if (gameState == 1) {
			gameState = 2;
			Time.timeScale = 0;
			ShowGameMenu (true);
			return;
		}

		//если игра на паузе
		if (gameState == 2) {
			gameState = 1;
			Time.timeScale = 1;
			ShowGameMenu (false);
			return;
		}
	}

	//отображение объектов выхода из игры
	public void ShowGameMenu(bool action) {
		panelExit.SetActive (action);
	}

	//выход в лобби
	public void ReturnToLeveling() {
		// Through ProcessPause a paused game returns to timeScale 1 before the Leveling scene
		// loads.
		PlayTapSFX ();

		//снимаем паузу
		ProcessPause ();
        SceneManager.LoadScene("Leveling");
    }

	//пометить объекты на соседства смежные объекты
	private void MarkAdjacentItems() {
		int iAdj, jAdj, length, positionInLine;

		// Marks lines of three or more in the visible rows. Each run is measured from its start
		// while itemType and minionType stay equal, so minions of different kinds never join a
		// line. Only unmarked cells take the length, so a run of 5 from column 1 marks columns 1
		// to 5 with 5 and the later scans from columns 2 and 3 change nothing. In a minion run,
		// the newly marked cell at position length / 2 + 1 is flagged for upgrade, the middle of a
		// line of three.
		for (int j = 1; j <= screenLinesNumberY; j++) {
			for (int i = 1; i <= (screenLinesNumberX - 2); i++) {

				//определяем смежные объекты по горизонтали
				iAdj = i + 1;
				length = 1;
				positionInLine = 1;
				for (; iAdj <= screenLinesNumberX; iAdj++) {
					if (items [j, iAdj].itemType != items [j, i].itemType) {
						break;
					}
					if (items [j, iAdj].minionType != items [j, i].minionType) {
						break;
					}

					length++;
				}

				//если есть match, то пометить элементы
				if (length > 2) {
					iAdj = i;
					for (; iAdj < i + length; iAdj++) {
						if (items [j, iAdj].iAdjacency == 0) {
							items [j, iAdj].iAdjacency = length;
							if (items [j, i].itemType == minionItemType && positionInLine == length / 2 + 1) {
								items [j, iAdj].minionToImprove = true;
							}
							positionInLine++;
						}
					}
				}
			}
		}

		// Vertical lines follow the same rules along each column.
		for (int i = 1; i <= screenLinesNumberX; i++) {
			for (int j = 1; j <= (screenLinesNumberY - 2); j++) {
				//смежные по вертикали
				jAdj = j + 1;
				length = 1;
				positionInLine = 1;
				for (; jAdj <= screenLinesNumberY; jAdj++) {
					if (items [jAdj, i].itemType != items [j, i].itemType) {
						break;
					}
					if (items [jAdj, i].minionType != items [j, i].minionType) {
						break;
					}

					length++;
				}

				//если есть match, то пометить элементы
				if (length > 2) {
					jAdj = j;
					for (; jAdj < j + length; jAdj++) {
						if (items [jAdj, i].jAdjacency == 0) {
							items [jAdj, i].jAdjacency = length;
							if (items [j, i].itemType == minionItemType && positionInLine == length / 2 + 1) {
								items [jAdj, i].minionToImprove = true;
							}
							positionInLine++;
						}
					}
				}
			}
		}
	}

	//очищаем смежные объекты
	private void ResetAdjacency() {
		// Clears the marks after CheckCompleteLines so the next check starts from none.
		for (int j = 1; j <= screenLinesNumberY; j++) {
			for (int i = 1; i <= screenLinesNumberX; i++) {
				items [j, i].iAdjacency = 0;
				items [j, i].jAdjacency = 0;
				items [j, i].minionToImprove = false;
			}
		}
	}

	//отображение помощи
	private void ShowHelp() {
		// Shown only on level 1 and only for panels 0 to 4.
		if (gameSaveData.currentLevel != 1 || helpStatus > 4)
			return;
		helpPanels [helpStatus].SetActive (true);
	}
	public void CloseHelp() {
		PlayTapSFX ();
		// Hides every help panel and moves on to the next one.
		for (int i = 0; i <= 4; i++) {
			helpPanels [i].SetActive (false);
		}
		helpStatus++;
	}

	//камера, регулирование размерности экрана
	private void SetCamera()
	{
		float height;
		// The layout is designed for 480 by 800 pixels at 72.7272 pixels per unit, a half height
		// of 5.5 units.
		float targetWidth = 480.0f, targetHeight = 800.0f, PPU = 72.7272f;
		float targetAspect = targetWidth / targetHeight;
		float windowAspect = (float)Screen.width / Screen.height;

		// Only screens narrower than 3:5 change. For 9:16, 0.6 / 0.5625 = 1.067 gives size 5.87,
		// and the camera rises by the extra 0.37 so the bottom of the view stays where it was.
		if (windowAspect < targetAspect) 
		{
			float differenceInSize = targetAspect / windowAspect;
			Camera.main.orthographicSize = targetHeight / 2 / PPU * differenceInSize;
			height = Camera.main.orthographicSize - 5.5f;
			if (height > 0)
			{
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + height, Camera.main.transform.position.z);
			}
		} 
	}

	//звук
	public void PlayTapSFX() {
		// Stops any current effect before the tap sound.
		if (gameSaveData.soundsOn && SoundManager.instance != null)
		{
			SoundManager.instance.StopPlaySFX();
			SoundManager.instance.PlaySingle(0, sfxButtonTap, 1f);
		}
	}

	//ВСПОМОГАТЕЛЬНЫЕ МЕТОДЫ
	//найти координаты первого живого миниона
	public int[] FindFirstAliveMinionY(Vector3 coords) {
		// Returns (column, row) of the lowest live minion in the column under the given point,
		// searching rows 1 to 9. Without one, the row is 10, the first row above the screen.
		int[] solutionCoords = new int[2];
		int[] thisItemCoords = GetCellByCoords (coords);
		int x = thisItemCoords [0];
		solutionCoords [0] = x;
		solutionCoords [1] = screenLinesNumberY + 1;
		for (int i = 1; i <= screenLinesNumberY; i++) {
			if (items [i, x].itemType != minionItemType)
				continue;
			if (items [i, x].minionHP <= 0)
				continue;
			solutionCoords [0] = x;
			solutionCoords [1] = i;
			break;
		}
		return solutionCoords;
	}
}
