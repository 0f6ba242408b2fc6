/*
 * Closes a league with a win. Start credits coinsToWinLeaguae, shows it in the counting label and
 * localizes the message. Both buttons reset the league statics, set MAIN_MENU and reload the
 * main-menu scene before destroying the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class leaguageFinalDialogueListener : MonoBehaviour {
	public static string descriptionText;
	public static bool enableCloseButton;
	
	public UILabel descriptionLabel;
	public UILabel coinLabel;
	public GameObject closeButton;
	public GameObject alertBoxBody;
	
	public delegate void OnClickEvent();
	public static event OnClickEvent AlertDialogConfirmButtonClicked;
	public static event OnClickEvent AlertDialogCancelButtonClicked;
	
	/// <summary>
	/// There is no win check here: every Start pays the league prize once.
	/// </summary>
	void Start () {
		descriptionLabel.text = "congratulations!!! you win the tournament.";
		coinLabel.text=string.Empty+GameConstants.coinsToWinLeaguae;
		coinLabel.gameObject.GetComponent<NGUICountingLabelScript>().endingValue=GameConstants.coinsToWinLeaguae;
		// The new total is the saved coins plus the prize; for example, 500 + 1000 saves 1500.
		GameConstants.updateCoins(GameConstants.getCoins() + GameConstants.coinsToWinLeaguae);
		descriptionLabel.GetComponent<UILocalize> ().key = descriptionLabel.text;
		Localization.LoadAndSelect (Localization.language);
	}
	
	// Use this for initialization
	void Awake () {
		// Start replaces this text with the fixed congratulation message.
		descriptionLabel.text = descriptionText;
		iTween.ScaleFrom(alertBoxBody, iTween.Hash("x",0, "y", 0, "z", 0,"Time", 0.6f,"ignoretimescale",true));
	}
	
	public void closeButtonClicked()
	{
		Debug.Log ("cancel button click");
		// Statics are reset before the scene loads, so the next menu starts with no league in
		// progress.
		GameConstants.leaguaeQuitAndResetStaticVariables ();
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		ControllerScript.LoadMainMenuScene ();
		Destroy (transform.root.gameObject);
	}

	public void okButtonClicked()
	{
		GameConstants.leaguaeQuitAndResetStaticVariables ();
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		ControllerScript.LoadMainMenuScene ();
		Destroy (transform.root.gameObject);
	}	
	public void destory()
	{
		Destroy (transform.root.gameObject);
	}
}
