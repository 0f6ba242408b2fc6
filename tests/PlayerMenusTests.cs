// J12-J16: the gym, player customization, gloves and body, the profile and the achievements, opened
// from the main menu or the header as a player opens them.
using UnityEngine;
using Xunit;

public class PlayerMenusTests : GameTest
{
	static HeaderMenuListener Header() { return Find<HeaderMenuListener>(); }

	static void SetPrefs(params object[] pairs)
	{
		for (int i = 0; i < pairs.Length; i += 2)
			if (pairs[i + 1] is int n) PlayerPrefs.SetInt((string)pairs[i], n);
			else PlayerPrefs.SetString((string)pairs[i], (string)pairs[i + 1]);
	}

	// J12
	[Fact]
	public void GymBuysASpeedStepFromCoinsAndGoesBack()
	{
		PlayerGymMenuScript gym = Open<PlayerGymMenuScript>((main, header) => main.PlayerGymButtonClicked());
		Assert.Equal("30", gym.buyStaminaLabel.text);

		gym.increaseStaminaButton();
		Run(1f);
		Assert.Equal(30, PlayerPrefs.GetInt("playerSpeed"));
		Assert.Equal(470, GameConstants.getCoins());
		Assert.Equal("30", gym.player_current_staminaValue.text);
		Assert.Equal("40", gym.buyStaminaLabel.text);
		Assert.Equal("470", Header().coinsLabel.text);

		gym.BackButtonClicked();
		Run(0.5f);
		Assert.True(Find<PlayerGymMenuScript>() == null);
		Assert.NotNull(Find<MainMenuListener>());
		Assert.Equal(MenuManager.MenuState.MAIN_MENU, MenuManager.state);
	}

	// J12: a stat at 90 has no buy button; the step from 80 to 90 costs the ninth price and removes it.
	[Fact]
	public void GymStopsAt90()
	{
		SetPrefs("coins", 1000, "playerKick", 80, "playerDefence", 90);
		PlayerGymMenuScript gym = Open<PlayerGymMenuScript>((main, header) => main.PlayerGymButtonClicked());
		Assert.True(gym.buyDefenceLabel == null);
		Assert.Equal("300", gym.buyKickLabel.text);

		gym.increaseKickButton();
		Run(0.5f);
		Assert.Equal(90, PlayerPrefs.GetInt("playerKick"));
		Assert.Equal(700, GameConstants.getCoins());
		Assert.True(gym.buyKickLabel == null);
	}

	// J12: too few coins: nothing is bought, the dialog shows the shortfall.
	[Fact]
	public void GymWithTooFewCoinsOpensTheInsufficientDialog()
	{
		SetPrefs("coins", 25, "playerAttack", 40);
		Open<PlayerGymMenuScript>((main, header) => main.PlayerGymButtonClicked()).increaseStrengthButton();
		Run(0.5f);
		Assert.Equal(40, GameConstants.PLAYER_ATTACK_VALUE);
		Assert.Equal(25, GameConstants.getCoins());
		Assert.Equal("55", Find<InsufficientAmountDialogListener>().neededCoinsLabel.text);
	}

	// J13
	[Fact]
	public void CustomizationSavesTeamSkinAndClubName()
	{
		SetPrefs("suddenDeathMatchNumber", 3);
		playerCustomizationSelectionmenu menu = Open<playerCustomizationSelectionmenu>((main, header) => main.EditPlayerButtonClicked());
		Assert.Equal("RMD", PlayerPrefs.GetString("mySelectedTeamName"));

		menu.downTeamClicked();
		Assert.Equal("DTN", menu.team1Logo.spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt("mySelectedTeam"));
		Assert.Equal(1, PlayerPrefs.GetInt("suddenDeathMatchNumber"));

		menu.skinButtonClicked();
		menu.ItemButtonClicked(new GameObject("2"));
		Assert.Equal(2, GameConstants.loadPlayerSkin());
		menu.backButtonClicked();
		Assert.True(menu.mainWidget.activeSelf);

		menu.clubName.text = "lions";
		menu.backButtonClicked();
		Run(0.5f);
		Assert.Equal("LIONS", GameConstants.getClubName());
		Assert.NotNull(Find<MainMenuListener>());
	}

	// J13: the team list wraps both ways.
	[Fact]
	public void CustomizationTeamCyclingWraps()
	{
		playerCustomizationSelectionmenu menu = Open<playerCustomizationSelectionmenu>((main, header) => main.EditPlayerButtonClicked());
		menu.upTeamClicked();
		Assert.Equal("NPL", menu.team1Logo.spriteName);
		Assert.Equal(11, PlayerPrefs.GetInt("mySelectedTeam"));
		menu.downTeamClicked();
		Assert.Equal("RMD", menu.team1Logo.spriteName);
	}

	// J13: shirts come from two packs of six; the second pack's buttons save shirts 7 to 12.
	[Fact]
	public void CustomizationShirtPacks()
	{
		playerCustomizationSelectionmenu menu = Open<playerCustomizationSelectionmenu>((main, header) => main.EditPlayerButtonClicked());
		menu.uniformButtonClicked();
		menu.uniformPackButton();
		menu.ItemButtonClicked(new GameObject("1"));
		Assert.Equal(7, GameConstants.loadPlayerShirt());
		menu.uniformPackButton();
		menu.ItemButtonClicked(new GameObject("3"));
		Assert.Equal(3, GameConstants.loadPlayerShirt());
	}

	// J13: performance is bought like a gym stat, and refused without the coins.
	[Fact]
	public void CustomizationPerformanceUpgrade()
	{
		SetPrefs("coins", 50);
		playerCustomizationSelectionmenu menu = Open<playerCustomizationSelectionmenu>((main, header) => main.EditPlayerButtonClicked());
		menu.increasePerformanceButton();
		Run(0.5f);
		Assert.Equal(30, PlayerPrefs.GetInt("playerPerformance"));
		Assert.Equal("30%", menu.player_current_performance.text);
		Assert.Equal(20, GameConstants.getCoins());

		menu.increasePerformanceButton();
		Run(0.5f);
		Assert.Equal(30, GameConstants.PLAYER_PERFORMANCE_VALUE);
		Assert.Equal(20, GameConstants.neededCoins);
		Assert.NotNull(Find<InsufficientAmountDialogListener>());
	}

	// J13: Back goes where the mode says.
	[Theory]
	[InlineData(GameModeManager.GameMode.QUICK_MATCH, typeof(SelectEnemyPlayerScript))]
	[InlineData(GameModeManager.GameMode.TOURNAMENT, typeof(MainMenuListener))]
	public void CustomizationBackByMode(GameModeManager.GameMode mode, System.Type opened)
	{
		playerCustomizationSelectionmenu menu = Open<playerCustomizationSelectionmenu>((main, header) => main.EditPlayerButtonClicked());
		GameModeManager.mode = mode;
		menu.backButtonClicked();
		Run(0.5f);
		Assert.True(Find<playerCustomizationSelectionmenu>() == null);
		Assert.NotNull(Object.FindObjectOfType(opened));
	}

	// J13: with no face menu open, the customization camera eases back to where it started.
	[Fact]
	public void EnvironmentCameraReturnsToItsStart()
	{
		EnvironmentCamera cam = Open<EnvironmentCamera>((main, header) => main.EditPlayerButtonClicked());
		cam.transform.position = new Vector3(4, 2, 0);
		Run(5f);
		Assert.True(cam.transform.position.magnitude < 0.01f);
	}

	// J14: gloves and body cycle 1..5 both ways and are saved on leaving, not before.
	[Fact]
	public void GlovesAndBodyCycleAndSaveOnBack()
	{
		SetPrefs("selectedGloves", 5);
		Open<UserProfileData>((main, header) => header.updateProfileButtonClicked()).countryClicked();
		Run(0.5f);
		CustomizePlayerMenuListener menu = Find<CustomizePlayerMenuListener>();
		menu.nextGlovesArrowClicked();
		menu.backBodyArrowClicked();
		Assert.Equal(5, GameConstants.getSelectedGloves());
		Assert.Equal(1, GameConstants.getSelectedBody());

		menu.backButtonClicked();
		Run(0.5f);
		Assert.Equal(1, GameConstants.getSelectedGloves());
		Assert.Equal(5, GameConstants.getSelectedBody());
		Assert.NotSame(menu, Find<CustomizePlayerMenuListener>());
		Assert.NotNull(Find<CustomizePlayerMenuListener>());
	}

	// J14: Next saves the choices and opens the menu of the mode.
	[Theory]
	[InlineData(GameConstants.GameMode.CLASSIC, typeof(SelectEnemyPlayerScript))]
	[InlineData(GameConstants.GameMode.SUDDEN_DEATH, typeof(TorunamentLevelsMenuManager))]
	public void GlovesAndBodyNextByMode(GameConstants.GameMode mode, System.Type opened)
	{
		Load("MainMenuScene");
		GameConstants.mode = mode;
		Object.Instantiate(Resources.Load("Menus/TeamSelectMenu"));
		Run(0.5f);
		Find<CustomizePlayerMenuListener>().nextGlovesArrowClicked();
		Find<CustomizePlayerMenuListener>().nextButtonClicked();
		Run(0.5f);
		Assert.Equal(2, GameConstants.getSelectedGloves());
		Assert.True(Find<CustomizePlayerMenuListener>() == null);
		Assert.NotNull(Object.FindObjectOfType(opened));
	}

	// J15: a first-time profile from the header: no close button, a team picked, OK saves and moves on.
	[Fact]
	public void FirstProfileSavesNameAgeAndTeam()
	{
		UserProfileData profile = Open<UserProfileData>((main, header) => header.updateProfileButtonClicked());
		Assert.True(profile.closeBtn == null);

		profile.downArrowClicked();
		Assert.Equal("RMD", profile.team1Logo.spriteName);
		profile.nameLabel.text = "Ann";
		profile.ageLabel.text = "20";
		profile.okBtnClicked();
		Run(0.5f);
		Assert.Equal("Ann", GameConstants.getPlayerName());
		Assert.Equal("20", GameConstants.getPlayerAge());
		Assert.Equal(1, PlayerPrefs.GetInt("mySelectedTeam"));
		Assert.Equal("RMD", Header().flag.spriteName);
		Assert.True(Find<UserProfileData>() == null);
		Assert.NotNull(Find<playerCustomizationSelectionmenu>());
	}

	// J15: the profile's team list skips index 0 and wraps over 1..11.
	[Fact]
	public void ProfileTeamCyclingWraps()
	{
		SetPrefs("mySelectedTeam", 1, "mySelectedTeamName", "RMD");
		UserProfileData profile = Open<UserProfileData>((main, header) => header.updateProfileButtonClicked());
		profile.upArrowClicked();
		Assert.Equal("MNC", PlayerPrefs.GetString("mySelectedTeamName"));
		profile.downArrowClicked();
		Assert.Equal("RMD", PlayerPrefs.GetString("mySelectedTeamName"));
	}

	// J15: the logo shows the saved team; OK saves the team shown, and ends the tournaments in progress
	// only when the team or the name changed.
	[Theory]
	[InlineData(false, 3, "BYN")]
	[InlineData(true, 1, "BAR")]
	public void ProfileResetsTournamentsOnATeamChange(bool changeTeam, int matchNumberAfter, string teamAfter)
	{
		SetPrefs("playerName", "Ann", "playerAge", "20", "mySelectedTeam", 3, "mySelectedTeamName", "BYN",
			"leaguaeMatchNumber", 3, "suddenDeathMatchNumber", 3, "clubName", "NORTHERN STARS");
		GameConstants.unlockItem("Tutorial");
		UserProfileData profile = Open<UserProfileData>((main, header) => header.updateProfileButtonClicked());
		Assert.Equal("BYN", profile.team1Logo.spriteName);
		if (changeTeam) profile.downArrowClicked();
		profile.okBtnClicked();
		Run(0.5f);
		Assert.Equal(teamAfter, PlayerPrefs.GetString("mySelectedTeamName"));
		Assert.Equal(matchNumberAfter, PlayerPrefs.GetInt("leaguaeMatchNumber"));
		Assert.Equal(matchNumberAfter, PlayerPrefs.GetInt("suddenDeathMatchNumber"));
		Assert.Equal("updated", profile.status.text);
		Assert.NotNull(Find<MainMenuListener>());
	}

	// J16
	[Fact]
	public void AchievementsShowRecordsWinRateAndHelp()
	{
		SetPrefs("MatchedWon", 7, "MatchedPlayed", 20, "challengesWon", 1, "challengesPlayed", 3);
		PlayerAchievementsMenu menu = Open<PlayerAchievementsMenu>((main, header) => main.playerProgressButtonClicked());
		Run(1.5f);
		Assert.Equal("7", menu.totalMatchesWonLabel.text);
		Assert.Equal("20", menu.totalMatchesPlayedLabel.text);
		Assert.Equal("1/3", menu.dailyChallengeLabel.text);
		Assert.Equal("35%", menu.winRateLabel.text);
		Assert.InRange(menu.progressSlider.value, 0.35f, 0.36f);
		Assert.True(menu.GetComponent<AudioSource>() == null);

		menu.progressBarHelpButton();
		Run(0.5f);
		Assert.StartsWith("Progress tracker", Find<AlertDialogManager>().descriptionLabel.text);

		menu.backButtonClicked();
		Run(0.5f);
		Assert.True(Find<PlayerAchievementsMenu>() == null);
		Assert.NotNull(Find<MainMenuListener>());
	}

	// J16: no match played: zero labels and an empty bar.
	[Fact]
	public void AchievementsWithNoMatchPlayed()
	{
		PlayerAchievementsMenu menu = Open<PlayerAchievementsMenu>((main, header) => main.playerProgressButtonClicked());
		Assert.Equal("0", menu.totalMatchesPlayedLabel.text);
		Assert.Equal("0%", menu.winRateLabel.text);
		Assert.Equal(0f, menu.progressSlider.value);
	}

	// J16: the main menu's progress panel gives stars by win percentage.
	[Theory]
	[InlineData(0, 0, "0%", "0_star")]
	[InlineData(3, 10, "30%", "1_star")]
	[InlineData(1, 2, "50%", "2_star")]
	[InlineData(9, 10, "90%", "3_star")]
	public void ProgressStarBands(int won, int played, string label, string stars)
	{
		SetPrefs("MatchedWon", won, "MatchedPlayed", played);
		Load("MainMenuScene");
		PlayerProgressSubmenuManager progress = Find<PlayerProgressSubmenuManager>();
		Assert.Equal(label, progress.winPercentageLabel.text);
		Assert.Equal(stars, progress.starsSprite.spriteName);
	}
}
