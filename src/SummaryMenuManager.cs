/*
 * Shows a summary panel with both teams' names, flags and goals. Start fills the labels, bounces
 * the background in and hides the content. After 2 seconds, showContent reveals the content and
 * may open the rate dialog. Continue either closes the panel or opens a mode-specific end menu.
 */
using UnityEngine;

public class SummaryMenuManager : MonoBehaviour {
	
	//this class is just the manager of summary menu.
	
	public UILabel title;
	public UILabel name_team1;
	public UILabel name_team2;
	public UILabel goals_team1;
	public UILabel goals_team2;
	
	public UISprite flag_team1;
	public UISprite flag_team2;
	
	public GameObject content;
	public GameObject background;
	bool isHalfTime;

	void Awakes(){
		content.SetActive(false);
		title.text = "SUMMARY";
	}

	void Start () {	
		updateData();
		// The background scales from zero over 1 second. The content is hidden in the same frame,
		// so only the background shows until showContent.
		iTween.ScaleFrom (background, iTween.Hash("x", 0, "y", 0, "z",0,"Time", 1, "EaseType", "easeOutBounce"));
			// Invoke counts scaled time, so the 2-second delay follows Time.timeScale.
			this.Invoke("showContent", 2.0f);
		content.SetActive(false);
		title.text = "SUMMARY";
	}
	
	void updateData(){
		name_team1.text = ControllerScript.team1Name;
		name_team2.text = ControllerScript.getTeamNameInt(ControllerScript.team2);
		// Flag sprites are named after the teams, so the team name serves as both label text and
		// sprite name.
		flag_team1.spriteName = ControllerScript.team1Name;
		flag_team2.spriteName = ControllerScript.getTeamNameInt(ControllerScript.team2);
		goals_team1.text = "" + GameStatsScript.ownTeamGoals;
		goals_team2.text = "" + GameStatsScript.otherTeamGoals;
	}
		
	
	void showContent(){
		content.SetActive(true);	
		displayRateUsDialog ();
	}
	
	public void continueButtonClicked () {
			
		if (isHalfTime) {
			Time.timeScale = 1;
			Destroy (this.gameObject.transform.root.gameObject);
		} else {
				// A mode other than QUICK_MATCH or TOURNAMENT loads no menu, but the root is still
				// destroyed.
				if(GameModeManager.mode==GameModeManager.GameMode.QUICK_MATCH){
					Instantiate (Resources.Load ("SubMenus/MatchEndMenu_Quick"));
				}else if(GameModeManager.mode==GameModeManager.GameMode.TOURNAMENT){
					Instantiate (Resources.Load ("SubMenus/MatchEndMenu_Tournament"));	
				}
				Destroy (this.gameObject.transform.root.gameObject);	
		}
	}
	
	

	
	void displayRateUsDialog () {
	
		// Example: 4 matches played is nonzero and even, so the dialog opens if the app is
		// unrated; 3 or 0 matches show nothing.
		if (ControllerScript.totalNumberOfMatchesPlayed () != 0 && !isHalfTime && (ControllerScript.totalNumberOfMatchesPlayed () % 2 == 0)) {
			if (!ControllerScript.hasUserRatedApp ()) {
				Instantiate (Resources.Load ("SubMenus/RateUsDialog"));
			}
		}
	}
}
