/*
 * Runs a settings panel: language cycling, a sound toggle, links, tutorial, more games and the
 * remove-ads store calls. languageIndex is loaded in Start, and langUp and langDown change it and
 * apply Localization.language at once. It is saved only by closeButtonClicked. Several buttons
 * share this script, and OnClick branches on the GameObject's name. Store handlers subscribe to
 * static events and are removed in OnDestroy.
 */
using UnityEngine;
using System;

public class SettingsMenuListener : MonoBehaviour { 
	public UILabel languageLabel;
	public GameObject settingBody;
	public GameObject soundButton;
	GameObject musicTitle;
    public GameObject iapWidget;
	/// <summary>
	/// Index into GameConstants.lang, kept within 0 to Length-1 by the wraparound in langUp and
	/// langDown.
	/// </summary>
	int languageIndex;
	/// <summary>
	/// Steps to the next language and wraps from the last to 0; with 3 languages, index 2 goes to
	/// 0.
	/// </summary>
	public void langUp(){

        if (languageIndex < GameConstants.lang.Length - 1)
        {
            languageIndex++;
            Localization.language = GameConstants.lang[languageIndex];
        }
        else
        {
            languageIndex = 0;
            Localization.language = GameConstants.lang[languageIndex];
        }	       
    }
    /// <summary>
    /// Steps back and wraps from 0 to the last; with 3 languages, index 0 goes to 2.
    /// </summary>
    public void langDown()
    {
        if (languageIndex > 0)
        {
            languageIndex--;
            Localization.language = GameConstants.lang[languageIndex];
        }
        else
        {
            languageIndex = GameConstants.lang.Length - 1;
            Localization.language = GameConstants.lang[languageIndex];
        }
    }

    void Awake()
    {
        if (AdConstants.shoudDisplayAds())
        {
            iapWidget.SetActive(false);
        }
        else
        {
            iapWidget.SetActive(false);
        }
        // The panel scales in from zero over 0.6 seconds, ignoring timescale so it still animates
        // while the game is paused.
        iTween.ScaleFrom(this.gameObject, iTween.Hash("x", 0, "y", 0, "z",0,"Time", 0.6f, "ignoretimescale", true, "EaseType", "easeOutBounce"));

    }

		
	void Start () {	
		// languageIndex must hold the saved language index before langUp or langDown run, or they
		// would index from 0.
		languageIndex = GameConstants.loadMyLanguage ();
		// Both spriteName and UIButton.normalSprite are set, so the button keeps showing this
		// state after hover or press.
		if (ControllerScript.isSoundOn ()) {
			soundButton.GetComponent<UISprite> ().spriteName = "Btn_ON";
            soundButton.GetComponent<UIButton>().normalSprite = "Btn_ON";
        } else {
			soundButton.GetComponent<UISprite> ().spriteName = "Btn_OFF"; 
            soundButton.GetComponent<UIButton>().normalSprite = "Btn_OFF";
        }
		
		musicTitle = GameObject.FindGameObjectWithTag ("music");
		
		// On the object named RemoveAds, this script removes that object when ads are not shown.
		if (this.gameObject.name.Equals ("RemoveAds") && !GameConstants.shouldDisplayAds ()) {
			Destroy(this.gameObject);
		}
	}

		
	/// <summary>
	/// The current sprite name is the state. It is flipped and the new value is passed on to
	/// ControllerScript.
	/// </summary>
	public void gameSoundOnOff(){
		if (soundButton.GetComponent<UISprite> ().spriteName == "Btn_ON") {
			soundButton.GetComponent<UISprite> ().spriteName = "Btn_OFF";
            soundButton.GetComponent<UIButton>().normalSprite = "Btn_OFF";
            ControllerScript.toggleSoundOnOff (false);
		} else {
			soundButton.GetComponent<UISprite> ().spriteName = "Btn_ON";
            soundButton.GetComponent<UIButton>().normalSprite = "Btn_ON";
            ControllerScript.toggleSoundOnOff (true);
		}
	}	
	void Update () {	} // update
	
	public void closeButtonClicked(){
		// Only this method saves languageIndex; langUp and langDown alone change the language just
		// for the running session.
		GameConstants.saveMyLanguage (languageIndex);
		Destroy (this.transform.root.gameObject);
	}	
	

	/// <summary>
	/// Called on the clicked object. A name matching no branch does nothing.
	/// </summary>
	void OnClick(){
        if(this.gameObject.name.Equals("FacebookButton")){
            Application.OpenURL(GameConstants.shareFacebook);
        }else if(this.gameObject.name.Equals("RateUsButton")){
            Application.OpenURL(GameConstants.ratepopubUrl);
        } else if (this.gameObject.name.Equals("MusicButton")){

			// As in gameSoundOnOff, the sprite name holds the on/off state.
			if(gameObject.GetComponent<UISprite>().spriteName == "Btn_ON"){
				gameObject.GetComponent<UISprite>().spriteName = "Btn_OFF";	
				ControllerScript.toggleSoundOnOff(false);
			}else{
				gameObject.GetComponent<UISprite>().spriteName = "Btn_ON";		
				ControllerScript.toggleSoundOnOff(true);
			}
		}else if(this.gameObject.name.Equals("FacebookShareButton")){
			if(gameObject.GetComponent<UISprite>().spriteName == "Btn_ON"){
				gameObject.GetComponent<UISprite>().spriteName = "Btn_OFF";		
				// toggleFacebookSharingOnOff takes 0 for off and 1 for on.
				ControllerScript.toggleFacebookSharingOnOff (0);
			}else{
				gameObject.GetComponent<UISprite>().spriteName = "Btn_ON";
				ControllerScript.toggleFacebookSharingOnOff (1);
			}
		}
	}
	public void showTutorialButton(){
		// The handler is subscribed before the dialog is created, and it unsubscribes itself once
		// confirm is pressed.
		AlertDialogManager.AlertDialogConfirmButtonClicked += new AlertDialogManager.OnClickEvent (AlertDialogConfirmButtonClicked);
		AlertDialogManager.descriptionText = "need more training? tap ok to continue !!!";	
		AlertDialogManager.enableCloseButton = true;
		AlertDialogManager.shouldShowCoinWidget = false;
		Instantiate (Resources.Load ("SubMenus/AlertDialog"));				
	}
	public void moreGamesButtonClicked(){
		GameObject uiObject = GameObject.FindGameObjectWithTag ("UI");
				if (uiObject != null) {
					// currentState must be set before ChangeState reads it.
					AdConstants.currentState = AdConstants.States.OnMoreGames;
					GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();	
				}	

	}
	void AlertDialogConfirmButtonClicked(){
		ControllerScript.displayTutorial ();
		// Removing with a new delegate instance works because C# delegate equality compares the
		// target and the method.
		AlertDialogManager.AlertDialogConfirmButtonClicked -= new AlertDialogManager.OnClickEvent (AlertDialogConfirmButtonClicked);

	}	
	public void removeAds() {
		// Subscribes before starting the purchase, so the completion event reaches
		// storeItemReceived.
		IOS_StoreKitManagerScript.itemPurchaseCompleteEvent += new IOS_StoreKitManagerScript.PurchaseCompleteEvent (storeItemReceived);
		IOS_StoreKitManagerScript.PurchaseItem (GameConstants.removeAdsItemId);
	}

	public void restorePurchases() {
		// A restore is routed to the same handler, so a restored remove-ads item is recorded just
		// like a purchase.
		IOS_StoreKitManagerScript.itemRestoreSuccessfullEvent += new IOS_StoreKitManagerScript.SuccessfullRestoreEvent (storeItemReceived);
		IOS_StoreKitManagerScript.RestoreProducts ();
    }

	// A failed purchase comes back with an empty id and records nothing; the store may still
	// succeed later, so the handlers stay until this object goes.
	void storeItemReceived(string itemKey){
		// Any other item id is ignored.
		if (itemKey == GameConstants.removeAdsItemId) {
			GameConstants.recordRemoveAdsPurchase ();
			Destroy (GameObject.Find ("RemoveAds"));
		}
	}

	void OnDestroy(){
		// Detaching from the static events stops them from calling into a destroyed object.
		IOS_StoreKitManagerScript.itemPurchaseCompleteEvent -= new IOS_StoreKitManagerScript.PurchaseCompleteEvent (storeItemReceived);
		IOS_StoreKitManagerScript.itemRestoreSuccessfullEvent -= new IOS_StoreKitManagerScript.SuccessfullRestoreEvent (storeItemReceived);
	}

}
