// J17-J19, J22, J23: settings, languages, the header's buttons, the map's country buttons and the
// tutorial menu.
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class SettingsMapTutorialTests : GameTest
{
	static SettingsMenuListener OpenSettings() { return Open<SettingsMenuListener>((main, header) => main.settingsButtonClicked()); }

	// J17
	[Fact]
	public void SettingsLanguageSavedOnCloseAndMoreGames()
	{
		SettingsMenuListener settings = OpenSettings();
		settings.langUp();
		Assert.Equal("French", Localization.language);
		Assert.Equal(0, GameConstants.loadMyLanguage());
		settings.moreGamesButtonClicked();
		Assert.Equal(AdConstants.States.OnMoreGames, AdConstants.currentState);
		Assert.Single(EngineHost.OpenedUrls);

		settings.closeButtonClicked();
		Run(0.5f);
		Assert.Equal(1, GameConstants.loadMyLanguage());
		Assert.Null(GameObject.FindGameObjectWithTag("settingMenu"));
	}

	// J17: the arrows start from the saved language and wrap at both ends.
	[Theory]
	[InlineData(10, true, "English", 0)]
	[InlineData(0, false, "Korean", 10)]
	public void SettingsLanguageWraps(int saved, bool up, string language, int savedAfter)
	{
		GameConstants.saveMyLanguage(saved);
		SettingsMenuListener settings = OpenSettings();
		if (up) settings.langUp(); else settings.langDown();
		Assert.Equal(language, Localization.language);
		settings.closeButtonClicked();
		Assert.Equal(savedAfter, GameConstants.loadMyLanguage());
	}

	// J17: the sound button turns the sound and the menu music off and on again.
	[Fact]
	public void SettingsSoundToggle()
	{
		SettingsMenuListener settings = OpenSettings();
		Assert.Equal("Btn_ON", settings.soundButton.GetComponent<UISprite>().spriteName);
		settings.gameSoundOnOff();
		Assert.Equal("Btn_OFF", settings.soundButton.GetComponent<UIButton>().normalSprite);
		Assert.False(ControllerScript.isSoundOn());
		Assert.False(SoundEffectManager.instance.menuSound.isPlaying);
		settings.gameSoundOnOff();
		Assert.True(ControllerScript.isSoundOn());
		Assert.True(SoundEffectManager.instance.menuSound.isPlaying);
	}

	// J17: the popup's single buttons act by their names.
	[Fact]
	public void SettingsNamedButtons()
	{
		OpenSettings();
		GameObject share = GameObject.Find("FacebookShareButton");
		share.SendMessage("OnClick");
		Assert.False(ControllerScript.isFacebookSharingEnabled());
		share.SendMessage("OnClick");
		Assert.True(ControllerScript.isFacebookSharingEnabled());

		GameObject music = GameObject.Find("MusicButton");
		music.SendMessage("OnClick");
		Assert.Equal("Btn_OFF", music.GetComponent<UISprite>().spriteName);
		Assert.False(ControllerScript.isSoundOn());

		GameObject.Find("FacebookButton").SendMessage("OnClick");
		GameObject.Find("RateUsButton").SendMessage("OnClick");
		Assert.Equal(new[] { GameConstants.shareFacebook, GameConstants.ratepopubUrl }, EngineHost.OpenedUrls);
	}

	// J17, J21: RemoveAds and Restore ask the store, whose stand-in answers failed: ads stay on. Only the
	// store's success for the item (sent here by the test) turns ads off and removes the RemoveAds button.
	[Theory]
	[InlineData("removeAds", "InAppSuccessfull")]
	[InlineData("restorePurchases", "RestoreSuccessfull")]
	public void SettingsRemoveAdsAndRestoreReachTheStore(string button, string storeSuccess)
	{
		SettingsMenuListener settings = OpenSettings();
		AdController ads = GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>();
		Advertisement.Shown.Clear();
		settings.SendMessage(button);
		Run(0.1f);
		AdConstants.currentState = AdConstants.States.OnPause;
		ads.ChangeState();
		Assert.Equal(new[] { "video" }, Advertisement.Shown);
		Assert.NotNull(GameObject.Find("RemoveAds"));

		GameObject.Find("IOS_StoreKitManager").SendMessage(storeSuccess, GameConstants.removeAdsItemId);
		Run(0.1f);
		ads.ChangeState();
		Assert.Single(Advertisement.Shown);
		Assert.False(GameConstants.shouldDisplayAds());
		Assert.Null(GameObject.Find("RemoveAds"));
	}

	// J17: with ads already removed the RemoveAds button removes itself when the popup opens.
	[Fact]
	public void SettingsRemoveAdsButtonGoesOnceAdsAreOff()
	{
		GameConstants.recordRemoveAdsPurchase();
		OpenSettings();
		Assert.Null(GameObject.Find("RemoveAds"));
	}

	// J17: the tutorial button asks first; OK starts the tutorial match.
	[Fact]
	public void SettingsTutorialAlertStartsTheTutorialMatch()
	{
		OpenSettings().showTutorialButton();
		Run(0.5f);
		AlertDialogManager alert = Find<AlertDialogManager>();
		Assert.False(alert.coinWidget.activeSelf);
		Assert.True(alert.closeButton.activeSelf);
		alert.okButtonClicked();
		Assert.Equal("Football_Match", Application.loadedLevelName);
		Assert.Equal(GameConstants.GameMode.TUTORIAL, GameConstants.mode);
		Assert.Equal(1, ControllerScript.team2);
		Run(0.5f);
		Assert.NotNull(Find<CoreGame>());
	}

	// J18: a language button selects its language; Back returns to the main menu.
	[Fact]
	public void LanguageButtons()
	{
		LanguageMenuListeners menu = Open<LanguageMenuListeners>((main, header) => main.languageButtonClicked());
		Assert.Equal(MenuManager.MenuState.LANGUAGE_MENU, MenuManager.state);
		menu.SendMessage("germanBtn");
		Assert.Equal("German", Localization.language);
		menu.BackBtn();
		Run(0.5f);
		Assert.NotNull(Find<MainMenuListener>());
	}

	// J19: store, settings and edit player open once however often they are hit (edit player in place of
	// the main menu); profile opens.
	[Fact]
	public void HeaderButtonsOpenTheirMenusOnce()
	{
		Load("MainMenuScene");
		HeaderMenuListener header = Find<HeaderMenuListener>();
		StoreMenuListener.state = StoreMenuListener.StoreMenuState.QUICK_BUY;
		MenuManager.subState = MenuManager.SubMenuState.VERSUS;
		for (int i = 0; i < 2; i++)
		{
			header.addCoinsButtonClicked();
			header.settingsButtonClicked();
			header.EditPlayerButtonClicked();
		}
		header.updateProfileButtonClicked();
		Run(0.5f);
		Assert.Single(GameObject.FindGameObjectsWithTag("StoreMenu"));
		Assert.Equal(StoreMenuListener.StoreMenuState.SELF_BUY, StoreMenuListener.state);
		Assert.Single(GameObject.FindGameObjectsWithTag("settingMenu"));
		Assert.Single(GameObject.FindGameObjectsWithTag("playerCustomMenu"));
		Assert.Null(Find<MainMenuListener>());
		Assert.Equal(MenuManager.SubMenuState.MAIN_MENU, MenuManager.subState);
		Assert.NotNull(Find<UserProfileData>());
	}

	// J19: home reloads the main menu, except on the main menu and after customization.
	[Theory]
	[InlineData(MenuManager.MenuState.PLAYER_GYM_MENU, true)]
	[InlineData(MenuManager.MenuState.MAIN_MENU, false)]
	[InlineData(MenuManager.MenuState.PLAYER_POSTCUSTOM_MENU, false)]
	public void HeaderHomeButton(MenuManager.MenuState state, bool reloads)
	{
		Load("MainMenuScene");
		GameObject marker = new GameObject("Marker");
		MenuManager.state = state;
		Find<HeaderMenuListener>().homeButtonClicked();
		Run(0.5f);
		Assert.Equal(reloads, marker == null);
		Assert.Equal(reloads ? MenuManager.MenuState.MAIN_MENU : state, MenuManager.state);
	}

	// J19: editing the name marks the save button; saving stores the label's name.
	[Fact]
	public void HeaderNameEdit()
	{
		Load("MainMenuScene");
		HeaderMenuListener header = Find<HeaderMenuListener>();
		header.edittingMyName();
		Assert.Equal("Btn11", header.saveName.spriteName);
		header.playerName.text = "Ann";
		header.UpdateMyName();
		Assert.Equal("Ann", GameConstants.getPlayerName());
		Assert.Equal("Btn_Cross", header.saveName.spriteName);
	}

	// J22: the map button loads MapScene (header at the next level, the first map's four teams on the
	// country buttons, the rest removed); a country button loads the match against that country.
	[Fact]
	public void MapCountryButtonStartsTheMatch()
	{
		Load("MainMenuScene");
		Find<MainMenuListener>().mapButtonClicked();
		Run(0.5f);
		Assert.Equal("MapScene", Application.loadedLevelName);
		Assert.Equal(" 2", Find<HeaderMenuListener>().levelNumber.text);
		Transform buttons = Find<CountrySelectionMenuListener>().countryButtonsParent.transform;
		Assert.Equal(4, buttons.childCount);
		GameObject byn = buttons.GetChild(2).gameObject;
		Assert.Equal("BYN", byn.name);
		Assert.Equal("BYN", byn.GetComponent<UIButton>().pressedSprite);

		byn.SendMessage("OnClick");
		Assert.Equal("BYN", LevelSelectionManager.instance.selectedOponentCountry);
		Assert.Equal("Football_Match", Application.loadedLevelName);
		Assert.Equal(GameConstants.GameMode.MAP, GameConstants.mode);
		Run(0.5f);
		Assert.NotNull(Find<CoreGame>());
		Assert.Equal("BYN", GameObject.Find("Team2Name").GetComponent<UILabel>().text);
	}

	// J22: Back opens the map selection in place of the country buttons.
	[Fact]
	public void MapBack()
	{
		Open<CountrySelectionMenuListener>((main, header) => main.mapButtonClicked()).backButtonClicked();
		Run(0.5f);
		Assert.True(Find<CountrySelectionMenuListener>() == null);
		Assert.NotNull(GameObject.Find("MapSelectionMenu(Clone)"));
	}

	// J23: steps appear on timers and move on when performed (a tap is not taken for the swipe asked
	// for); the end messages follow; close unlocks "Tutorial" and loads the main menu.
	[Fact]
	public void TutorialStepsThroughAndCloses()
	{
		TutorialMenuManager t = MenuScenes.Make<TutorialMenuManager>("TutorialMenu", null, m =>
		{
			m.instructionLabel.gameObject.AddComponent<TypewriterEffect>();
			m.instructionLabel.transform.parent = MenuScenes.Child(m.transform, "InstructionPanel").transform;
		});
		Run(5.5f);
		Assert.False(t.leftJabButton.activeSelf);
		Run(2.5f);
		Assert.True(t.leftJabButton.activeSelf && t.leftActionButton.activeSelf);
		Assert.Equal("Tap, To Perform Jab!", t.instructionLabel.text);

		t.SendMessage("jabPerformed");
		Assert.False(t.leftJabButton.activeSelf);
		Assert.Equal("Great!!!", t.instructionLabel.text);
		Run(3.5f);
		Assert.True(t.crossButton.activeSelf);
		t.SendMessage("crossPerformed");
		Run(3.5f);
		Assert.True(t.upperCutLeftWidget.activeSelf);
		t.SendMessage("jabPerformed");
		Assert.True(t.upperCutLeftWidget.activeSelf);
		t.SendMessage("upperCutLeftPerformed");
		Run(3.5f);
		Assert.True(t.upperCutRightWidget.activeSelf);
		t.SendMessage("upperCutRightPerformed");
		Assert.False(t.rightActionButton.activeSelf);

		Run(4.5f);
		Assert.Equal("Thats it for NOW !!!", t.instructionLabel.text);
		Assert.True(t.leftActionButton.activeSelf && t.rightActionButton.activeSelf);
		Assert.False(t.closeButton.activeSelf);
		Run(2f);
		Assert.True(t.closeButton.activeSelf);
		Run(6f);
		Assert.False(t.instructionLabel.gameObject.activeInHierarchy);

		t.closeButtonCliced();
		Run(0.5f);
		Assert.True(GameConstants.isItemUnlocked("Tutorial"));
		Assert.NotNull(Find<MainMenuListener>());
	}
}
