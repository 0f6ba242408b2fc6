/*
 * Drives the header bar above the menus. It fills the coin, club-name, flag and level labels from
 * GameConstants, ControllerScript and BridgeMapListener. Header button presses either load menu
 * prefabs from Resources, change MenuManager state, or go to the AdController on the object tagged
 * "UI". Ad requests set a static state (AdConstants.currentState, and
 * GameConstants.rewardCurrentState for rewards) before calling ChangeState, so that order matters.
 * Other screens call updateCoins to refresh the header after changing coins or team.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderMenuListener : MonoBehaviour {
	public UILabel coinsLabel;
	public UILabel playerName;
	public UILabel levelNumber;
	public UISprite flag;
	public UISprite saveName;
	public GameObject homeButton;
	float timeSpan;

	// Use this for initialization
	void Start () {
		// This runs the bounce animation and fills every header field, including flag and level,
		// once when the header appears.
		updateCoins ();
		coinsLabel.text =string.Empty+ GameConstants.getCoins ();
		playerName.text = GameConstants.getClubName ();
	}

	public void UpdateMyName()
	{
		// name is the inherited Object name, so this also renames the header GameObject; the text
		// is then stored under the same "playerName" key that UserProfileData.okBtnClicked writes.
		name=playerName.text;
		PlayerPrefs.SetString ("playerName", name);
		saveName.spriteName="Btn_Cross";
	}

	/// <summary>
	/// The save button shows "Btn11" while the name is being edited and goes back to "Btn_Cross"
	/// once UpdateMyName stores it.
	/// </summary>
	public void edittingMyName()
	{
		saveName.spriteName="Btn11";
	}

	public void updateCoins () {
		// The label scales from zero and then back to 1 after a 0.1s delay, giving a bounce. With
		// ignoretimescale the bounce still plays when Time.timeScale is 0.
		iTween.ScaleFrom(coinsLabel.gameObject, iTween.Hash("x",0, "y", 0, "z", 0,"Time", 0.6f,"ignoretimescale",true,"EaseType","easeOutBounce"));
		iTween.ScaleTo(coinsLabel.gameObject, iTween.Hash("x",1, "y", 1, "z", 1,"Time", 0.6f,"ignoretimescale",true,"EaseType","easeOutBounce","delay",0.1f));

		coinsLabel.text = string.Empty+GameConstants.getCoins ();
		playerName.text = GameConstants.getClubName();
		// The saved team has to be loaded before team1Name is read, so the flag matches it.
		GameConstants.loadMySelectedTeam();
		flag.spriteName = ControllerScript.team1Name;
		// The unlock check runs first so currentLevelNumber is current when it is shown.
		BridgeMapListener.CheckUnlockedLevel();
		levelNumber.text = " "+BridgeMapListener.currentLevelNumber;
	}

	public void addCoinsButtonClicked(){
		// The tag check stops a second store from opening. The state is set before Instantiate so
		// the new store starts in SELF_BUY mode.
		if (GameObject.FindGameObjectWithTag ("StoreMenu") == null)
		{	
			StoreMenuListener.state=StoreMenuListener.StoreMenuState.SELF_BUY;
			Instantiate (Resources.Load ("Menus/StoreMenu"));
		}
	}

	public void updateProfileButtonClicked(){
		Instantiate (Resources.Load ("Menus/PlayerProfileMenu"));
	}

	public void freeCoinsButtonClicked(){

		// This marks the header as the source of the reward request. The marker stays set even
		// when no "UI" object is found below.
		GameConstants.rewardCurrentState = GameConstants.AdRewardStates.Header;
		GameObject uiInstance = GameObject.FindGameObjectWithTag ("UI");
		
		if (uiInstance != null) 
		{
			AdConstants.currentState = AdConstants.States.OnRewarded;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
		}
	
	}

	public void homeButtonClicked(){
		// Home does nothing when the state is already MAIN_MENU or PLAYER_POSTCUSTOM_MENU.
		if (MenuManager.state != MenuManager.MenuState.MAIN_MENU && MenuManager.state != MenuManager.MenuState.PLAYER_POSTCUSTOM_MENU)
		{	
			MenuManager.state = MenuManager.MenuState.MAIN_MENU;
			ControllerScript.LoadMainMenuScene ();
		}
	}

	public void enableHomeButton()
	{
		homeButton.SetActive (true);
	}
	
	public void disableHomeButton()
	{
		homeButton.SetActive (false);
	}
	public void moreGamesButtonClicked(){

		GameObject uiInstance = GameObject.FindGameObjectWithTag ("UI");
		
		if (uiInstance != null) 
		{
			AdConstants.currentState = AdConstants.States.OnMoreGames;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
		}
	
	}
	/// <summary>
	/// This runs the same sequence as freeCoinsButtonClicked.
	/// </summary>
	public void ShowRewardVideo()
	{
		GameConstants.rewardCurrentState = GameConstants.AdRewardStates.Header;
		GameObject uiInstance = GameObject.FindGameObjectWithTag ("UI");
		
		if (uiInstance != null) 
		{
			AdConstants.currentState = AdConstants.States.OnRewarded;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
		}
		
	}

	public void EarnCoinsMenu()
	{
		Instantiate (Resources.Load ("Menus/EarnCoinsMenu"));
		MenuManager.state = MenuManager.MenuState.EARN_COINS_MENU;
		Destroy (GameObject.FindGameObjectWithTag ("MainMenu"));
	}

	public void settingsButtonClicked(){
		if (GameObject.FindGameObjectWithTag ("settingMenu") == null) {
			Instantiate (Resources.Load ("SubMenus/SettingsMenu"));
		}
	}

	/// <summary>
	/// The main menu is removed and subState reset before customization opens, and customization
	/// opens only if it isn't already present.
	/// </summary>
	public void EditPlayerButtonClicked(){
		if(GameObject.FindGameObjectWithTag("MainMenu")!=null){

			Destroy(GameObject.FindGameObjectWithTag("MainMenu"));
		}

		MenuManager.subState = MenuManager.SubMenuState.MAIN_MENU;
	
		if (GameObject.FindGameObjectWithTag ("playerCustomMenu") == null)
		{
			Instantiate (Resources.Load ("Menus/PlayerCustomizationMenu"));
		}
		
	}
}
