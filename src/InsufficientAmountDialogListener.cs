/*
 * Shows a "not enough coins" dialog. Awake reads the static descriptionText and
 * GameConstants.neededCoins right away, so callers must set both before instantiating it. Each
 * button either fires the static AlertDialogConfirmButtonClicked event, opens the store in
 * SELF_BUY or QUICK_BUY mode, or requests a rewarded ad, and then destroys the whole dialog
 * through transform.root.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsufficientAmountDialogListener : MonoBehaviour {
	public	static string descriptionText;
	public	 static bool enableCloseButton;

	public UILabel descriptionLabel;
	public UILabel neededCoinsLabel;
	public GameObject closeButton;
	public GameObject alertBoxBody;

	public delegate void OnClickEvent();
	public static event OnClickEvent AlertDialogConfirmButtonClicked;

	// Use this for initialization
	void Awake () {
		descriptionLabel.text = descriptionText;
		neededCoinsLabel.text = string.Empty + GameConstants.neededCoins;
		iTween.ScaleFrom(alertBoxBody, iTween.Hash("x",0, "y", 0, "z", 0,"Time", 0.6f,"ignoretimescale",true,"EaseType","easeOutBounce"));
	}

	public void closeButtonClicked()
	{
		// Setting the static event to null removes every subscriber, so the next dialog starts
		// with no handlers. okButtonClicked does not clear it, so its handlers stay attached.
		AlertDialogConfirmButtonClicked = null;
		Destroy (transform.root.gameObject);
	}

	public void okButtonClicked()
	{
		Debug.Log ("ok button taped on alertbox"); 
		if (AlertDialogConfirmButtonClicked != null) 
		{
			AlertDialogConfirmButtonClicked();
		}
		Destroy (transform.root.gameObject);
	}

	public void storeMenuButtonClicked ()
	{
		StoreMenuListener.state=StoreMenuListener.StoreMenuState.SELF_BUY;
		Instantiate (Resources.Load ("Menus/StoreMenu"));//StoreMenu
		Destroy (transform.root.gameObject);
	}

	public void QuickBuyButtonClicked ()
	{
		// QUICK_BUY has to be set before the store is instantiated so it opens in that mode.
		StoreMenuListener.state=StoreMenuListener.StoreMenuState.QUICK_BUY;
		Instantiate (Resources.Load ("Menus/StoreMenu"));//StoreMenu
		Destroy (transform.root.gameObject);
	}

	public void WatchVideoAdsClicked()
	{
		// This marks the insufficient-coins dialog as the source of the reward request.
		GameConstants.rewardCurrentState = GameConstants.AdRewardStates.Insufficient;
		GameObject uiInstance = GameObject.FindGameObjectWithTag ("UI");
		
		if (uiInstance != null) 
		{
			AdConstants.currentState = AdConstants.States.OnRewarded;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
		}
		// The state becomes SELECTION_MENU whether or not the ad request was sent.
		MenuManager.state = MenuManager.MenuState.SELECTION_MENU;
		
		Destroy (transform.root.gameObject);
	}


	
}
