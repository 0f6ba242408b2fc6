// J1-J5: start, daily challenge, versus menu, buying an opponent, formation.
using System;
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class StartAndVersusTests : GameTest
{
	// J1
	[Fact]
	public void StartOpensTheMainMenuWithHeaderMusicAndAdAndEscapeQuits()
	{
		// Preferences are seeded before the scene loads, because this start path reads them: speed
		// 40 becomes GameConstants.PLAYER_SPEED_VALUE, and the coins, club name and team name show
		// in the header, with the team name also used as team1Name.
		PlayerPrefs.SetInt("playerSpeed", 40);
		PlayerPrefs.SetInt("coins", 730);
		PlayerPrefs.SetString("clubName", "ACME FC");
		PlayerPrefs.SetString("mySelectedTeamName", "BAR");
		// The career state and league mode are set first so that the scene opens on the career
		// menu; pressing Back from it is expected to reset them to MAIN_MENU and NONE.
		MenuManager.state = MenuManager.MenuState.CAREER_MENU;
		GameModeManager.mode = GameModeManager.GameMode.LEAGUE;
		Application.LoadLevel("MainMenuScene");
		// The loading overlay exists right after the load call and is gone after half a second of
		// run time, so menu checks only follow Run(0.5f).
		Assert.NotNull(GameObject.Find("LoadingMenu(Clone)"));
		Run(0.5f);
		Assert.True(GameObject.Find("LoadingMenu(Clone)") == null);

		SoundEffectManager sound = SoundEffectManager.instance;
		Assert.NotNull(sound);
		Assert.Equal(40, GameConstants.PLAYER_SPEED_VALUE);
		// Menu music is silent while the career menu is up and is expected to start only once Back
		// reaches the main menu.
		Assert.False(sound.menuSound.isPlaying);
		// The career state opens the career menu; Back from it gives the main menu.
		Find<CareerMenuListener>().BackButtonClicked();
		Run(0.2f);
		Assert.NotNull(Find<MainMenuListener>());
		Assert.True(sound.menuSound.isPlaying);
		Assert.Equal(MenuManager.MenuState.MAIN_MENU, MenuManager.state);
		Assert.Equal(GameModeManager.GameMode.NONE, GameModeManager.mode);
		// On this first start, level 1 counts as completed, which is why the header's level number
		// reads " 2" on the later visit.
		Assert.True(LevelsMap.IsLevelCompleted(1));
		Assert.True(ControllerScript.isPlayingFirstTime());
		Assert.Equal("BAR", ControllerScript.team1Name);
		// The first visit leaves the ad state at OnBecomeActive and records exactly one shown ad,
		// "video"; the second visit expects OnMainMenu instead.
		Assert.Equal(AdConstants.States.OnBecomeActive, AdConstants.currentState);
		Assert.Equal(new[] { "video" }, Advertisement.Shown);

		HeaderMenuListener header = Find<HeaderMenuListener>();
		Assert.Equal("730", header.coinsLabel.text);
		Assert.Equal("ACME FC", header.playerName.text);
		Assert.Equal("BAR", header.flag.spriteName);

		// A later visit: the sound singleton stays the same, the ad state is OnMainMenu, the level
		// after the completed level 1 shows.
		Load("MainMenuScene");
		// Assert.Same checks that the reload keeps the existing sound instance rather than a new
		// one.
		Assert.Same(sound, SoundEffectManager.instance);
		Assert.True(sound != null);
		Assert.Equal(AdConstants.States.OnMainMenu, AdConstants.currentState);
		// The leading space is part of the expected label text.
		Assert.Equal(" 2", Find<HeaderMenuListener>().levelNumber.text);

		Assert.False(EngineHost.QuitRequested);
		// The key press only takes effect after one 0.02 s frame, so QuitRequested is checked
		// after EngineHost.Frame.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame(0.02f);
		Assert.True(EngineHost.QuitRequested);
	}

	// J2
	[Fact]
	public void DailyChallengeStoresThePlayDateAndOpensTheVersusMenu()
	{
		Load("MainMenuScene");
		MainMenuListener menu = Find<MainMenuListener>();
		// Before the challenge is played, the label offers it and the button's collider is enabled
		// so it can be tapped.
		Assert.Equal("challenge available", menu.remainingTime.text);
		Assert.True(menu.dailyChallengeButton.GetComponent<BoxCollider>().enabled);

		menu.dailyChallenge();
		Run(0.2f);
		// PlayDate must be stored as a string DateTime.Parse can read; five seconds of slack
		// covers the time between saving it and this check.
		Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("PlayDate"))).TotalSeconds < 5);
		Assert.Equal(GameConstants.GameMode.DAILY_CHALLENGE, GameConstants.mode);
		Assert.Equal(GameModeManager.GameMode.DAILY_CHALLENGE, GameModeManager.mode);
		Assert.True(Find<MainMenuListener>() == null);
		SelectEnemyPlayerScript versus = Find<SelectEnemyPlayerScript>();
		// The shown opponent name must match getTeamNameInt for whatever team2 index was picked,
		// which lies in 1..12.
		Assert.Equal(ControllerScript.getTeamNameInt(ControllerScript.team2), versus.team2Name.text);
		Assert.InRange(ControllerScript.team2, 1, 12);

		// Back to the main menu: the button is locked for the day just begun.
		versus.backButtonClicked();
		Run(0.2f);
		menu = Find<MainMenuListener>();
		// Right after playing, almost a full day remains, so only the "23:59:" prefix is matched
		// because the seconds vary.
		Assert.StartsWith("Time Left: 23:59:", menu.remainingTime.text);
		Assert.False(menu.dailyChallengeButton.GetComponent<BoxCollider>().enabled);
	}

	// J2: the lock lasts a whole day after PlayDate, a minute short of it too.
	[Theory]
	[InlineData(24 * 60 - 1, "Time Left: 0:0:")]
	[InlineData(24 * 60 + 1, "challenge available")]
	public void DailyChallengeUnlocksADayAfterThePlayDate(int minutesAgo, string shown)
	{
		// Convert.ToString writes the date in the form DateTime.Parse reads back. At 1439 minutes
		// ago, one minute is left and the label starts "Time Left: 0:0:" with unpadded fields; at
		// 1441 minutes ago, the day has passed and the challenge unlocks.
		PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddMinutes(-minutesAgo)));
		Load("MainMenuScene");
		MainMenuListener menu = Find<MainMenuListener>();
		Assert.StartsWith(shown, menu.remainingTime.text);
		// The collider is enabled exactly when the "challenge available" text shows.
		Assert.Equal(shown == "challenge available", menu.dailyChallengeButton.GetComponent<BoxCollider>().enabled);
	}

	/// <summary>
	/// The versus screen is reached by pressing Quick Start on the main menu; the header argument
	/// goes unused.
	/// </summary>
	static SelectEnemyPlayerScript QuickMatchVersus() { return Open<SelectEnemyPlayerScript>((main, header) => main.quickStartButtonClicked()); }

	// J3
	[Fact]
	public void QuickMatchVersusPicksTheOpponentAndStartsTheMatch()
	{
		PlayerPrefs.SetString("clubName", "ACME FC");
		PlayerPrefs.SetString("mySelectedTeamName", "DTN");
		SelectEnemyPlayerScript versus = QuickMatchVersus();
		Assert.Equal("ACME FC", versus.team1Name.text);
		Assert.Equal("DTN", versus.team1Flag.spriteName);
		// The default match length shows "3", and the first opponent is index 8, LCS, at rank 8.
		Assert.Equal("3", versus.timeLabel.text);
		Assert.Equal(new[] { "LCS", "LCS", "8" }, new[] { versus.team2Name.text, versus.team2Flag.spriteName, versus.RankLabel.text });

		// Up moves from index 8 to 7 (ATL, rank 7, price 70); starting the match then loads
		// Football_Match with team2 left at 7.
		versus.buttonUpClicked();
		Assert.Equal("ATL", versus.team2Name.text);
		Assert.Equal("ATL", versus.team2Flag.spriteName);
		Assert.Equal("7", versus.RankLabel.text);
		Assert.Equal("70", versus.playerPriceLabel.text);
		versus.startMatchButtonClicked();
		Run(0.1f);
		Assert.Equal("Football_Match", Application.loadedLevelName);
		Assert.Equal(7, ControllerScript.team2);
		Assert.NotNull(Find<CoreGame>());
		Assert.True(Find<SelectEnemyPlayerScript>() == null);
	}

	// J3: opponents 1..8 wrap both ways.
	[Fact]
	public void OpponentsCycleOneToEightWithWrap()
	{
		SelectEnemyPlayerScript versus = QuickMatchVersus();
		// Down from index 8 wraps to 1 (RMD, price 400), and Up from 1 wraps back to 8 (LCS, price
		// 50).
		versus.buttonDownClicked();
		Assert.Equal(1, ControllerScript.team2);
		Assert.Equal("RMD", versus.team2Name.text);
		Assert.Equal("RMD", versus.team2Flag.spriteName);
		Assert.Equal("400", versus.playerPriceLabel.text);
		versus.buttonUpClicked();
		Assert.Equal(8, ControllerScript.team2);
		Assert.Equal("LCS", versus.team2Name.text);
		Assert.Equal("LCS", versus.team2Flag.spriteName);
		Assert.Equal("50", versus.playerPriceLabel.text);
	}

	// J3: match length 1..6 wraps both ways and is saved.
	[Fact]
	public void MatchLengthCyclesOneToSixAndIsSaved()
	{
		// Factor 6 is saved first so the screen opens at the top of the range; increasing wraps 6
		// to 1 and decreasing wraps 1 to 6, and each change is stored.
		ControllerScript.setGamePlayTimeFactor(6);
		SelectEnemyPlayerScript versus = QuickMatchVersus();
		Assert.Equal("6", versus.timeLabel.text);
		versus.increaseTime();
		Assert.Equal("1", versus.timeLabel.text);
		Assert.Equal(1, ControllerScript.getGamePlayTimeFactor());
		versus.decreaseTime();
		Assert.Equal("6", versus.timeLabel.text);
		Assert.Equal(6, ControllerScript.getGamePlayTimeFactor());
	}

	// J3: the opponent named and flagged by mode (quick match rank 8, map level 12 wraps to the last
	// club, knockout and world cup team2 index from 0), and Back by mode.
	[Theory]
	[InlineData(GameConstants.GameMode.QUICK_MATCH, GameModeManager.GameMode.QUICK_MATCH, "LCS", "MainMenu")]
	[InlineData(GameConstants.GameMode.MAP, GameModeManager.GameMode.MAP, "NPL", "MapScene")]
	[InlineData(GameConstants.GameMode.SUDDEN_DEATH, GameModeManager.GameMode.SUDDEN_DEATH, "BAR", "SuddenDeathTournament")]
	[InlineData(GameConstants.GameMode.WORLDCUP, GameModeManager.GameMode.WORLDCUP, "BAR", "wcGroupStage")]
	public void VersusNamesTheOpponentAndGoesBackByMode(GameConstants.GameMode mode, GameModeManager.GameMode managerMode, string opponent, string back)
	{
		// Both mode enums are set together with map level 12 and team2 = 3, so each case shows
		// which value names the opponent: quick match gives LCS, map gives NPL, and sudden death
		// and world cup both give BAR.
		GameConstants.mode = mode;
		GameModeManager.mode = managerMode;
		GameConstants.MapLevelNo = 12;
		ControllerScript.team2 = 3;
		MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
		Load("MainMenuScene");
		SelectEnemyPlayerScript versus = Find<SelectEnemyPlayerScript>();
		Assert.Equal(opponent, versus.team2Name.text);
		Assert.Equal(opponent, versus.team2Flag.spriteName);

		versus.backButtonClicked();
		Run(0.2f);
		Assert.True(Find<SelectEnemyPlayerScript>() == null);
		// Back either loads a scene of that name or creates an object named back + "(Clone)", so
		// either one passes.
		Assert.True(Application.loadedLevelName == back || GameObject.Find(back + "(Clone)") != null);
	}

	// J4
	[Fact]
	public void BuyingAnOpponentPaysUnlocksAndRefreshesTheHeader()
	{
		// 400 coins is exactly opponent 1's price, so buying leaves 0 and the header label is
		// refreshed to "0".
		PlayerPrefs.SetInt("coins", 400);
		SelectEnemyPlayerScript versus = QuickMatchVersus();
		versus.buttonDownClicked();
		versus.buyButtonClicked();
		Assert.Equal(0, GameConstants.getCoins());
		Assert.True(GameConstants.isItemUnlocked("Opponent_1"));
		Assert.Equal("0", Find<HeaderMenuListener>().coinsLabel.text);
		// Once the opponent is unlocked, the buy button is hidden.
		Assert.False(versus.buyButtonWidget.activeSelf);
	}

	// J4: a coin short opens the insufficient-coins dialog with the shortfall; nothing is paid.
	[Fact]
	public void BuyingAnOpponentWithTooFewCoinsOpensTheInsufficientDialog()
	{
		// 399 is one coin short of 400, so neededCoins is 1, no coins are taken and the opponent
		// stays locked.
		PlayerPrefs.SetInt("coins", 399);
		SelectEnemyPlayerScript versus = QuickMatchVersus();
		versus.buttonDownClicked();
		versus.buyButtonClicked();
		// Running a tenth of a second lets the dialog appear before Find looks for it.
		Run(0.1f);
		Assert.Equal(399, GameConstants.getCoins());
		Assert.False(GameConstants.isItemUnlocked("Opponent_1"));
		Assert.Equal(1, GameConstants.neededCoins);
		Assert.Equal("1", Find<InsufficientAmountDialogListener>().neededCoinsLabel.text);
	}

	// J5
	[Fact]
	public void FormationCyclesAndStartsTheMatch()
	{
		// Configuration C4_3_3 is expected to show "3-4-3"; Up moves to "4-1-5" and selects the
		// Set2 line-ups for both teams.
		CoreGame.configState = CoreGame.player_config.C4_3_3;
		// Make builds the configuration screen directly, and Run lets it set its label before the
		// label is read.
		PlayerConfigurationManager config = MenuScenes.Make<PlayerConfigurationManager>("PlayerConfiguration");
		Run(0.1f);
		Assert.Equal("3-4-3", config.state.text);
		config.upButton();
		Assert.Equal("4-1-5", config.state.text);
		Assert.Equal("Set2PlayerTeamPositions", PlayerConfigurationManager.ownteamLineUp);
		Assert.Equal("Set2OppnentTeamPositions", PlayerConfigurationManager.opponentTeamLineUp);
		config.startMatchButtonClicked();
		Run(0.1f);
		Assert.Equal("Football_Match", Application.loadedLevelName);
		Assert.True(Find<PlayerConfigurationManager>() == null);
	}

	// J5: 3-4-3 / 4-1-5 / 4-3-3 wrap up and down; Back opens the versus menu.
	[Fact]
	public void FormationWrapsBothWaysAndBackOpensTheVersusMenu()
	{
		PlayerConfigurationManager config = MenuScenes.Make<PlayerConfigurationManager>("PlayerConfiguration");
		Run(0.1f);
		// The cycle upward runs 3-4-3, 4-1-5, 4-3-3 and then wraps. Down from 3-4-3 gives 4-3-3
		// with the Set3 line-up, Up wraps back to 3-4-3 with Set1, and three more presses make a
		// full turn.
		config.downButton();
		Assert.Equal("4-3-3", config.state.text);
		Assert.Equal("Set3PlayerTeamPositions", PlayerConfigurationManager.ownteamLineUp);
		config.upButton();
		Assert.Equal("3-4-3", config.state.text);
		Assert.Equal("Set1OppnentTeamPositions", PlayerConfigurationManager.opponentTeamLineUp);
		config.upButton();
		config.upButton();
		config.upButton();
		Assert.Equal("3-4-3", config.state.text);
		// Back is expected to remove the configuration screen and show the versus screen.
		config.backButtonClicked();
		Run(0.1f);
		Assert.True(Find<PlayerConfigurationManager>() == null);
		Assert.NotNull(Find<SelectEnemyPlayerScript>());
	}
}
