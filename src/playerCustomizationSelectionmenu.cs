/*
 * Lets the player pick a team from a fixed list, change skin, shirt and shoe textures, and buy
 * performance upgrades with coins. Start loads the saved team, looks and stat values from
 * GameConstants and applies the textures to shared materials. The skin, uniform and shoes buttons
 * set the static customMenuState and show the matching widget, and ItemButtonClicked uses that
 * state to choose which texture to apply and save. Performance purchases follow the same price
 * table and coin checks as the gym menu. The back button saves the club name and either closes the
 * edit panel or leaves along a path chosen from MenuManager and GameModeManager.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class playerCustomizationSelectionmenu : MonoBehaviour {
	/// <summary>
	/// Static, so the state keeps its value between instances of this menu. It decides which
	/// texture ItemButtonClicked changes.
	/// </summary>
	public static customPlayerMenuState customMenuState;

	public UILabel clubName;
	/// <summary>
	/// Holds the club name in upper case for saving to PlayerPrefs.
	/// </summary>
	private string upperClubName;

	public Material playerShirt;
	public Material playerShort;
	public Material playerSkin;
	public Material playerShoes;

	public GameObject mainWidget;
	public GameObject editWidget;

	public GameObject skinWidget;
	public GameObject uniformWidget;
	public GameObject shoesWidget;

	public GameObject uniformPack1;
	public GameObject uniformPack2;

	private int buttonNumber;

	public UILabel buyPerformanceLabel;
	public UILabel player_current_performance;
	private int difference;
	private int number = 1;
	string country;

	public UISprite team1Logo;
	/// <summary>
	/// Team codes from ControllerScript. Each entry is also the sprite name of that team's logo.
	/// </summary>
	private string[] arrayOfTeamLogo;
	/// <summary>
	/// Position of the shown team in arrayOfTeamLogo. The up and down buttons wrap it at both ends.
	/// </summary>
	int indexOfTeam1 = 1;

	void Start () {
		GameConstants.loadMySelectedTeam ();
		// The team list and index are read after loadMySelectedTeam so they match the saved team.
		arrayOfTeamLogo = ControllerScript.getArrayOfTopInternationalTeams;
		indexOfTeam1 = ControllerScript.team1;

		if (ControllerScript.team1 == 1) {
			ControllerScript.team1 = 1;
		}
		// With no saved team name, the default "RMD" is applied and saved right away.
		if (ControllerScript.team1Name == string.Empty) {
			ControllerScript.team1Name = "RMD";
			team1Logo.spriteName = "RMD";
			GameConstants.saveMySelectedTeam();
		}

		team1Logo.spriteName =ControllerScript.team1Name;

		GameConstants.loadAllPlayerGymValues ();
		mainWidget.SetActive (true);
		editWidget.SetActive (false);
		skinWidget.SetActive (false);
		uniformWidget.SetActive (false);
		shoesWidget.SetActive (false);
		uniformPack1.SetActive (true);
		uniformPack2.SetActive (false);

		clubName.text = GameConstants.getClubName();
		MenuManager.state = MenuManager.MenuState.PLAYER_CUSTOM_MENU;
		editPlayerMenuListener.customMenuState = editPlayerMenuListener.customPlayerMenuState.MAIN_CUSTOMMENU_STATE;
		// Textures are loaded by number from Resources. A saved shirt of 3 loads
		// "Textures/Leagues/Shirts/Shirt_3". A failed load gives null because of the as-cast.
		playerShirt.mainTexture = Resources.Load ("Textures/Leagues/Shirts/Shirt_" +GameConstants.loadPlayerShirt() ) as Texture2D;
		playerSkin.mainTexture = Resources.Load ("Textures/Skins/Skin_" + GameConstants.loadPlayerSkin()) as Texture2D;
		playerShoes.mainTexture = Resources.Load ("Textures/Shoes/Shoe_" + GameConstants.loadPlayerShoes()) as Texture2D;

		// Performance shows as a percentage. A value of 40 gives "40%", a current slider of 0.4, a
		// next slider of 0.5, and the price at index 40/10 + 1 = 5.
		player_current_performance.text = "" + GameConstants.PLAYER_PERFORMANCE_VALUE + "%";
		currentPerformance.value = GameConstants.PLAYER_PERFORMANCE_VALUE / 100f;
		
		if (GameConstants.PLAYER_PERFORMANCE_VALUE != 90) {
			nextPerformance.value = GameConstants.PLAYER_PERFORMANCE_VALUE / 100f + 0.1f;
			buyPerformanceLabel.text = "" + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_PERFORMANCE_VALUE / 10) + 1];
		} else {
			Destroy (buyPerformanceLabel.gameObject.transform.parent.gameObject);
		}

	}
	
	
	
	/// <summary>
	/// Moves forward through the team list. Past the last entry it wraps to 0, so with eight teams
	/// index 7 goes to 0.
	/// </summary>
	public void downTeamClicked()
	{
		
		if (++indexOfTeam1 >= arrayOfTeamLogo.Length)
		{
			indexOfTeam1 = 0;
		}
		team1Logo.spriteName = ControllerScript.getArrayOfTopInternationalTeams[indexOfTeam1];
		ControllerScript.team1 = indexOfTeam1;
		ControllerScript.team1Name = team1Logo.spriteName;
		
		// The logo is set to zero scale and grown back to full size over 0.05 s, which makes each
		// team change visible.
		team1Logo.gameObject.transform.localScale = new Vector3(0,0,0);
		iTween.ScaleTo(team1Logo.gameObject,iTween.Hash("x",1,"y",1,"z",1,"Time",0.05f));
		GameConstants.saveMySelectedTeam ();
		// Changing team resets tournament progress as well as saving the new choice.
		GameConstants.resetTournaments ();

	}
	/// <summary>
	/// Moves backward through the team list. Below 0 it wraps to the last index, so with eight
	/// teams 0 goes to 7.
	/// </summary>
	public void upTeamClicked()
	{
		if (--indexOfTeam1 < 0)
		{
			indexOfTeam1 = arrayOfTeamLogo.Length - 1;
		}
		team1Logo.spriteName =ControllerScript.getArrayOfTopInternationalTeams[indexOfTeam1];
		ControllerScript.team1 = indexOfTeam1;
		ControllerScript.team1Name = team1Logo.spriteName;

		team1Logo.gameObject.transform.localScale = new Vector3(0,0,0);
		iTween.ScaleTo(team1Logo.gameObject,iTween.Hash("x",1,"y",1,"z",1,"Time",0.05f,"EaseType","easeOutBounce"));
		GameConstants.saveMySelectedTeam ();
		GameConstants.resetTournaments ();
	}

	/// <summary>
	/// Buys one performance step of ten. The flow matches the gym stat handlers, and the label
	/// keeps the "%" suffix.
	/// </summary>
	public void increasePerformanceButton()
	{
		if (GameConstants.PLAYER_PERFORMANCE_VALUE < 90 && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_PERFORMANCE_VALUE / 10) + 1]) {

			GameConstants.updateCoins (GameConstants.getCoins()- itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_PERFORMANCE_VALUE / 10) + 1]);
			GameConstants.PLAYER_PERFORMANCE_VALUE += 10;
			
			if (GameConstants.PLAYER_PERFORMANCE_VALUE >= 90) {
				Destroy (buyPerformanceLabel.gameObject.transform.parent.gameObject);
			}
			
			iTween.ScaleFrom(player_current_performance.gameObject, iTween.Hash ("x",0,"y",0,"z",0,"Time",0.3f,"ignoretimescale",true,"EaseType","easeOutBounce"));
			iTween.ScaleTo(player_current_performance.gameObject, iTween.Hash ("x",1,"y",1,"z",1,"Time",0.3f,"ignoretimescale",true,"EaseType","easeOutBounce","delay",0.4f));
			player_current_performance.text = "" + GameConstants.PLAYER_PERFORMANCE_VALUE + "%";
			currentPerformance.value = GameConstants.PLAYER_PERFORMANCE_VALUE / 100f;
			
			updateCoins ();
			GameConstants.setPerformance();
			// After saving, the gym values are reloaded from storage, so the static fields come
			// back in their persisted form.
			GameConstants.loadAllPlayerGymValues ();
			if (nextPerformance.value < 0.9f) {
				nextPerformance.value = GameConstants.PLAYER_PERFORMANCE_VALUE / 100f + 0.1f;
				buyPerformanceLabel.text = "" + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_PERFORMANCE_VALUE / 10) + 1];
			}
		} else {
			// Shortfall for the dialog: price at index stat/10 + 1 minus coins held.
			difference = itemsPriceMenu.playerGymUpgradeLevel [(int)(GameConstants.PLAYER_PERFORMANCE_VALUE / 10) + 1] - GameConstants.getCoins ();
			
			insufficientAmountPopUp ();
		}
	}
	
	/// <summary>
	/// Same dialog setup as the gym menu: the static fields are filled before the prefab is created
	/// so the dialog reads them when it appears.
	/// </summary>
	private void insufficientAmountPopUp()
	{
		GameConstants.neededCoins = difference;
		
		InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += new InsufficientAmountDialogListener.OnClickEvent (AlertDialogConfirmButtonClicked);
		InsufficientAmountDialogListener.descriptionText = "InSufficient Coins";
		AlertDialogManager.enableCloseButton = true;
		
		Instantiate(Resources.Load ("SubMenus/InsufficientAmoutDialog"));
		
	}
	
	/// <summary>
	/// Removes the subscription added when the dialog opened. Each confirm removes one
	/// subscription.
	/// </summary>
	void AlertDialogConfirmButtonClicked()
	{
		Debug.Log ("onclick Event recieved in button listener");
		InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= new InsufficientAmountDialogListener.OnClickEvent (AlertDialogConfirmButtonClicked);
	}
	
	void updateCoins()
	{
		GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
	}

    /// <summary>
    /// NONE is set by the OK button; each other value matches one edit widget.
    /// </summary>
    public enum customPlayerMenuState
    {
        NONE,
        SKIN_MENU,
        UNIFORM_MENU,
        SHOES_MENU,
    }

	/// <summary>
	/// The sliders hold the current performance fraction and the next step, as in the gym menu.
	/// </summary>
	public UISlider currentPerformance;
	public UISlider nextPerformance;
	
	/// <summary>
	/// Applies and saves the item whose button was clicked. The button's GameObject name must be an
	/// integer; int.Parse throws on any other name.
	/// </summary>
	public void ItemButtonClicked(GameObject buttonClicked)
	{
		buttonNumber = int.Parse(buttonClicked.name);
		
		if (customMenuState == customPlayerMenuState.SKIN_MENU)
		{
			playerSkin.mainTexture = Resources.Load ("Textures/Skins/Skin_" + buttonNumber) as Texture2D;
			GameConstants.savePlayerSkin(buttonNumber);
		}
		else if (customMenuState == customPlayerMenuState.UNIFORM_MENU)
		{
            int shirtNumber = 0;

			// The second uniform pack reuses button names from the first, so its shirts are offset
			// by 6. Button 2 in pack two selects shirt 8.
			if (uniformPack2.activeInHierarchy)
			{
				shirtNumber = buttonNumber+ 6;
                playerShirt.mainTexture = Resources.Load("Textures/Leagues/Shirts/Shirt_" + shirtNumber) as Texture2D;
            }
			else 
			{
				shirtNumber = buttonNumber;
                playerShirt.mainTexture = Resources.Load("Textures/Leagues/Shirts/Shirt_" + shirtNumber) as Texture2D;
            }
            // The shirt number is saved with the pack offset included, so Start can load it
            // directly.
            GameConstants.savePlayerShirt(shirtNumber);
            
		}
		else if (customMenuState == customPlayerMenuState.SHOES_MENU)
		{
			playerShoes.mainTexture = Resources.Load ("Textures/Shoes/Shoe_" + buttonNumber) as Texture2D;
			GameConstants.savePlayerShoes(buttonNumber);
		}
	}
	
	
	/// <summary>
	/// Opens the skin editor. The state set here decides what ItemButtonClicked changes.
	/// </summary>
	public void skinButtonClicked()
	{
		customMenuState = customPlayerMenuState.SKIN_MENU;
		mainWidget.SetActive (false);
		editWidget.SetActive (true);
		skinWidget.SetActive(true);
		uniformWidget.SetActive (false);
		shoesWidget.SetActive (false);
	}
	
	public void shoesButtonClicked()
	{
		customMenuState = customPlayerMenuState.SHOES_MENU;
		mainWidget.SetActive (false);
		editWidget.SetActive (true);
		skinWidget.SetActive(false);
		uniformWidget.SetActive (false);
		shoesWidget.SetActive (true);
	}

	public void uniformButtonClicked()
	{
		customMenuState =customPlayerMenuState.UNIFORM_MENU;
		mainWidget.SetActive (false);
		editWidget.SetActive (true);
		skinWidget.SetActive(false);
		uniformWidget.SetActive (true);
		shoesWidget.SetActive (false);
	}

	/// <summary>
	/// Closes the edit panel and clears the state, so later item clicks do nothing until a category
	/// is chosen again.
	/// </summary>
	public void okButtonClicked()
	{
		customMenuState = customPlayerMenuState.NONE;
		mainWidget.SetActive (true);
		editWidget.SetActive (false);
		skinWidget.SetActive(false);
		uniformWidget.SetActive (false);
		shoesWidget.SetActive (false);
	}


	
	/// <summary>
	/// The club name is saved and the header coins refreshed on every back press, even when the
	/// press only closes the edit panel.
	/// </summary>
	public void backButtonClicked()
	{
		ControllerScript.playedFirstTime();
		// The club name is stored in upper case, so "city fc" is saved as "CITY FC".
		upperClubName = clubName.text.ToUpper();
		PlayerPrefs.SetString("clubName", upperClubName);
		// The header exists only in some scenes, so it is looked up before updateCoins is called.
		if(GameObject.FindGameObjectWithTag("Header") != null)
		{
			GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
		}
		// An open edit panel takes priority: back then only returns to the main panel and leaves
		// the scene as it is.
		if (editWidget.activeInHierarchy)
		{
			editWidget.SetActive(false);
			mainWidget.SetActive(true);
		}
		else if (MenuManager.subState == MenuManager.SubMenuState.VERSUS)
		{
			// Both the versus substate and quick-match mode load the main menu scene with the
			// state set to VERSUS_MENU.
			MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
			ControllerScript.LoadMainMenuScene();
		}
		else if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH)
		{
			MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
			ControllerScript.LoadMainMenuScene();
		}
		else if (GameModeManager.mode == GameModeManager.GameMode.TOURNAMENT)
		{
			// Tournament mode swaps prefabs in the current scene instead of loading a scene.
			MenuManager.state = MenuManager.MenuState.MAIN_MENU;
			Instantiate(Resources.Load("Menus/MainMenu"));
			Destroy (transform.root.gameObject);
		}
		else if (GameModeManager.mode == GameModeManager.GameMode.TRAINING)
		{
			ControllerScript.LoadTrainingScene();
		}
		else
		{
			MenuManager.state = MenuManager.MenuState.MAIN_MENU;
            ControllerScript.LoadMainMenuScene();

        }
	}

	/// <summary>
	/// Switches between the two uniform packs so exactly one is active. This choice decides the +6
	/// shirt offset in ItemButtonClicked.
	/// </summary>
	public void uniformPackButton()
	{
		if (!uniformPack2.activeInHierarchy)
		{
			uniformPack2.SetActive(true);
			uniformPack1.SetActive(false);
		}
		else
		{
			uniformPack1.SetActive(true);
			uniformPack2.SetActive(false);
		}

	}
}
