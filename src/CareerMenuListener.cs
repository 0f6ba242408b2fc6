using UnityEngine;

/// <summary>
/// Career menu: shows progress for the knockout, world cup and league competitions and either opens
/// a competition or asks the player to pay its entry fee.
/// </summary>
public class CareerMenuListener : MonoBehaviour {

	public UISlider KOMatchProgress;
	public UISlider wcMatchprogress;
	public UISlider wcLeaguaeProgress;
	public UILabel totalKOteamsLabel;
	public UILabel wcTotalMatchesPlayedLabel;
	public GameObject KoProgressWidget;
	public GameObject WcProgressWidget;
	public GameObject LeaguaeProgressWidget;

	// Use this for initialization
	void Start () {
		MenuManager.state = MenuManager.MenuState.CAREER_MENU;

		//calculating championship progress

		//To load latest sudden death levels
		GameConstants.LoadSuddenDeathTournament ();

		//getting number of levels completed
		float levelCompleted = GameConstants.suddenDeathMatchNumber - 1;

		//setting progress bar
		KOMatchProgress.value = levelCompleted / 8f;

		//setting label 
		totalKOteamsLabel.text = ""+(GameConstants.suddenDeathMatchNumber - 1)+"/8";

		//world cup championship progress
		//load world cup match numer
		GameConstants.wcLoadtournamentStaticVariablesValue();

		//calculating progress value
		float wcMatchProgressValue = GameConstants.wcMatchNumber + GameConstants.wcknockoutMatch;
		// World cup progress counts group matches plus knockout matches out of 5, e.g. 3 group + 1
		// knockout gives 4/5 and a bar value of 0.8.
		wcMatchprogress.value = wcMatchProgressValue / 5f;

		//setting label 
		wcTotalMatchesPlayedLabel.text = wcMatchProgressValue.ToString("f0")+"/5";

		//leaguae championship progress
		//load leaguae match number
		GameConstants.LoadleaguaeStaticVariablesValue();

		//calculating progress value
		float leaguaeMatchProgressValue = GameConstants.leaguaeMatchNumber - 1;
		// League progress is completed matches out of 9, e.g. match number 4 means 3 played and a
		// bar value of about 0.33.
		wcLeaguaeProgress.value = leaguaeMatchProgressValue / 9f;

				/////////// Progress bar displaying logic
		if(GameConstants.isKO_Unlocked()==1)
		{
			// A progress widget is shown only when its competition is unlocked, since a locked one
			// has no progress to show.
			KoProgressWidget.SetActive(true);
		}
		else
		{
			KoProgressWidget.SetActive(false);
		}

		if(GameConstants.isWC_Unlocked()==1)
		{
			WcProgressWidget.SetActive(true);
		}
		else
		{
			WcProgressWidget.SetActive(false);
		}
		if(GameConstants.isLeaguae_Unlocked()==1)
		{
			LeaguaeProgressWidget.SetActive(true);
		}
		else
		{
			LeaguaeProgressWidget.SetActive(false);
		}

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void KnockOutButtonClicked()
	{
		if(GameConstants.isKO_Unlocked()==1)
		{
			//game mode
			GameConstants.mode = GameConstants.GameMode.SUDDEN_DEATH;
			GameModeManager.mode = GameModeManager.GameMode.SUDDEN_DEATH;

			//loading sudden death trourament scene
			Instantiate(Resources.Load("Menus/SuddenDeathTournament"));
			Destroy (transform.root.gameObject);
		}

		else{
			// The handler stays subscribed to the static confirm event until the confirm path
			// runs; both branches of the unlock method unsubscribe it so the next dialog does not
			// charge twice.
			MatchFeeDialogListener.AlertDialogConfirmButtonClicked += KOUnlockMethodCalled;
			
			//enabling dialog info
			MatchFeeDialogListener.descriptionText = "" + GameConstants.suddenDeathTournamentEntryFees;
			MatchFeeDialogListener.winningPrizeValue = "" + GameConstants.coinsToWinSuddenDeathTournament;
			MatchFeeDialogListener.rewardValue = "x    "+GameConstants.totalCoinEarnKOMatchWin;
			MatchFeeDialogListener.enableCloseButton = true;
			
			Instantiate(Resources.Load("SubMenus/EntryFeeDialog")); //loading the dialog
		}
	}

	/// <summary>
	/// Runs when the fee dialog is confirmed: pays the knockout entry fee and opens the tournament,
	/// or shows how many coins are missing.
	/// </summary>
	void KOUnlockMethodCalled()
	{
		//checking coin value enough or not
		if(GameConstants.getCoins()>=GameConstants.suddenDeathTournamentEntryFees)
		{
			//enough then enable account
			GameConstants.updateCoins(GameConstants.getCoins()-GameConstants.suddenDeathTournamentEntryFees);
			// The header label is refreshed by hand because the saved coin count does not update
			// the on-screen value by itself.
			GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();

			//unlocking KO
			GameConstants.koUnlock(1);

			//game mode
			GameConstants.mode = GameConstants.GameMode.SUDDEN_DEATH;
			GameModeManager.mode = GameModeManager.GameMode.SUDDEN_DEATH;

			//loading sudden death trourament scene
			Instantiate(Resources.Load("Menus/SuddenDeathTournament"));
			Destroy (transform.root.gameObject);

			// Unsubscribing after the menu is destroyed still works, because the delegate is
			// removed from a static event rather than from this object.
			MatchFeeDialogListener.AlertDialogConfirmButtonClicked -= KOUnlockMethodCalled;
		}
		else
		{
			//insufficient amount
			GameConstants.neededCoins = GameConstants.suddenDeathTournamentEntryFees - GameConstants.getCoins();
			InsufficientAmountDialogListener.descriptionText = "Insufficient Coins";
			Instantiate(Resources.Load("SubMenus/InsufficientAmoutDialog"));
			
			MatchFeeDialogListener.AlertDialogConfirmButtonClicked -= KOUnlockMethodCalled;

		}
	}

	public void ChampionShipButtonClicked()
	{
		if(GameConstants.isWC_Unlocked()==1)
		{
			//game mode
			GameConstants.mode = GameConstants.GameMode.WORLDCUP;
			GameModeManager.mode = GameModeManager.GameMode.WORLDCUP;
			
			//menu state

			MenuManager.state = MenuManager.MenuState.WORLDCUP_MENU;
			
			//loading world cup scene
			Instantiate(Resources.Load("Menus/wcGroupStage"));
			Destroy(transform.root.gameObject);
		}
		
		else{
			MatchFeeDialogListener.AlertDialogConfirmButtonClicked += wcUnlockMethodCalled;
			
			//enabling dialog info
			MatchFeeDialogListener.descriptionText = "" + GameConstants.wcTournamentEntryFees;
			MatchFeeDialogListener.winningPrizeValue = "" + GameConstants.coinsToWinCup;
			MatchFeeDialogListener.rewardValue = "x    "+GameConstants.totalCoinEarnWCMatchWin;
			MatchFeeDialogListener.enableCloseButton = true;
			
			Instantiate(Resources.Load("SubMenus/EntryFeeDialog")); //loading the dialog
		}
	}

	/// <summary>
	/// Same flow as the knockout unlock, for the world cup entry fee and group stage menu.
	/// </summary>
	void wcUnlockMethodCalled()
	{
		//checking coin value enough or not
		if(GameConstants.getCoins()>=GameConstants.wcTournamentEntryFees)
		{
			//enough then enable account
			GameConstants.updateCoins(GameConstants.getCoins()-GameConstants.wcTournamentEntryFees);
			GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();

			GameConstants.wcUnlock(1);
			//game mode
			GameConstants.mode = GameConstants.GameMode.WORLDCUP;
			GameModeManager.mode = GameModeManager.GameMode.WORLDCUP;
			
			//menu state
			MenuManager.state = MenuManager.MenuState.WORLDCUP_MENU;
			
			//loading world cup scene
			Instantiate(Resources.Load("Menus/wcGroupStage"));
			Destroy(transform.root.gameObject);

			MatchFeeDialogListener.AlertDialogConfirmButtonClicked -= wcUnlockMethodCalled;
		}
		else
		{
			//insufficient amount
			GameConstants.neededCoins = GameConstants.wcTournamentEntryFees - GameConstants.getCoins();
			InsufficientAmountDialogListener.descriptionText = "Insufficient Coins";
			Instantiate(Resources.Load("SubMenus/InsufficientAmoutDialog"));
			
			MatchFeeDialogListener.AlertDialogConfirmButtonClicked -= wcUnlockMethodCalled;
			
		}
	}

	/// <summary>
	/// Same flow as the knockout unlock, for the league entry fee and levels menu.
	/// </summary>
	void LeaguaeOUnlockMethodCalled()
	{
		//checking coin value enough or not
		if(GameConstants.getCoins()>=GameConstants.leaguaeEntryFees)
		{
			//enough then enable account
			GameConstants.updateCoins(GameConstants.getCoins()-GameConstants.leaguaeEntryFees);
			GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();

			//unlocking leaguae
			GameConstants.leaguaeUnlock(1);

			//game mode
			GameConstants.mode = GameConstants.GameMode.LEAGUE;
			GameModeManager.mode = GameModeManager.GameMode.LEAGUE;

			//loading leaguae scene
			Instantiate(Resources.Load("Menus/LeaguaeLevelsMenu"));
			Destroy (transform.root.gameObject);

			MatchFeeDialogListener.AlertDialogConfirmButtonClicked -= LeaguaeOUnlockMethodCalled;
		}
		else
		{
			//insufficient amount
			GameConstants.neededCoins = GameConstants.leaguaeEntryFees - GameConstants.getCoins();
			InsufficientAmountDialogListener.descriptionText = "Insufficient Coins";
			Instantiate(Resources.Load("SubMenus/InsufficientAmoutDialog"));
			
			MatchFeeDialogListener.AlertDialogConfirmButtonClicked -= LeaguaeOUnlockMethodCalled;

		}
	}

	public void LeaguaeButtonClicked()
	{
		if(GameConstants.isLeaguae_Unlocked()==1)
		{
			//game mode
			GameConstants.mode = GameConstants.GameMode.LEAGUE;
			GameModeManager.mode = GameModeManager.GameMode.LEAGUE;
			
			//loading leaguae Scene
			Instantiate(Resources.Load("Menus/LeaguaeLevelsMenu"));
			Destroy (transform.root.gameObject);
		}
		else{
			MatchFeeDialogListener.AlertDialogConfirmButtonClicked += LeaguaeOUnlockMethodCalled;
			
			//enabling dialog info
			MatchFeeDialogListener.descriptionText = "" + GameConstants.leaguaeEntryFees;
			MatchFeeDialogListener.winningPrizeValue = "" + GameConstants.coinsToWinLeaguae;
			// The league shows a fixed reward text rather than a per-match coin value.
			MatchFeeDialogListener.rewardValue = "100";
			MatchFeeDialogListener.enableCloseButton = true;
			
			Instantiate(Resources.Load("SubMenus/EntryFeeDialog")); //loading the dialog
		}
	}

	public void BackButtonClicked()
	{
		Instantiate(Resources.Load("Menus/MainMenu"));
		Destroy (transform.root.gameObject);
	}

}
