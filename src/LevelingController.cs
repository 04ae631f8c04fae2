/*
 * Drives the hero upgrade screen. Start loads the saved PlayerData, restores the three-slot
 * champion strip and the active champion, then UpdateInfo fills every label and button from that
 * data. Player actions (SelectChampion, LevelUp, ActivateElixir, ScrollChampions) change
 * gameSaveData, save it through ProcessDataStorage and redraw, so the screen is always rebuilt
 * from saved state. Per-champion progress lives in ChampionInfo entries of gameSaveData.champions,
 * while fixed tables such as skill damage come from ChampionData, built once per id in Start. Gold
 * is stored as gold times obfGold, so every read divides and rounds and every charge multiplies.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class ServiceFuncs
{
    /// <summary>
    /// Searches the whole hierarchy under fromGameObject, including inactive objects and the object
    /// itself, and returns the first one whose name matches exactly, or null when none does.
    /// </summary>
    public static GameObject getChildGameObject(GameObject fromGameObject, string withName)
    {
        Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in ts) if (t.gameObject.name == withName) return t.gameObject;
        return null;
    }
}

public class LevelingController : MonoBehaviour
{
    // Character select buttons
    public GameObject[] championsSelectable;
    /// <summary>
    /// Indexed by absolute champion id, not by slot: slot i shows portraits[i + scrollPosition].
    /// </summary>
    public Sprite[] portraits;

    // Skills icons
    public Sprite[,] spriteSkills;

    // Text info
    public Text textLevel;
    public Text textGold;

    // Champions scroll
    private int scrollPosition;
    public Button buttonScrollLeft;
    public Button buttonScrollRight;
    /// <summary>
    /// Entry 0 is the enabled look and entry 1 is the disabled look used at the ends of the strip.
    /// </summary>
    public Sprite[] spritesScrollLeft;
    public Sprite[] spritesScrollRight;

    // Elixirs
    private int selectedElixir;
    public GameObject panelElixir;
    public Text textElixirName;
    public Text textElixirDesc;
    public Button buttonActivateElixir;
    public Image imageElixirSelected;
    /// <summary>
    /// One frame per elixir, indexed by elixir id minus one; the active elixir's frame is given
    /// imageElixirActiveFrameSprite.
    /// </summary>
    public Image[] imageElixirFrames;
    public Sprite imageElixirActiveFrameSprite;
    /// <summary>
    /// Also indexed by elixir id minus one.
    /// </summary>
    public Sprite[] imageElixirSprites;
    public AudioClip sfxElixirUse;

    // Paramats and skills
    public Image imagePortait;
    public Text textChampionName;
    public Text textAADamage;
    public Text textAAPool;
    public Text textMaxMana;
    public Text textStartMana;
    /// <summary>
    /// These three skill arrays have one entry per skill slot, 0 to 2.
    /// </summary>
    public Image[] imageSkill;
    public Text[] textSkillDesc;
    public Text[] textSkillLevel;
    /// <summary>
    /// Seven entries, like skillsButtons, so entry i is the price of button i.
    /// </summary>
    public Text[] textSkillPrice;

    // Skills elements
    public GameObject[] skillsButtons;
    /// <summary>
    /// skillsButtons, imageButtonUp, imageButtonGold and textSkillPrice share one numbering:
    /// indices 0 to 3 are the stat params and 4 to 6 are skills 0 to 2.
    /// </summary>
    public GameObject[] imageButtonUp;
    public GameObject[] imageButtonGold;

    // Cache
    private Sprite sprite;

    /// <summary>
    /// Scratch reference reused by the unlock loops; it holds no state between calls.
    /// </summary>
    private ChampionInfo tmpChampionInfo;

    /// <summary>
    /// Loads and saves gameSaveData; every purchase and selection is saved as soon as it happens.
    /// </summary>
    private ProcessDataStorage dataStorage = new ProcessDataStorage();
    private PlayerData gameSaveData;

    private int championsNumber;
    /// <summary>
    /// ChampionData keyed by boxed int champion id, filled once in Start for ids 0 to
    /// totalChampionsNumber - 1.
    /// </summary>
    private Hashtable allChampionsData = new Hashtable();
    /// <summary>
    /// activeChampionData and activeChampionInfo must always refer to the same champion id and be
    /// switched together, as Start and SelectChampion do.
    /// </summary>
    private ChampionData activeChampionData;
    private ChampionInfo activeChampionInfo;

    // Audio
    public AudioClip[] musicTracks;
    public AudioClip sfxButtonTap;
    public AudioClip sfxSkillUp;
    /// <summary>
    /// Indexed by champion id; PlaySFX(2) reads the active champion's entry.
    /// </summary>
    public AudioClip[] sfxChampionSelect;

    // Localization
    private Translations translations;

    // Elixirs
    private int elixirsCost = 0;
    public Text textElixirsCost;

    private void Awake()
    {
        // Parallel arrays handed to TranslateAll. Entries pair by position, so a new entry must go
        // into both arrays at the same index.
        string[] original = new string[] {
            "TextSelectChampTitle",
            "TextChampAADamageT",
            "TextChampAAPoolT",
            "TextChampManaPoolT",
            "TextChampStartManaT",
            "TextPlayButton",
            "TextMenuButton",
            "TextShopButton",
            "TextElixirWarning",
            "TextElixirCost",
            "TextActivateButton",
            "TextCloseButton"
        };

        string[] translate = new string[] {
            "SELECT CHAMPION",
            "Attack Damage:",
            "Attacks Pool:",
            "Mana Pool:",
            "Start Mana:",
            "Play",
            "Menu",
            "Shop",
            "Has effect ONLY in next level!",
            "Cost:",
            "Activate",
            "Close"
        };

        // Built in Awake so it exists before Start's first UpdateInfo calls GetFont and GetText.
        translations = new Translations();
        translations.TranslateAll(original, translate);
    }

    private void Start()
    {
        // Loaded first because every step below reads gameSaveData.
        gameSaveData = dataStorage.Load();

        // The elixir price grows by one per hundred levels: at currentLevel 250 it is 10 +
        // floor(2.5) = 12.
        elixirsCost = 10 + Mathf.FloorToInt(gameSaveData.currentLevel / 100f);
        textElixirsCost.text = elixirsCost.ToString();

        // Restore scroll
        scrollPosition = gameSaveData.activeChampionId;
        // Keeps the three visible slots inside the roster, which works out to
        // min(activeChampionId, total - 3). With 8 champions, active id 7 gives scroll 5, showing
        // ids 5 to 7, while active id 2 gives scroll 2.
        if ((scrollPosition + 1) > (gameSaveData.totalChampionsNumber - 1 - 2))
        {
            scrollPosition = gameSaveData.totalChampionsNumber - 1 - 2;
        }

        // Needs only gameSaveData and scrollPosition, so it can run before allChampionsData is
        // filled.
        this.UpdateChampionsPanel();

        championsNumber = gameSaveData.totalChampionsNumber;
        for (int i = 0; i < championsNumber; i++)
        {
            allChampionsData[i] = new ChampionData(i);
        }

        // Pairs the saved ChampionInfo with the fixed ChampionData for the same id before
        // UpdateInfo reads both.
        this.activeChampionInfo = (ChampionInfo) gameSaveData.champions[gameSaveData.activeChampionId];
        activeChampionData = (ChampionData) allChampionsData[gameSaveData.activeChampionId];

        UpdateInfo();

        // Elixir check
        if ((Mathf.RoundToInt(gameSaveData.gold / gameSaveData.obfGold) < 10) || (gameSaveData.activeElixir != 0))
        {
            // Disabled when spendable gold is under 10 or an elixir is already pending;
            // ActivateElixir repeats its own checks on each press.
            buttonActivateElixir.interactable = false;
        }

        // Elixer Active Frame
        if (gameSaveData.activeElixir > 0)
        {
            // activeElixir is 0 for none or a 1-based elixir id, hence the minus one.
            imageElixirFrames[gameSaveData.activeElixir - 1].sprite = imageElixirActiveFrameSprite;
        }

        // Elixir Panel
        panelElixir.SetActive(false);

        // SFX
        if (gameSaveData.soundsOn && (SoundManager.instance != null))
        {
            SoundManager.instance.efxSource.volume = 0.6f;
        }
    }

    void Update()
    {
        // Checked every frame: whenever the music source stops, a random track starts, so tracks
        // chain back to back and may repeat.
        if (gameSaveData.musicOn && SoundManager.instance != null && !SoundManager.instance.musicSource.isPlaying)
        {
            // The int overload of Random.Range excludes its maximum, so any index from 0 to Length
            // - 1 can come up.
            int ind = Random.Range(0, this.musicTracks.Length);
            SoundManager.instance.PlaySingle(1, this.musicTracks[ind], 1f);
        }
    }

    public void StartGame()
    {
        PlaySFX(0);
        SceneManager.LoadScene("Main");
    }

    public void GoShop()
    {
        PlaySFX(0);
        SceneManager.LoadScene("Shop");
    }

    /// <summary>
    /// Rebuilds the whole screen from activeChampionInfo, activeChampionData and gameSaveData;
    /// every state change calls it afterwards instead of updating single widgets.
    /// </summary>
    public void UpdateInfo()
    {
        textChampionName.font = translations.GetFont();
        textChampionName.text = translations.GetText(activeChampionData.name);
        // The portrait path is Champions/<name>/<name>_OriginalLoading inside a Resources folder;
        // a missing asset yields null through the as cast.
        sprite = Resources.Load(
                 "Champions/" + activeChampionData.name + "/" + activeChampionData.name + "_OriginalLoading",
                 typeof(Sprite)
             ) as Sprite;
        imagePortait.sprite = sprite;
        string skillDesc;

        // Update selectable championls
        for (int i = 0; i < 3; i++)
        {
            tmpChampionInfo = (ChampionInfo) gameSaveData.champions[i + scrollPosition];
            if (!tmpChampionInfo.unlocked)
            {
                championsSelectable[i].GetComponent<Button>().interactable = false;
            }
        }

        for (int i = 0; i < 3; i++)
        {
            // UPDATE SKILLS ICONS
            sprite = Resources.Load(
                "Champions/" + activeChampionData.name + "/" + activeChampionData.championsSkills[activeChampionInfo.id, i],
                typeof(Sprite)
            ) as Sprite;
            imageSkill[i].sprite = sprite;

            // UPDATE SKILL DESCRIPTION
            skillDesc = translations.GetText(activeChampionData.championsSkillsDesc[activeChampionInfo.id, i]);
            // Damage tables are indexed by level minus one, so levels 0 and 1 both read row 0 and
            // an unlearned skill shows its level-1 damage.
            int skillLevelValue = activeChampionInfo.skillsLevels[i] - 1;
            if (skillLevelValue < 0)
            {
                skillLevelValue = 0;
            }

            // *D* becomes the full damage and *D05* half of it: damage 30 gives 30 and 15.
            skillDesc = skillDesc.Replace(
                "*D*",
                activeChampionData.championsSkillsDamage[activeChampionInfo.id, i, skillLevelValue].ToString()
            );
            skillDesc = skillDesc.Replace(
                "*D05*",
                (activeChampionData.championsSkillsDamage[activeChampionInfo.id, i, skillLevelValue] / 2).ToString()
            );
            textSkillDesc[i].font = translations.GetFont();
            textSkillDesc[i].text = skillDesc;


            // UPDATE SKILLS LEVELS
            textSkillLevel[i].font = translations.GetFont();
            // Level 0 means the skill is not learned yet, so no level label is shown.
            if (activeChampionInfo.skillsLevels[i] == 0)
            {
                textSkillLevel[i].text = string.Empty;
            }
            else
            {
                textSkillLevel[i].text = translations.GetText("Level") + " " + (activeChampionInfo.skillsLevels[i]).ToString();
            }
        }

        // Attack damage has no stored counter of its own; it is looked up in championsAALevels by
        // param 0's level, while params 1 to 3 raise stored counters in LevelUp.
        textAADamage.text = activeChampionData.championsAALevels[
            activeChampionInfo.id,
            activeChampionInfo.paramsLevels[0]
        ].ToString();

        textAAPool.text = activeChampionInfo.aaPool.ToString();
        textMaxMana.text = activeChampionInfo.manaMax.ToString();
        textStartMana.text = activeChampionInfo.manaStart.ToString();

        // Reset skills buttons
        int skillCost;
        // Each of the seven buttons is first re-enabled, then disabled if it is unaffordable or at
        // its cap.
        for (int i = 0; i < 7; i++)
        {
            skillsButtons[i].GetComponent<Button>().interactable = true;
            imageButtonUp[i].SetActive(true);
            imageButtonGold[i].SetActive(true);
            skillCost = this.GetParamLevelUpCost(i);

            if (skillCost > Mathf.RoundToInt(gameSaveData.gold / gameSaveData.obfGold))
            {
                skillsButtons[i].GetComponent<Button>().interactable = false;
            }

            // Params cap at paramsLevelsMax for that param, and skills cap at level 5.
            bool isMaximized = (
                (i <= 3 && activeChampionInfo.paramsLevels[i] >= activeChampionData.paramsLevelsMax[i])
                || (i > 3 && activeChampionInfo.skillsLevels[i - 4] >= 5)
            );

            // A capped button shows MAX and hides its arrow and gold icons; its price label is
            // left unchanged.
            if (isMaximized)
            {
                skillsButtons[i].GetComponent<Button>().interactable = false;
                skillsButtons[i].GetComponentInChildren<Text>().text = "MAX";
                imageButtonUp[i].SetActive(false);
                imageButtonGold[i].SetActive(false);
            }
            else
            {
                textSkillPrice[i].text = skillCost.ToString();
            }
        }

        textLevel.font = translations.GetFont();
        textLevel.text = translations.GetText("Next level:") + " " + gameSaveData.currentLevel;

        // Stored gold divided by obfGold and rounded is the amount shown and spent.
        textGold.text = Mathf.RoundToInt(gameSaveData.gold / gameSaveData.obfGold).ToString();
    }

    /// <summary>
    /// param uses the same 0 to 6 numbering as the buttons. All checks run before anything changes,
    /// so a rejected press leaves the save untouched.
    /// </summary>
    public void LevelUp(int param)
    {
        int costLevelUp = this.GetParamLevelUpCost(param);

        if (costLevelUp > Mathf.RoundToInt(gameSaveData.gold / gameSaveData.obfGold))
        {
            return;
        }

        if (param <= 3 && activeChampionInfo.paramsLevels[param] >= activeChampionData.paramsLevelsMax[param])
        {
            return;
        }

        if (param > 3 && activeChampionInfo.skillsLevels[param - 4] >= 5)
        {
            return;
        }

        if (param <= 3)
        {
            activeChampionInfo.paramsLevels[param]++;
        }
        else
        {
            activeChampionInfo.skillsLevels[param - 4]++;
        }

        // Param 0 only raises its level, because damage comes from the table; params 1 to 3 also
        // add one to the matching counter, and skills have no counter.
        switch (param)
        {
            case 1:
                activeChampionInfo.aaPool++;
            break;
            case 2:
                activeChampionInfo.manaMax++;
            break;
            case 3:
                activeChampionInfo.manaStart++;
            break;
        }

        // The charge is scaled by obfGold to match how gold is stored: a cost of 46 removes 46 *
        // obfGold.
        gameSaveData.gold -= (costLevelUp * gameSaveData.obfGold);

        // Each purchase is saved at once, before the redraw.
        dataStorage.Save(gameSaveData);

        UpdateInfo();

        PlaySFX(1);
    }

    /// <summary>
    /// number is the slot, 0 to 2, and becomes a champion id by adding scrollPosition: slot 1 at
    /// scroll 4 selects id 5.
    /// </summary>
    public void SelectChampion(int number)
    {
        gameSaveData.activeChampionId = number + scrollPosition;
        dataStorage.Save(gameSaveData);

        // Both active references switch before UpdateInfo and PlaySFX(2), so the redraw and the
        // voice clip belong to the new champion.
        activeChampionInfo = (ChampionInfo) gameSaveData.champions[gameSaveData.activeChampionId];
        activeChampionData = (ChampionData) allChampionsData[gameSaveData.activeChampionId];
        UpdateInfo();

        PlaySFX(2);
    }

    /// <summary>
    /// The base price is 25, or 15 for param 1 and 40 for param 3, plus (level + 1) times (champion
    /// id + 1). Param 3 at level 2 on champion id 1 costs 40 + 3 * 2 = 46. It reads the active
    /// champion, so prices change whenever another champion is selected.
    /// </summary>
    public int GetParamLevelUpCost(int param)
    {
        int cost = 25;
        int lvl = 0;

        if (param == 1)
        {
            cost = 15;
        }

        if (param == 3)
        {
            cost = 40;
        }

        if (param <= 3)
        {
            lvl = activeChampionInfo.paramsLevels[param];
        }

        if (param > 3)
        {
            lvl = activeChampionInfo.skillsLevels[param - 4];
        }

        return cost + (lvl + 1) * (activeChampionInfo.id + 1);
    }

    public void MainMenu()
    {
        PlaySFX(0);
        SceneManager.LoadScene("MainMenu");
    }
    /// <summary>
    /// Type 0 is a button tap, 1 a level-up at 0.6 volume and 2 the active champion's select clip;
    /// any other value only stops the current effect. Nothing happens when sounds are off or no
    /// SoundManager instance exists.
    /// </summary>
    public void PlaySFX(int type)
    {
        if (gameSaveData.soundsOn && (SoundManager.instance != null))
        {
            SoundManager.instance.StopPlaySFX();

            switch (type)
            {
                case 0:
                    SoundManager.instance.PlaySingle(
                        0,
                        this.sfxButtonTap, 1f
                    );
                break;
                case 1:
                    SoundManager.instance.PlaySingle(
                        0,
                        this.sfxSkillUp, 0.6f
                    );
                break;
                case 2:
                    SoundManager.instance.PlaySingle(
                        0,
                        this.sfxChampionSelect[activeChampionInfo.id],
                        1f
                    );
                break;
            }
        }
    }

    /// <summary>
    /// id runs from 1 to 3 and is kept in selectedElixir, so ActivateElixir applies the elixir last
    /// shown.
    /// </summary>
    public void ShowElixir(int id)
    {
        selectedElixir = id;
        textElixirName.font = translations.GetFont();
        textElixirDesc.font = translations.GetFont();
        imageElixirSelected.sprite = this.imageElixirSprites[id - 1];
        switch (id)
        {
            case 1:
                // IRON
                textElixirName.text = translations.GetText("Elixir of Iron");
                textElixirDesc.text = translations.GetText("Start level with maximum available mana and attacks.");
            break;
            case 2:
                // SORCERY
                textElixirName.text = translations.GetText("Elixir of Sorcery");
                textElixirDesc.text = translations.GetText("All skills cost one mana less and have cooldown decreased by one.");
            break;
            case 3:
                // WRATH
                textElixirName.text = translations.GetText("Elixir of Wrath");
                textElixirDesc.text = translations.GetText("Increase attacks damage by 50%.");
            break;
        }
        PlaySFX(0);
        panelElixir.SetActive(true);
    }

    public void HideElixir()
    {
        this.PlaySFX(0);
        panelElixir.SetActive(false);
    }

    /// <summary>
    /// Buys selectedElixir for elixirsCost. Only one elixir can be pending, since activeElixir must
    /// be 0. Gold is charged scaled by obfGold and saved before the frame and button are updated.
    /// </summary>
    public void ActivateElixir()
    {
        if ((Mathf.RoundToInt(gameSaveData.gold / gameSaveData.obfGold) < this.elixirsCost) || (gameSaveData.activeElixir != 0))
        {
            return;
        }
        
        gameSaveData.activeElixir = selectedElixir;

        gameSaveData.gold -= (this.elixirsCost * gameSaveData.obfGold);
        dataStorage.Save(gameSaveData);

        imageElixirFrames[gameSaveData.activeElixir - 1].sprite = imageElixirActiveFrameSprite;

        if (gameSaveData.soundsOn && (SoundManager.instance != null))
        {
            SoundManager.instance.StopPlaySFX();
            SoundManager.instance.PlaySingle(0, sfxElixirUse, 1f);
        }

        this.panelElixir.SetActive(false);
        this.buttonActivateElixir.interactable = false;

        // Redraws so the gold label and the buttons' affordability reflect the spend.
        this.UpdateInfo();
    }

    /// <summary>
    /// Direction 1 scrolls left and 2 scrolls right, stopping at 0 and at total - 3; any other
    /// value only redraws.
    /// </summary>
    public void ScrollChampions(int direction)
    {
        if (direction == 1 && this.scrollPosition > 0)
        {
            this.scrollPosition--;
        }

        if (direction == 2 && this.scrollPosition < (gameSaveData.totalChampionsNumber - 1 - 2))
        {
            this.scrollPosition++;
        }

        this.UpdateChampionsPanel();
    }

    /// <summary>
    /// Both scroll buttons are reset to enabled, then disabled at the ends. Each slot then takes
    /// its portrait and unlock state from champion id i + scrollPosition, so at scroll 2 the slots
    /// show ids 2, 3 and 4.
    /// </summary>
    public void UpdateChampionsPanel()
    {
        this.buttonScrollLeft.interactable = true;
        this.buttonScrollLeft.GetComponent<Image>().sprite = spritesScrollLeft[0];

        this.buttonScrollRight.interactable = true;
        this.buttonScrollRight.GetComponent<Image>().sprite = spritesScrollRight[0];

        if (this.scrollPosition == 0)
        {
            this.buttonScrollLeft.interactable = false;
            this.buttonScrollLeft.GetComponent<Image>().sprite = spritesScrollLeft[1];
        }

        if (this.scrollPosition == (gameSaveData.totalChampionsNumber - 1 - 2))
        {
            this.buttonScrollRight.interactable = false;
            this.buttonScrollRight.GetComponent<Image>().sprite = spritesScrollRight[1];
        }

        for (int i = 0; i <= 2; i++)
        {
            championsSelectable[i].GetComponent<Image>().sprite = this.portraits[i + this.scrollPosition];
            tmpChampionInfo = (ChampionInfo) gameSaveData.champions[i + this.scrollPosition];
            // The unlock state is set both ways here, so a slot that now holds an unlocked
            // champion becomes clickable again.
            if (!tmpChampionInfo.unlocked)
            {
                championsSelectable[i].GetComponent<Button>().interactable = false;
            }
            else
            {
                championsSelectable[i].GetComponent<Button>().interactable = true;
            }
        }
    }
}
