/*
 * Shows the tournament ladder. A new tournament first draws its random teams. Each match row gets
 * its flag and title; rows up to the current match show the opponent and skill, and later rows
 * show "---". A looping arrow points at the current row. Next sets team2 and opens the versus
 * menu, while back asks for confirmation, then resets the tournament statics and returns to team
 * select.
 */
using UnityEngine;

public class TorunamentLevelsMenuManager : MonoBehaviour {
	
	public GameObject arrowPointingCurrentMatch;
	
	public UILabel matchTitleLabel;
	public GameObject tournamentTeamContainer;
	
	// Use this for initialization
	void Start () {
		// Teams are drawn only at match 0 with an empty list, so coming back mid-tournament keeps
		// the same opponents.
		if (GameModeManager.tournamentMatchNumber == 0 &&  GameModeManager.tornamentPlayingTeams.Count<=0){
		
			GameModeManager.tournamentRandomTeamSelection();
		}
		
		
		matchTitleLabel.text = GameModeManager.tournamentMatchTitle(GameModeManager.tournamentMatchNumber);		
		iTween.ScaleFrom(matchTitleLabel.gameObject,iTween.Hash("x",2,"y",2, "isLocal" , true , "Time",0.7f,"EaseType","easeOutBounce"));
		
		
		
		// The container needs at least tournamentTotalMatches children. Each child must have child
		// 0 (flag), child 1 (title), children 2 and 3 (each holding a label at child 1) and child
		// 4.
		for(int i=0;i<GameModeManager.tournamentTotalMatches;i++){
			Transform teamTranasform = tournamentTeamContainer.transform.GetChild(i);
			
			teamTranasform.GetChild(0).gameObject.GetComponent<UISprite>().spriteName = GameModeManager.tornamentPlayingTeams[i].ToString();
			teamTranasform.GetChild(1).gameObject.GetComponent<UILabel>().text = GameModeManager.tournamentMatchTitle(i);
			// Example: at match number 1, rows 0 and 1 lose child 4 and show their data, and rows
			// from 2 on show "---".
			if(i<=GameModeManager.tournamentMatchNumber){



				Destroy(teamTranasform.gameObject.transform.GetChild(4).gameObject);				
				teamTranasform.GetChild(2).GetChild(1).gameObject.GetComponent<UILabel>().text = GameModeManager.tornamentPlayingTeams[i].ToString();		
				teamTranasform.GetChild(3).GetChild(1).gameObject.GetComponent<UILabel>().text = GameModeManager.tournamentTeamsSkillLevelPercentage(i);
			}else{
				teamTranasform.GetChild(2).GetChild(1).gameObject.GetComponent<UILabel>().text = "---";		
				teamTranasform.GetChild(3).GetChild(1).gameObject.GetComponent<UILabel>().text = "---";
			}
		}
		
		Vector3 positionOfFlag = tournamentTeamContainer.transform.GetChild(GameModeManager.tournamentMatchNumber).GetChild(0).position;
		// The arrow sits 0.28 world units left of the current flag, at the same height and depth.
		arrowPointingCurrentMatch.transform.position = new Vector3(positionOfFlag.x - 0.28f,positionOfFlag.y,positionOfFlag.z);
		
		iTween.ScaleFrom(arrowPointingCurrentMatch.gameObject,iTween.Hash("x",0.5f, "y",0.5f,"z",0.5f,"loopType","loop", "isLocal" , true , "Time",0.6f));
	}
	

	
	public void nextButtonClicked () {
		// team2 becomes the team drawn for the current match.
		ControllerScript.team2 = GameModeManager.tournamentOpponentNumber();//setting team2
		Instantiate (Resources.Load ("Menus/VersusMenu"));	
		Destroy (this.transform.root.gameObject);	
	}
	public void backButtonClicked(){
		// OnDestroy removes this subscription, so a confirm after this screen is gone does not
		// reach it.
		AlertDialogManager.AlertDialogConfirmButtonClicked += new AlertDialogManager.OnClickEvent(AlertDialogConfirmButtonClicked);
		AlertDialogManager.descriptionText = "are you sure you want to quit tournament ?";	
		AlertDialogManager.enableCloseButton = true;
		AlertDialogManager.shouldShowCoinWidget = false;
		Instantiate (Resources.Load ("SubMenus/AlertDialog"));				
					
	}
	void QuitTournament(){
		
		// Statics are reset before the team select menu is created.
		GameModeManager.tournamentQuitAndResetStaticVariables();
		Instantiate (Resources.Load ("Menus/TeamSelectMenu"));
		Destroy(this.transform.root.gameObject);		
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
