using UnityEngine;
using UnityEngine.UI;

public class Translations {

	int language;
	string fontName;
	Text transObject;
	Font textFont;
	
	SceneTexts texts = new SceneTexts();

	public Translations () {
		SetupLanguage();
	}

	// Setting text for all scene components array
	public void TranslateAll(string[] textObjects, string[] textTexts) {
		for (int i = 0; i < textObjects.Length; i++) {
			transObject = FindAll(textObjects [i], typeof(GameObject)).GetComponent<Text>();
			transObject.font = textFont;
			transObject.text = GetText(textTexts [i]);
		}

	}

	// Setup language and font depending on the device language
	public void SetupLanguage() {
		switch (Application.systemLanguage) {
		case SystemLanguage.Russian : SetLanguage(1);
			break;
		case SystemLanguage.ChineseSimplified : SetLanguage(2);
			break;
		default : SetLanguage(0);
			break;
		}
	}

	public int GetLanguage() {
		return this.language;
	}

	public Font GetFont() {
		return this.textFont;
	}

	// Set the language
	public void SetLanguage(int lang) {

		language = lang;

		switch (language) {
		case 0 : fontName = "FrizQuadrataC";
			break;
		case 1 : fontName = "FrizQuadrataC";
			break;
		case 2 : fontName = "Chinese/mini-jian-yihei";
			break;
		}
		this.textFont = (Font)Resources.Load("Fonts/" + fontName);
	}

	// Get the text translation for a specified object
	public string GetText(string atext) {
		return texts.texts[atext][language];
	}// GetText

	// Find object by name
	public static GameObject FindAll(string name, System.Type type) {
		GameObject[] allResources = Resources.FindObjectsOfTypeAll(type) as GameObject[];

		foreach (GameObject resource in allResources) {
			if (resource.name == name) { return resource;}
		}
		
		return null;
	}
} // Translations
