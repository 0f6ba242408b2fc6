/*
 * Ends a sudden-death tournament. When isSuddenMatchWinner is 1 it shows the prize and adds
 * coinsToWinSuddenDeathTournament to the saved coins; otherwise it shows a loss message and 0.
 * Both buttons reset the sudden-death statics and set MAIN_MENU, and only close also reloads the
 * main-menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class koFinalDialogueListener : MonoBehaviour {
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
	/// Awake runs before Start, so the descriptionText set in Awake is replaced here by fixed win
	/// or loss text.
	/// </summary>
	void Start () {
		if (GameConstants.isSuddenMatchWinner == 1) {
			descriptionLabel.text = "congratulations!!! you win the tournament.";
			coinLabel.text=string.Empty+GameConstants.coinsToWinSuddenDeathTournament;
			coinLabel.gameObject.GetComponent<NGUICountingLabelScript>().endingValue=GameConstants.coinsToWinSuddenDeathTournament;
			// The prize is added each time this dialog starts, so instantiating it twice pays
			// twice.
			GameConstants.updateCoins(GameConstants.getCoins() + GameConstants.coinsToWinSuddenDeathTournament);
		} else {
			descriptionLabel.text = "you lost the tournament. Do you want to reset current tournament?";
			coinLabel.gameObject.GetComponent<NGUICountingLabelScript>().endingValue=0;
			coinLabel.text="0";
		}
		// The English sentence is used as the localization key, and the reload swaps in its
		// translation.
		descriptionLabel.GetComponent<UILocalize> ().key = descriptionLabel.text;
		Localization.LoadAndSelect (Localization.language);
	}
	
	// Use this for initialization
	void Awake () {
		descriptionLabel.text = descriptionText;
		iTween.ScaleFrom(alertBoxBody, iTween.Hash("x",0, "y", 0, "z", 0,"Time", 0.6f,"ignoretimescale",true));
	}

	public void closeButtonClicked()
	{
		GameConstants.SuddenDeathQuitAndResetStaticVariables ();
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		ControllerScript.LoadMainMenuScene ();
		Destroy (transform.root.gameObject);
	}

	public void okButtonClicked()
	{
		// Unlike closeButtonClicked, this does not reload the main-menu scene.
		GameConstants.SuddenDeathQuitAndResetStaticVariables ();
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		Destroy (transform.root.gameObject);

	}	
	public void destory()
	{
		
		Destroy (transform.root.gameObject);
		
	}
}
