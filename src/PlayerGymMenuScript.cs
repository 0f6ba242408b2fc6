/*
 * Shows the selected team's player with five gym stats (stamina, defence, strength, kick, and a
 * pass row that only has UI fields wired here) and lets the user spend coins to raise them in
 * steps of ten. Start loads the team and stat values from the shared GameConstants store, fills
 * the labels and sliders, and prices the next step from itemsPriceMenu.playerGymUpgradeLevel. Each
 * increase handler takes the coins, raises the static stat, persists it through a GameConstants
 * setter, and refreshes the header's coin display. When coins are short, the shortfall is passed
 * to an insufficient-coins dialog loaded from Resources. The back handler picks the next menu from
 * MenuManager and the loaded scene.
 */
using UnityEngine;

public class PlayerGymMenuScript : MonoBehaviour
{
	public UILabel playerName;
	public UILabel playerAge;
	public UILabel totalCoins;
	
	public UISprite playerNationality;
	
	/// <summary>
	/// Each buy label's parent object is the purchase control for that stat; it is destroyed once
	/// the stat reaches 90, so later code must not assume it still exists.
	/// </summary>
	public UILabel buyStaminaLabel;
	public UILabel buyDefenceLabel;
	public UILabel buyStrengthLabel;
	public UILabel buyPassLabel;
	public UILabel buyKickLabel;
	
	public UILabel player_current_strengthValue;
	public UILabel player_current_defenseValue;
	public UILabel player_current_staminaValue;
	public UILabel player_current_passValue;
	public UILabel player_current_kickValue;
	
	/// <summary>
	/// Each stat has a pair of sliders: "current" shows the stat as a 0–1 fraction, and "next"
	/// shows the value one step of ten higher.
	/// </summary>
	public UISlider currentStamina;
	public UISlider nextStamina;
	
	public UISlider currentDefense;
	public UISlider nextDefense;
	
	public UISlider currentStrength;
	public UISlider nextStrength;
	
	public UISlider currentPass;
	public UISlider nextPass;
	
	public UISlider currentKick;
	public UISlider nextKick;
	
	
	/// <summary>
	/// The coin shortfall from the last failed purchase, read by insufficientAmountPopUp.
	/// </summary>
	private int difference;
	
	
	/// <summary>
	/// Loads the saved team and gym values before reading any static stat, so the labels show
	/// persisted values and not defaults.
	/// </summary>
	void Start ()
	{
		GameConstants.loadMySelectedTeam ();
		GameConstants.loadAllPlayerGymValues ();
		MenuManager.state = MenuManager.MenuState.PLAYER_GYM_MENU;
		
		playerName.text = "" + ControllerScript.team1Name;
		playerAge.text = "" + GameConstants.getPlayerAge();
		playerNationality.spriteName = ControllerScript.team1Name;
		updateCoins();
		
		// Each stat block has the same pattern: a stat of 30 shows as "30", fills the current
		// slider to 0.3, and, below 90, the next slider to 0.4. The price is read at index 30/10 +
		// 1 = 4.
		player_current_staminaValue.text = "" + GameConstants.PLAYER_SPEED_VALUE;
		currentStamina.value = GameConstants.PLAYER_SPEED_VALUE / 100f;
		
		if (GameConstants.PLAYER_SPEED_VALUE != 90) {
			nextStamina.value = GameConstants.PLAYER_SPEED_VALUE / 100f + 0.1f;
			buyStaminaLabel.text = "" + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_SPEED_VALUE / 10) + 1];
		} else {
			// At 90 there is no further step, so the whole buy control is removed instead of
			// showing a price.
			Destroy (buyStaminaLabel.gameObject.transform.parent.gameObject);
		}
		
		player_current_defenseValue.text = "" + GameConstants.PLAYER_DEFENCE_VALUE;
		currentDefense.value = GameConstants.PLAYER_DEFENCE_VALUE / 100f;
		
		if (GameConstants.PLAYER_DEFENCE_VALUE != 90) {
			nextDefense.value = GameConstants.PLAYER_DEFENCE_VALUE / 100f + 0.1f;
			buyDefenceLabel.text = "" + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_DEFENCE_VALUE / 10) + 1];
		} else {
			Destroy (buyDefenceLabel.gameObject.transform.parent.gameObject);
		}
		
		player_current_strengthValue.text = "" + GameConstants.PLAYER_ATTACK_VALUE;
		currentStrength.value = GameConstants.PLAYER_ATTACK_VALUE / 100f;
		if (GameConstants.PLAYER_ATTACK_VALUE != 90) {
			nextStrength.value = GameConstants.PLAYER_ATTACK_VALUE / 100f + 0.1f;
			
			buyStrengthLabel.text = "" + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_ATTACK_VALUE / 10) + 1];
		} else {
			Destroy (buyStrengthLabel.gameObject.transform.parent.gameObject);
		}
		
		player_current_kickValue.text = "" + GameConstants.PLAYER_KICK_VALUE;
		currentKick.value = GameConstants.PLAYER_KICK_VALUE / 100f;
		
		if (GameConstants.PLAYER_KICK_VALUE != 90) {
			nextKick.value = GameConstants.PLAYER_KICK_VALUE / 100f + 0.1f;
			buyKickLabel.text = "" + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_KICK_VALUE / 10) + 1];
		} else {
			Destroy (buyKickLabel.gameObject.transform.parent.gameObject);
		}
		
	}
	
	void Update ()
	{}
	
	/// <summary>
	/// Buys one step of ten for the value held in PLAYER_SPEED_VALUE. The stamina, defence,
	/// strength and kick handlers all follow this sequence.
	/// </summary>
	public void increaseStaminaButton()
	{
		// A purchase needs the stat below 90 and enough coins for the step price at index stat/10
		// + 1. For example, at 40 the price is playerGymUpgradeLevel[5].
		if (GameConstants.PLAYER_SPEED_VALUE < 90 && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_SPEED_VALUE / 10) + 1]) {
			

			// The price is computed from the stat before the increment below, so the step is
			// charged at the level being left.
			GameConstants.updateCoins (GameConstants.getCoins()- itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_SPEED_VALUE / 10) + 1]);
			GameConstants.PLAYER_SPEED_VALUE += 10;
			
			// The step that reaches 90 removes the buy control at once, matching what Start does
			// for a stat already at 90.
			if (GameConstants.PLAYER_SPEED_VALUE >= 90) {
				Destroy (buyStaminaLabel.gameObject.transform.parent.gameObject);
			}
			
			// Shrinks the value label to zero, then scales it back to full size after a 0.4 s
			// delay. ignoretimescale keeps the animation running even if the game's time scale is
			// zero.
			iTween.ScaleFrom(player_current_staminaValue.gameObject, iTween.Hash ("x",0,"y",0,"z",0,"Time",0.3f,"ignoretimescale",true,"EaseType","easeOutBounce"));
			iTween.ScaleTo(player_current_staminaValue.gameObject, iTween.Hash ("x",1,"y",1,"z",1,"Time",0.3f,"ignoretimescale",true,"EaseType","easeOutBounce","delay",0.4f));
			player_current_staminaValue.text = "" + GameConstants.PLAYER_SPEED_VALUE;
			currentStamina.value = GameConstants.PLAYER_SPEED_VALUE / 100f;
			
			updateCoins ();
			// Persists the new value; until this call the increase exists only in the static
			// field.
			GameConstants.setSpeed();
			// This check reads the next slider before it is moved. After a purchase from 70 to 80
			// it still reads 0.8, so the slider goes to 0.9 and the label shows the price at index
			// 9.
			if (nextStamina.value < 0.9f) {
				nextStamina.value = GameConstants.PLAYER_SPEED_VALUE / 100f + 0.1f;
				buyStaminaLabel.text = "" + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_SPEED_VALUE / 10) + 1];
			}
		} else {
			// Shortfall = step price minus current coins. For example, a price of 500 with 320
			// coins gives 180.
			difference = itemsPriceMenu.playerGymUpgradeLevel [(int)(GameConstants.PLAYER_SPEED_VALUE / 10) + 1] - GameConstants.getCoins ();
			
			insufficientAmountPopUp ();
		}
	}
	
	public void increaseDefenceButton()
	{
		if (GameConstants.PLAYER_DEFENCE_VALUE < 90 && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_DEFENCE_VALUE / 10) + 1]) {

			GameConstants.updateCoins (GameConstants.getCoins()- itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_DEFENCE_VALUE / 10) + 1]);
			GameConstants.PLAYER_DEFENCE_VALUE += 10;
			if (GameConstants.PLAYER_DEFENCE_VALUE >= 90) {
				Destroy (buyDefenceLabel.gameObject.transform.parent.gameObject);
			}
			
			iTween.ScaleFrom(player_current_defenseValue.gameObject, iTween.Hash ("x",0,"y",0,"z",0,"Time",0.3f,"ignoretimescale",true,"EaseType","easeOutBounce"));
			iTween.ScaleTo(player_current_defenseValue.gameObject, iTween.Hash ("x",1,"y",1,"z",1,"Time",0.3f,"ignoretimescale",true,"EaseType","easeOutBounce","delay",0.4f));
			player_current_defenseValue.text = "" + GameConstants.PLAYER_DEFENCE_VALUE;
			currentDefense.value = GameConstants.PLAYER_DEFENCE_VALUE / 100f;
			updateCoins ();
			
			GameConstants.setDefence();
			if (nextDefense.value < 0.9f) {
				nextDefense.value = GameConstants.PLAYER_DEFENCE_VALUE / 100f + 0.1f;
				buyDefenceLabel.text = "" + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_DEFENCE_VALUE / 10) + 1];
			}
		} else {
			difference = itemsPriceMenu.playerGymUpgradeLevel [(int)(GameConstants.PLAYER_DEFENCE_VALUE / 10) + 1] - GameConstants.getCoins ();
			
			insufficientAmountPopUp ();
		}
	}
	
	public void increaseStrengthButton()
	{
		if (GameConstants.PLAYER_ATTACK_VALUE < 90 && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_ATTACK_VALUE / 10) + 1]) {
			
			GameConstants.updateCoins (GameConstants.getCoins()- itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_ATTACK_VALUE / 10) + 1]);
			GameConstants.PLAYER_ATTACK_VALUE += 10;
			if (GameConstants.PLAYER_ATTACK_VALUE >= 90) {
				Destroy (buyStrengthLabel.gameObject.transform.parent.gameObject);
			}
			
			iTween.ScaleFrom(player_current_strengthValue.gameObject, iTween.Hash ("x",0,"y",0,"z",0,"Time",0.3f,"ignoretimescale",true,"EaseType","easeOutBounce"));
			iTween.ScaleTo(player_current_strengthValue.gameObject, iTween.Hash ("x",1,"y",1,"z",1,"Time",0.3f,"ignoretimescale",true,"EaseType","easeOutBounce","delay",0.3f));
			player_current_strengthValue.text = "" + GameConstants.PLAYER_ATTACK_VALUE;
			currentStrength.value = GameConstants.PLAYER_ATTACK_VALUE / 100f;
			updateCoins ();
			GameConstants.setAttack();
			if (nextStrength.value < 0.9f) {
				nextStrength.value = GameConstants.PLAYER_ATTACK_VALUE / 100f + 0.1f;
				buyStrengthLabel.text = "" + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_ATTACK_VALUE / 10) + 1];
			}
		} else {
			difference = itemsPriceMenu.playerGymUpgradeLevel [(int)(GameConstants.PLAYER_ATTACK_VALUE / 10) + 1] - GameConstants.getCoins ();
			
			insufficientAmountPopUp ();
		}
	}
	
	/// <summary>
	/// Opens the insufficient-coins dialog. The shortfall is stored in GameConstants.neededCoins,
	/// and the static dialog fields are set before the prefab is created so the dialog can read
	/// them when it starts.
	/// </summary>
	private void insufficientAmountPopUp()
	{
		GameConstants.neededCoins = difference;
		
		// Subscribes to a static event. The handler removes itself on confirm, so every opening of
		// the dialog adds one subscription.
		InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += new InsufficientAmountDialogListener.OnClickEvent (AlertDialogConfirmButtonClicked);
		InsufficientAmountDialogListener.descriptionText = "InSufficient Coins";
		AlertDialogManager.enableCloseButton = true;
		Instantiate(Resources.Load ("SubMenus/InsufficientAmoutDialog"));
		
	}
	
	/// <summary>
	/// Handles the dialog's confirm click. It only unsubscribes itself, so one confirm undoes one
	/// subscription.
	/// </summary>
	void AlertDialogConfirmButtonClicked()
	{
		Debug.Log ("onclick Event recieved in button listener");
		InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= new InsufficientAmountDialogListener.OnClickEvent (AlertDialogConfirmButtonClicked);
	}
	
	/// <summary>
	/// Asks the tagged "Header" object's HeaderMenuListener to redraw the coin total after coins
	/// change.
	/// </summary>
	void updateCoins()
	{
		GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
	}
	
	/// <summary>
	/// Leaves the gym along one of three paths. The root object of this menu is destroyed in each
	/// path.
	/// </summary>
	public void BackButtonClicked()
	{
		// Inside the versus flow, the gym returns to the versus submenu prefab.
		if (MenuManager.subState == MenuManager.SubMenuState.VERSUS) {
			Instantiate(Resources.Load ("SubMenus/VersusMenu3d"));
			Destroy (transform.root.gameObject);
		} else if (Application.loadedLevelName.Equals ("Boxing_Match")) {
			
			Destroy (transform.root.gameObject);
			
		} else {
			// In any other case the menu state is reset to MAIN_MENU before the main menu prefab
			// is created.
			MenuManager.state = MenuManager.MenuState.MAIN_MENU;
			Instantiate(Resources.Load ("Menus/MainMenu"));
			Destroy (transform.root.gameObject);
		}
	}
	
	/// <summary>
	/// Kick upgrade, using the same checks, pricing and refresh order as increaseStaminaButton, but
	/// on PLAYER_KICK_VALUE and setKick.
	/// </summary>
	public void increaseKickButton()
	{
		if (GameConstants.PLAYER_KICK_VALUE < 90 && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_KICK_VALUE / 10) + 1]) {
			
			GameConstants.updateCoins (GameConstants.getCoins()- itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_KICK_VALUE / 10) + 1]);
			GameConstants.PLAYER_KICK_VALUE += 10;
			if (GameConstants.PLAYER_KICK_VALUE >= 90) {
				Destroy (buyKickLabel.gameObject.transform.parent.gameObject);
			}
			iTween.ScaleFrom(player_current_kickValue.gameObject, iTween.Hash ("x",0,"y",0,"z",0,"Time",0.3f,"ignoretimescale",true,"EaseType","easeOutBounce"));
			iTween.ScaleTo(player_current_kickValue.gameObject, iTween.Hash ("x",1,"y",1,"z",1,"Time",0.3f,"ignoretimescale",true,"EaseType","easeOutBounce","delay",0.4f));
			player_current_kickValue.text = "" + GameConstants.PLAYER_KICK_VALUE;
			currentKick.value = GameConstants.PLAYER_KICK_VALUE / 100f;
			updateCoins ();
			
			GameConstants.setKick();
			if (nextKick.value < 0.9f) {
				nextKick.value = GameConstants.PLAYER_KICK_VALUE / 100f + 0.1f;
				buyKickLabel.text = "" + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_KICK_VALUE / 10) + 1];
			}
		} else {
			difference = itemsPriceMenu.playerGymUpgradeLevel [(int)(GameConstants.PLAYER_KICK_VALUE / 10) + 1] - GameConstants.getCoins ();
			
			insufficientAmountPopUp ();
			
		}
	}
}
