/*
 * Each button on the language menu sets NGUI's Localization.language to a fixed index of
 * GameConstants.lang, from 0 for English to 10 for Korean. GameConstants.lang therefore needs at
 * least eleven entries in that order. Start marks the state as LANGUAGE_MENU, and BackBtn sets
 * MAIN_MENU and reloads the main-menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageMenuListeners : MonoBehaviour {
	private int langValue;
	public UILabel testText;
	// Use this for initialization
	void Start () {
		MenuManager.state = MenuManager.MenuState.LANGUAGE_MENU;
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void englishBtn(){
		// Assigning this property is the only step; no other state changes.
		Localization.language = GameConstants.lang[0];
	}

	public void frenchBtn(){
		Localization.language = GameConstants.lang[1];
	}

	public void chineseBtn(){
		Localization.language = GameConstants.lang[2];
	}

	public void arabicBtn(){
		Localization.language = GameConstants.lang[3];
	}

	public void spanishBtn(){
		Localization.language = GameConstants.lang[4];
	}

	public void germanBtn(){
		Localization.language = GameConstants.lang[5];
	}

	public void japaneseBtn(){
		Localization.language = GameConstants.lang[6];
	}

	public void russianBtn(){
		Localization.language = GameConstants.lang[7];
	}

	public void italianBtn(){
		Localization.language = GameConstants.lang[8];
	}

	public void portugueseBtn(){
		Localization.language = GameConstants.lang[9];
	}

	public void koreanBtn(){
		Localization.language = GameConstants.lang[10];
	}

	public void BackBtn(){
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		ControllerScript.LoadMainMenuScene();
	}

	public void changeFont(){
	}
}
