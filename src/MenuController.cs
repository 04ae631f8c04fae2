/*
 * Drives the main menu. Awake localizes the labels through Translations and picks the English or
 * Chinese title art. Start loads PlayerData from ProcessDataStorage and shows the saved music and
 * sound switches. The button handlers load scenes, toggle panels, reset progress and flip audio
 * settings, saving each change. Update, PlaySFX and ToggleAudio all read gameSaveData, so they
 * rely on Start having loaded it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {

	public GameObject panelOptions;
	public GameObject panelResetConfirm;
	public Text gameResetText;
	public Text[] menuButtonsTexts;
	public Button resetButton;
	public GameObject Title1Eng;
	public GameObject Title1Chn;
	public GameObject Title2Eng;
	public GameObject Title2Chn;
	public GameObject MusicOn;
	public GameObject MusicOff;
	public GameObject SoundsOn;
	public GameObject SoundsOff;
	public AudioClip[] musicTracks;
	public AudioClip sfxButtonTap;
	private PlayerData gameSaveData = null;
	private ProcessDataStorage processDataStorage = new ProcessDataStorage();
	Translations translations;

	private void Awake() {
		// The two arrays are paired by index: textObjects[i] names a scene Text object and
		// texts[i] is the key passed to Translations.GetText for it, so entries must be added or
		// removed together.
		string[] textObjects = {
			"TextPlayButton",
			"TextOptionsButton",
			"TextExitButton",
			"TextMusic",
			"TextSounds",
			"TextMusicOn",
			"TextMisicOff",
			"TextSoundsOn",
			"TextSoundsOff",
			"TextResetButton",
			"TextGameWasReset",
			"TextResetYesButton",
			"TextResetNoButton",
			"TextResetAlert",
			"TextResetQuery",
			"TextReturnButton"
		};

		string[] texts = {
			"Play",
			"Options",
			"Exit",
			"Music",
			"Sounds",
			"On",
			"Off",
			"On",
			"Off",
			"Reset Game",
			"The game was reset",
			"Yes",
			"No",
			"All game progress except purchased coins will be lost with reset!",
			"Are you sure you want to reset the game?",
			"Return"
		};

		translations = new Translations();
		translations.TranslateAll(textObjects, texts);

		// Language 2 is what SetupLanguage assigns for simplified Chinese; there the first three
		// button labels are set to the normal font style.
		if (translations.GetLanguage() == 2) {
			Title1Eng.SetActive(false);
			Title2Eng.SetActive(false);
			Title1Chn.SetActive(true);
			Title2Chn.SetActive(true);
			menuButtonsTexts[0].fontStyle = FontStyle.Normal;
			menuButtonsTexts[1].fontStyle = FontStyle.Normal;
			menuButtonsTexts[2].fontStyle = FontStyle.Normal;
		} else {
			Title1Eng.SetActive(true);
			Title2Eng.SetActive(true);
			Title1Chn.SetActive(false);
			Title2Chn.SetActive(false);
		}
	}

	void Start () {
		panelOptions.SetActive(false);
		panelResetConfirm.SetActive(false);

		gameSaveData = processDataStorage.Load();

		// Saves holding fewer than six champions are grown to six. For example, a save with 5 gets
		// champions[5] created and totalChampionsNumber set to 6, then is saved at once so the
		// shop can index champions 0 to 5.
		if (gameSaveData.totalChampionsNumber < 6) {
			gameSaveData.totalChampionsNumber = 6;
			gameSaveData.champions[5] = new ChampionInfo(5);

			processDataStorage.Save(gameSaveData);
		}

		if (gameSaveData.musicOn == true) {
			MusicOn.SetActive(true);
			MusicOff.SetActive(false);
		} else {
			MusicOn.SetActive(false);
			MusicOff.SetActive(true);
		}

		if (gameSaveData.soundsOn == true) {
			SoundsOn.SetActive(true);
			SoundsOff.SetActive(false);
		} else {
			SoundsOn.SetActive(false);
			SoundsOff.SetActive(true);
		}
	}

	void Update() {
        if (gameSaveData.musicOn && SoundManager.instance != null && !SoundManager.instance.musicSource.isPlaying) {
			// Int Random.Range excludes the upper bound, so any track can be picked; musicTracks
			// needs at least one entry.
			int randomIndex = Random.Range(0, musicTracks.Length);
			SoundManager.instance.PlaySingle(1, musicTracks[randomIndex], 1f);
		}
	}
	
	public void GameStart() {
		PlaySFX();
		SceneManager.LoadScene("Leveling");
	}

	public void GameExit() {
		PlaySFX();
		Application.Quit();
	}

	public void ToggleOptionsMenu() {
		PlaySFX();
		if (panelOptions.activeSelf) {
			panelOptions.SetActive(false);
		} else {
			panelOptions.SetActive(true);
		}
	}

	public void ShowResetConfirm() {
		PlaySFX();
		panelResetConfirm.SetActive(true);
	}

	public void ResetTheGame() {
		PlaySFX();
		gameSaveData = processDataStorage.Load();

		// The loaded save is handed to the PlayerData constructor, which builds the reset state
		// from it, and the result overwrites the stored save.
		gameSaveData = new PlayerData (gameSaveData);

		processDataStorage.Save(gameSaveData);
		panelResetConfirm.SetActive(false);

		gameResetText.gameObject.SetActive(true);
		gameResetText.text = translations.GetText("The game was reset");
		resetButton.gameObject.SetActive(false);
	}

	public void ResetCancel() {
		PlaySFX();
		panelResetConfirm.SetActive(false);
	}

	/// <summary>
	/// Type 1 toggles music and any other value toggles sounds. Turning music off also stops the
	/// current track, while turning it on lets Update start a new track on the next frame.
	/// </summary>
	public void ToggleAudio(int type) {
		PlaySFX();
		if (type == 1) {
			if (gameSaveData.musicOn == true) {
				gameSaveData.musicOn = false;
				SoundManager.instance.StopPlay();
			} else {
				gameSaveData.musicOn = true;
			}
		} else {
			if (gameSaveData.soundsOn == true) {
				gameSaveData.soundsOn = false;
			} else {
				gameSaveData.soundsOn = true;
			}
		}
		processDataStorage.Save(gameSaveData);
	}

	/// <summary>
	/// Stops any playing effect before the tap sound so rapid taps do not stack; nothing plays when
	/// sounds are off or no SoundManager exists.
	/// </summary>
	public void PlaySFX() {
		if (gameSaveData.soundsOn && SoundManager.instance != null) {
			SoundManager.instance.StopPlaySFX();
			SoundManager.instance.PlaySingle(0, sfxButtonTap, 1f);
		}
	}
}
