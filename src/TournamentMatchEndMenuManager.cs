/*
 * Shows the end-of-match screen for a tournament match: score, team names and flags. Start removes
 * the next-match button after the final match or a loss, and otherwise animates it. Next advances
 * tournamentMatchNumber, sets team2 and reloads the main menu scene in the versus state. Quit
 * resets statics and returns to the main menu, asking first unless the last match was played.
 */
using UnityEngine;

public class TournamentMatchEndMenuManager : MonoBehaviour {
	
	public UILabel goalsLabel;
	public UILabel team1Label;
	public UILabel team2Label;
	
	public UISprite team1Sprite;
	public UISprite team2Sprite;
	
	public GameObject nextMatchButton;
	
	public UILabel matchSummaryText;
	public UILabel menuTitleLabel;
	
	bool isPlayerWonMatch;
	
	// Use this for initialization
	void Start () {
		menuTitleLabel.text = GameModeManager.tournamentMatchTitle(GameModeManager.tournamentMatchNumber);
		isPlayerWonMatch = GameConstants.winner == GameConstants.Winner.PLAYER;
		Debug.Log(GameModeManager.tournamentMatchNumber + " " + GameModeManager.tournamentTotalMatches);
		// Example: with 3 total matches, index 2 is the final, so the button goes then, and also
		// after any result that is not a player win.
		if(GameModeManager.tournamentMatchNumber == GameModeManager.tournamentTotalMatches -1 || !isPlayerWonMatch){
			Destroy(nextMatchButton);
		}else{
			// Child 0 keeps moving in from local y 81 on a loop.
			iTween.MoveFrom(nextMatchButton.gameObject.transform.GetChild(0).gameObject,iTween.Hash("y",81,"loopType","loop" ,"isLocal",true,"Time", 1.0f));	
		}

		team1Label.text = ControllerScript.team1Name;
		team2Label.text = ControllerScript.getTeamNameInt(ControllerScript.team2);
		
		team1Sprite.spriteName = ControllerScript.team1Name;
		team2Sprite.spriteName = ControllerScript.getTeamNameInt(ControllerScript.team2);;	
		// Shows the player's goals first, for example "2 - 1".
		goalsLabel.text = "" + GameStatsScript.ownTeamGoals + " - " + GameStatsScript.otherTeamGoals;
		dispayStoreItemDialog();
	}
	
	public void restartButtonClicked () {
		Time.timeScale = 1;
				// The match number is unchanged, so the same match is played again.
				ControllerScript.LoadGamePlayScene ();
	}
	
	
	public void nextMatchButtonClicked () {
		Time.timeScale = 1;
		// The match number rises before team2 is set. MenuManager.state is assigned before
		// LoadLevel, so it is in place when the main menu scene loads.
		GameModeManager.tournamentMatchNumber++;
		ControllerScript.team2 = GameModeManager.tournamentOpponentNumber();
		MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
		
		Application.LoadLevel ("MainMenuScene");
		
	}
	
	public void tellFriendButtonClicked () {
		
	}
	
	public void QuitMatchButtonClicked () {
		Time.timeScale = 1;
		// After the last match the tournament ends without asking, as Start's check finds it.
		if(GameModeManager.tournamentMatchNumber == GameModeManager.tournamentTotalMatches -1){
			QuitTournament();		
		}else{
			// Subscribed here and removed in OnDestroy.
			AlertDialogManager.AlertDialogConfirmButtonClicked += new AlertDialogManager.OnClickEvent (AlertDialogConfirmButtonClicked);
			AlertDialogManager.descriptionText = "Are you sure you want to quit Tournament?";	
			AlertDialogManager.enableCloseButton = true;
			Instantiate (Resources.Load ("SubMenus/AlertDialog"));				
		}
	}
	
	void dispayStoreItemDialog(){
	}
	
	void QuitTournament(){		
		// The sudden death and tournament statics are both reset before the main menu scene
		// reloads.
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		GameConstants.SuddenDeathQuitAndResetStaticVariables();
		GameModeManager.tournamentQuitAndResetStaticVariables();
		Application.LoadLevel ("MainMenuScene");		
	}
	
	void AlertDialogConfirmButtonClicked(){
		Debug.Log ("onclick Event recieved in button listener");
		QuitTournament();
	}
	void OnDestroy(){
		Debug.Log ("Removed From Listener");
		AlertDialogManager.AlertDialogConfirmButtonClicked -= new AlertDialogManager.OnClickEvent (AlertDialogConfirmButtonClicked);
	}	
}
