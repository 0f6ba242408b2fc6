// J8-J11: career and paid entry, the dialogs, the tournament bracket and end menu, the final dialogs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test sets PlayerPrefs or static game fields first, then clicks buttons on the menus it
/// finds. Each click is followed by Run before the test checks which menus or dialogs exist.
/// </summary>
public class CareerAndTournamentTests : GameTest
{
	/// <summary>
	/// Reaches the career menu the way a player would, through the main menu's Career button; the
	/// header argument goes unused.
	/// </summary>
	static CareerMenuListener Career() { return Open<CareerMenuListener>((main, header) => main.careerButtonClicked()); }

	// J8
	[Fact]
	public void CareerShowsProgressOfUnlockedModesAndOpensTheKnockout()
	{
		// Only knockout is unlocked, so the asserts expect only its progress widget to be active,
		// though championship counts are set too. With these values the bars are expected to read
		// 3 of 8 (0.375) for knockout and 4 of 5 (0.8) for championship.
		GameConstants.koUnlock(1);
		PlayerPrefs.SetInt("suddenDeathMatchNumber", 4);
		PlayerPrefs.SetInt("wcMatchNumber", 3);
		PlayerPrefs.SetInt("wcknockoutMatch", 1);
		CareerMenuListener career = Career();
		Assert.Equal(MenuManager.MenuState.CAREER_MENU, MenuManager.state);
		Assert.Equal(3 / 8f, career.KOMatchProgress.value, 4);
		Assert.Equal("3/8", career.totalKOteamsLabel.text);
		Assert.Equal(0.8f, career.wcMatchprogress.value, 4);
		Assert.Equal("4/5", career.wcTotalMatchesPlayedLabel.text);
		Assert.True(career.KoProgressWidget.activeSelf);
		Assert.False(career.WcProgressWidget.activeSelf);
		Assert.False(career.LeaguaeProgressWidget.activeSelf);

		career.KnockOutButtonClicked();
		Run(0.2f);
		Assert.True(Find<CareerMenuListener>() == null);
		Assert.NotNull(Find<TorunamentLevelsMenuManager>());
		// Knockout is already unlocked, so no fee dialog comes up and the coins stay at the 500 a
		// fresh game starts with.
		Assert.Equal(GameConstants.GameMode.SUDDEN_DEATH, GameConstants.mode);
		Assert.Equal(GameModeManager.GameMode.SUDDEN_DEATH, GameModeManager.mode);
		Assert.Equal(500, GameConstants.getCoins());
	}

	// J8, J9: a locked mode asks for its fee; confirming with enough coins pays, unlocks and opens it.
	[Theory]
	[InlineData("KO", 500, "2000", "x    100", "KO_Unlocked", "SuddenDeathTournament")]
	[InlineData("WC", 1000, "3000", "x    150", "WC_Unlocked", "wcGroupStage")]
	[InlineData("League", 1500, "4000", "100", "Leaguae_Unlocked", "LeaguaeLevelsMenu")]
	public void ConfirmingTheEntryFeePaysUnlocksAndOpens(string mode, int fee, string prize, string reward, string unlockKey, string opened)
	{
		// Twenty coins more than the fee, so a single payment leaves exactly 20; for example, KO
		// has 520 coins and pays 500.
		PlayerPrefs.SetInt("coins", fee + 20);
		CareerMenuListener career = Career();
		Press(career, mode);
		Run(0.2f);
		MatchFeeDialogListener dialog = Find<MatchFeeDialogListener>();
		// Concatenating with an empty string turns the int fee into the label text.
		Assert.Equal("" + fee, dialog.descriptionLabel.text);
		Assert.Equal(prize, dialog.winningPrizeLabel.text);
		Assert.Equal(reward, dialog.rewardLabel.text);
		Assert.True(dialog.closeButton.activeSelf);
		// The unlock key must still be 0 before confirming. Its spelling, such as
		// Leaguae_Unlocked, has to match the key the game writes.
		Assert.Equal(0, PlayerPrefs.GetInt(unlockKey, 0));

		dialog.okButtonClicked();
		Run(0.2f);
		Assert.Equal(20, GameConstants.getCoins());
		Assert.Equal("20", Find<HeaderMenuListener>().coinsLabel.text);
		Assert.Equal(1, PlayerPrefs.GetInt(unlockKey, 0));
		Assert.True(Find<CareerMenuListener>() == null);
		Assert.True(Find<MatchFeeDialogListener>() == null);
		// Menus opened from prefabs carry the "(Clone)" suffix that Instantiate adds, so they are
		// found by prefab name plus suffix.
		Assert.NotNull(GameObject.Find(opened + "(Clone)"));
	}

	/// <summary>
	/// Maps the theory's mode string to a career button; any string other than KO or WC presses
	/// League.
	/// </summary>
	static void Press(CareerMenuListener career, string mode)
	{
		if (mode == "KO") career.KnockOutButtonClicked();
		else if (mode == "WC") career.ChampionShipButtonClicked();
		else career.LeaguaeButtonClicked();
	}

	// J8, J9: too few coins: the insufficient-coins dialog shows the shortfall, nothing is paid.
	[Fact]
	public void ConfirmingTheFeeWithTooFewCoinsOpensTheInsufficientDialog()
	{
		// 320 coins against the 500 knockout fee leaves a shortfall of 180, which is expected both
		// in neededCoins and in the dialog label.
		PlayerPrefs.SetInt("coins", 320);
		CareerMenuListener career = Career();
		career.KnockOutButtonClicked();
		Run(0.2f);
		Find<MatchFeeDialogListener>().okButtonClicked();
		Run(0.2f);
		Assert.Equal(320, GameConstants.getCoins());
		Assert.Equal(0, GameConstants.isKO_Unlocked());
		Assert.Equal(180, GameConstants.neededCoins);
		InsufficientAmountDialogListener dialog = Find<InsufficientAmountDialogListener>();
		Assert.Equal("Insufficient Coins", dialog.descriptionLabel.text);
		Assert.Equal("180", dialog.neededCoinsLabel.text);
		// The career menu stays open beneath the insufficient-coins dialog.
		Assert.NotNull(Find<CareerMenuListener>());
	}

	// J9: closing the fee dialog drops the pending payment, so the next confirm pays once.
	[Fact]
	public void AClosedFeeDialogDoesNotChargeAgainLater()
	{
		// After closing the dialog and then confirming, 1200 - 500 = 700 is expected. A pending
		// payment left over from the closed dialog would charge twice and leave 200.
		PlayerPrefs.SetInt("coins", 1200);
		CareerMenuListener career = Career();
		career.KnockOutButtonClicked();
		Run(0.2f);
		Find<MatchFeeDialogListener>().closeButtonClicked();
		Run(0.2f);
		Assert.True(Find<MatchFeeDialogListener>() == null);
		Assert.Equal(1200, GameConstants.getCoins());

		career.KnockOutButtonClicked();
		Run(0.2f);
		Find<MatchFeeDialogListener>().okButtonClicked();
		Run(0.2f);
		Assert.Equal(700, GameConstants.getCoins());
	}

	// J8: the main menu's Championship button takes the same fee; League unlocks without one.
	[Fact]
	public void MainMenuChampionshipPaysTheFeeAndLeagueUnlocks()
	{
		// Exactly the 1000-coin championship fee, so paying must work when the coins equal the fee
		// and leave 0.
		PlayerPrefs.SetInt("coins", 1000);
		Load("MainMenuScene");
		Find<MainMenuListener>().ChampionShipButtonClicked();
		Run(0.2f);
		Find<MatchFeeDialogListener>().okButtonClicked();
		Run(0.2f);
		Assert.Equal(0, GameConstants.getCoins());
		Assert.Equal(1, GameConstants.isWC_Unlocked());
		Assert.Equal(MenuManager.MenuState.WORLDCUP_MENU, MenuManager.state);
		Assert.True(Find<MainMenuListener>() == null);

		// Confirming the fee closed the main menu, so it is instantiated again from Resources
		// before League is pressed.
		Object.Instantiate(Resources.Load("Menus/MainMenu"));
		Run(0.2f);
		// With 0 coins left, League still unlocks and opens its levels menu, so this path asks for
		// no fee.
		Find<MainMenuListener>().LeagueButtonClicked();
		Run(0.2f);
		Assert.Equal(1, GameConstants.isLeaguae_Unlocked());
		Assert.Equal(GameModeManager.GameMode.LEAGUE, GameModeManager.mode);
		Assert.NotNull(GameObject.Find("LeaguaeLevelsMenu(Clone)"));
	}

	// J9
	[Theory]
	[InlineData(false, StoreMenuListener.StoreMenuState.SELF_BUY)]
	[InlineData(true, StoreMenuListener.StoreMenuState.QUICK_BUY)]
	public void InsufficientDialogOpensTheStore(bool quickBuy, StoreMenuListener.StoreMenuState state)
	{
		// 100 coins against the 500 knockout fee gives the 400 shortfall checked at the dialog.
		PlayerPrefs.SetInt("coins", 100);
		Load("MainMenuScene");
		Find<MainMenuListener>().KnockOutButtonClicked();
		Run(0.2f);
		Find<MatchFeeDialogListener>().okButtonClicked();
		Run(0.2f);
		InsufficientAmountDialogListener dialog = Find<InsufficientAmountDialogListener>();
		Assert.Equal("400", dialog.neededCoinsLabel.text);
		// Starts the store state at the opposite of the expected one, so the assert after the
		// click proves that the button set it.
		StoreMenuListener.state = quickBuy ? StoreMenuListener.StoreMenuState.SELF_BUY : StoreMenuListener.StoreMenuState.QUICK_BUY;
		if (quickBuy) dialog.QuickBuyButtonClicked(); else dialog.storeMenuButtonClicked();
		Run(0.2f);
		Assert.Equal(state, StoreMenuListener.state);
		Assert.NotNull(Find<StoreMenuListener>());
		Assert.True(Find<InsufficientAmountDialogListener>() == null);
	}

	// J9/J20: the rewarded video from the dialog pays its coins and closes it.
	[Fact]
	public void InsufficientDialogVideoPaysCoins()
	{
		PlayerPrefs.SetInt("coins", 100);
		Load("MainMenuScene");
		// Sets the shortfall directly and instantiates the dialog without going through the fee
		// flow. The video's 50 coins are expected to take 100 to 150.
		GameConstants.neededCoins = 400;
		Object.Instantiate(Resources.Load("SubMenus/InsufficientAmoutDialog"));
		Run(0.2f);
		Find<InsufficientAmountDialogListener>().WatchVideoAdsClicked();
		Run(0.2f);
		Assert.Equal(GameConstants.AdRewardStates.Insufficient, GameConstants.rewardCurrentState);
		Assert.Contains("rewardedVideo", Advertisement.Shown);
		Assert.Equal(150, GameConstants.getCoins());
		Assert.Equal(MenuManager.MenuState.SELECTION_MENU, MenuManager.state);
		Assert.True(Find<InsufficientAmountDialogListener>() == null);
	}

	/// <summary>
	/// Unlocks knockout and picks BYN as the player's team, so the draw can be checked to leave BYN
	/// out.
	/// </summary>
	static TorunamentLevelsMenuManager Knockout()
	{
		GameConstants.koUnlock(1);
		PlayerPrefs.SetString("mySelectedTeamName", "BYN");
		return Open<TorunamentLevelsMenuManager>((main, header) => main.KnockOutButtonClicked());
	}

	/// <summary>
	/// Each child of the container is one bracket row. Part 1 reads the label at the row's second
	/// child, which is the round title. Parts 2 and 3 read the label at the second child of that
	/// part, which is the team and the percentage. For example, Row(menu, 0, 1) gives "Quarter
	/// Final".
	/// </summary>
	static string Row(TorunamentLevelsMenuManager menu, int match, int part)
	{
		Transform row = menu.tournamentTeamContainer.transform.GetChild(match);
		return part == 1 ? row.GetChild(1).GetComponent<UILabel>().text : row.GetChild(part).GetChild(1).GetComponent<UILabel>().text;
	}

	// J10
	[Fact]
	public void BracketDrawsOnceRevealsToTheCurrentMatchAndGoesToTheVersusMenu()
	{
		TorunamentLevelsMenuManager menu = Knockout();
		// Copies the drawn teams so they can be compared after the menu is rebuilt.
		List<object> teams = new List<object>(GameModeManager.tornamentPlayingTeams.ToArray());
		// Three opponents, one per round, all different, and none of them the player's BYN.
		Assert.Equal(3, teams.Count);
		Assert.Equal(3, new HashSet<object>(teams).Count);
		Assert.DoesNotContain("BYN", teams);
		Assert.Equal("Quarter Final", menu.matchTitleLabel.text);
		Assert.Equal(new[] { "Quarter Final", "Semi Final", "Final" }, new[] { Row(menu, 0, 1), Row(menu, 1, 1), Row(menu, 2, 1) });
		Assert.Equal(teams[0], Row(menu, 0, 2));
		Assert.Equal("60%", Row(menu, 0, 3));
		// A round not yet reached shows "---" in place of its team.
		Assert.Equal("---", Row(menu, 1, 2));
		Assert.Equal(5, menu.tournamentTeamContainer.transform.GetChild(1).childCount);

		// Coming back at the semi final keeps the draw and reveals one more.
		Object.Destroy(menu.gameObject);
		// Match numbers count from 0, so 1 is the semi final. Rebuilding the menu at that point
		// must keep the earlier draw.
		GameModeManager.tournamentMatchNumber = 1;
		Object.Instantiate(Resources.Load("Menus/SuddenDeathTournament"));
		Run(0.2f);
		menu = Find<TorunamentLevelsMenuManager>();
		Assert.Equal(teams, new List<object>(GameModeManager.tornamentPlayingTeams.ToArray()));
		Assert.Equal("Semi Final", menu.matchTitleLabel.text);
		Assert.Equal(teams[1], Row(menu, 1, 2));
		Assert.Equal("80%", Row(menu, 1, 3));
		Assert.Equal("---", Row(menu, 2, 2));

		menu.nextButtonClicked();
		Run(0.2f);
		Assert.True(Find<TorunamentLevelsMenuManager>() == null);
		// Next leads to the versus menu against the team drawn for the semi final.
		Assert.Equal(teams[1], Find<SelectEnemyPlayerScript>().team2Name.text);
	}

	// J10: Back asks first; closing keeps the tournament, confirming quits and resets it.
	[Fact]
	public void QuittingTheTournamentGoesThroughTheAlert()
	{
		// Set to 1 so the test can tell closing the alert (stays 1) from confirming it (reset to
		// 0).
		TorunamentLevelsMenuManager menu = Knockout();
		GameModeManager.tournamentMatchNumber = 1;
		menu.backButtonClicked();
		Run(0.2f);
		Assert.Equal("are you sure you want to quit tournament ?", Find<AlertDialogManager>().descriptionLabel.text);
		Find<AlertDialogManager>().closeButtonClicked();
		Run(0.2f);
		Assert.NotNull(Find<TorunamentLevelsMenuManager>());
		Assert.Equal(1, GameModeManager.tournamentMatchNumber);

		menu.backButtonClicked();
		Run(0.2f);
		Find<AlertDialogManager>().okButtonClicked();
		Run(0.2f);
		Assert.True(Find<TorunamentLevelsMenuManager>() == null);
		Assert.Equal(0, GameModeManager.tournamentMatchNumber);
		Assert.Empty(GameModeManager.tornamentPlayingTeams);
		// Confirming the quit lands on the customize-player menu.
		Assert.NotNull(Find<CustomizePlayerMenuListener>());
	}

	// J10: the next-match button stays only after a win that is not the last match, and leads to the
	// next match against the team drawn for it; quitting ends the bracket's tournament, asking first
	// unless the final is over.
	[Theory]
	[InlineData(GameConstants.Winner.PLAYER, 1, true)]
	[InlineData(GameConstants.Winner.AI, 1, false)]
	[InlineData(GameConstants.Winner.PLAYER, 2, false)]
	public void MatchEndOffersTheNextMatchOnlyAfterAWinBeforeTheFinal(GameConstants.Winner winner, int match, bool offered)
	{
		// Sets the match-end state directly instead of playing a match: BYN won 2 - 1 with three
		// drawn opponents.
		GameConstants.mode = GameConstants.GameMode.SUDDEN_DEATH;
		GameModeManager.mode = GameModeManager.GameMode.SUDDEN_DEATH;
		GameConstants.winner = winner;
		GameModeManager.tournamentMatchNumber = match;
		GameModeManager.tornamentPlayingTeams.AddRange(new[] { "ARS", "PRS", "MNC" });
		ControllerScript.team1Name = "BYN";
		ControllerScript.team2 = 3;
		GameStatsScript.ownTeamGoals = 2;
		GameStatsScript.otherTeamGoals = 1;
		Object.Instantiate(Resources.Load("SubMenus/KOMatchEndMenuManager"));
		Run(0.2f);
		TournamentMatchEndMenuManager end = Find<TournamentMatchEndMenuManager>();
		// The title names the round at the current match number: 1 gives "Semi Final" and 2 gives
		// "Final".
		Assert.Equal(match == 2 ? "Final" : "Semi Final", end.menuTitleLabel.text);
		Assert.Equal("BAR", end.team2Label.text);
		Assert.Equal("2 - 1", end.goalsLabel.text);
		// When the next match is not offered, the button reference is expected to be null.
		Assert.Equal(offered, end.nextMatchButton != null);
		if (!offered)
		{
			end.QuitMatchButtonClicked();
			Run(0.2f);
			// Quitting after a loss before the final asks through the alert first, and the test
			// confirms it. After the final no alert comes up. Either way the tournament is reset.
			Assert.Equal(match != 2, Find<AlertDialogManager>() != null);
			if (match != 2) Find<AlertDialogManager>().okButtonClicked();
			Assert.Equal(0, GameModeManager.tournamentMatchNumber);
			Assert.Empty(GameModeManager.tornamentPlayingTeams);
			return;
		}

		end.nextMatchButtonClicked();
		Run(0.2f);
		// The next match loads the main-menu scene, moves the match number from 1 to 2, and faces
		// MNC, the third drawn team.
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.Equal(2, GameModeManager.tournamentMatchNumber);
		Assert.Equal("MNC", Find<SelectEnemyPlayerScript>().team2Name.text);
	}

	// J10: the tournament manager lives only in a tournament, once, and draws a new opponent each
	// time, never the player's own team.
	[Fact]
	public void TournamentManagerDrawsDistinctOpponentsOtherThanThePlayersTeam()
	{
		// A manager made outside a tournament and then destroyed leaves no instance behind.
		Object.Destroy(MenuScenes.Make<TorunametManagerScript>("NoTournament").gameObject);
		Run(0.1f);
		Assert.Null(TorunametManagerScript.instance);

		ControllerScript.isTorunament = true;
		ControllerScript.team1Name = "RMD";
		TorunametManagerScript manager = MenuScenes.Make<TorunametManagerScript>("TournamentManager");
		// A second manager made while one exists is expected to be removed, and the first is kept
		// as the instance.
		MenuScenes.Make<TorunametManagerScript>("Second");
		Run(0.1f);
		Assert.Same(manager, TorunametManagerScript.instance);
		Assert.True(GameObject.Find("Second") == null);
		// Starts with the opponent drawn when the manager was created. Seven more draws must
		// together cover exactly 1 to 8, so no team repeats across the eight draws.
		HashSet<int> drawn = new HashSet<int> { ControllerScript.team2 };
		for (int i = 0; i < 7; i++)
		{
			manager.selectRandomTeamsForTournament();
			drawn.Add(ControllerScript.team2);
		}
		Assert.Equal(new HashSet<int> { 1, 2, 3, 4, 5, 6, 7, 8 }, drawn);
		// The instance must survive a scene load.
		Load("MainMenuScene");
		Assert.Same(manager, TorunametManagerScript.instance);
	}

	/// <summary>
	/// descriptionText is static, so it is cleared first; otherwise an earlier test's text would
	/// carry over. The counting-label component is added to the coin label when the dialog is made.
	/// </summary>
	static koFinalDialogueListener KoFinal()
	{
		koFinalDialogueListener.descriptionText = "";
		return MenuScenes.Make<koFinalDialogueListener>("KOFinalDialog", null, d => d.coinLabel.gameObject.AddComponent<NGUICountingLabelScript>());
	}

	// J11
	[Fact]
	public void KnockoutFinalWinPaysThePrizeOnceAndResetsTheTournament()
	{
		// Match number 8 with the winner flag set counts as a won final. The expected coins are
		// 300 + 2000 prize = 2300.
		PlayerPrefs.SetInt("coins", 300);
		PlayerPrefs.SetInt("suddenDeathMatchNumber", 8);
		PlayerPrefs.SetInt("isSuddenMatchWinner", 1);
		GameConstants.LoadSuddenDeathTournament();
		koFinalDialogueListener dialog = KoFinal();
		Run(2f);
		Assert.Equal("congratulations!!! you win the tournament.", dialog.descriptionLabel.text);
		Assert.Equal("2000", dialog.coinLabel.text);
		Assert.Equal(2300, GameConstants.getCoins());

		dialog.okButtonClicked();
		Run(0.2f);
		Assert.True(Find<koFinalDialogueListener>() == null);
		// Pressing OK must not pay the prize a second time.
		Assert.Equal(2300, GameConstants.getCoins());
		// The knockout is reset to match 1 with the winner flag cleared.
		Assert.Equal(1, PlayerPrefs.GetInt("suddenDeathMatchNumber"));
		Assert.Equal(0, PlayerPrefs.GetInt("isSuddenMatchWinner"));
		Assert.Equal(MenuManager.MenuState.MAIN_MENU, MenuManager.state);
	}

	// J11: a lost final pays nothing; close resets and goes to the main menu.
	[Fact]
	public void KnockoutFinalLossPaysNothingAndCloseGoesHome()
	{
		// No winner flag is set, so the final counts as lost: the label reads 0 and the coins stay
		// at 500.
		PlayerPrefs.SetInt("suddenDeathMatchNumber", 5);
		GameConstants.LoadSuddenDeathTournament();
		koFinalDialogueListener dialog = KoFinal();
		Run(0.2f);
		Assert.Equal("you lost the tournament. Do you want to reset current tournament?", dialog.descriptionLabel.text);
		Assert.Equal("0", dialog.coinLabel.text);
		Assert.Equal(500, GameConstants.getCoins());

		dialog.closeButtonClicked();
		Run(0.2f);
		Assert.Equal(1, GameConstants.suddenDeathMatchNumber);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.NotNull(Find<MainMenuListener>());
	}

	// J11: the league final pays its prize and resets the league.
	[Fact]
	public void LeagueFinalPaysThePrizeAndResetsTheLeague()
	{
		// With leaguaeMatchNumber at 10 the league is expected to be won. The coins go from 500 to
		// 4500 through the 4000 prize also shown in the League fee dialog.
		PlayerPrefs.SetInt("leaguaeMatchNumber", 10);
		GameConstants.LoadleaguaeStaticVariablesValue();
		leaguageFinalDialogueListener.descriptionText = "";
		leaguageFinalDialogueListener dialog = MenuScenes.Make<leaguageFinalDialogueListener>("LeagueFinalDialog", null, d => d.coinLabel.gameObject.AddComponent<NGUICountingLabelScript>());
		Run(0.2f);
		Assert.Equal(4500, GameConstants.getCoins());
		Assert.Equal("congratulations!!! you win the tournament.", dialog.descriptionLabel.text);

		dialog.okButtonClicked();
		Run(0.2f);
		// OK must not pay again; it resets the league to match 1 and returns to the main menu.
		Assert.Equal(4500, GameConstants.getCoins());
		Assert.Equal(1, PlayerPrefs.GetInt("leaguaeMatchNumber"));
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.NotNull(Find<MainMenuListener>());
	}
}
