/*
 * Fills an end-of-half or end-of-match stats panel from the static GameStatsScript counters and
 * team data when it starts. It then picks one of three modes: half time, game over or summary. The
 * choice uses CoreGame.gameTime being under 70 and the gameOver flag of the CoreGame on the
 * MainCamera-tagged object. Start hides the HUD-tagged object and keeps it in hud, so
 * continueButtonClicked can show it again when the second half resumes. Otherwise the continue
 * button loads an end menu chosen by GameConstants.mode and destroys this menu's root.
 */
using UnityEngine;

public class RoundUpMenuListener : MonoBehaviour {


	/// <summary>
	/// Player's team counts; the o-prefixed labels below show the same four counts for team2.
	/// </summary>
	public UILabel totalPass;
	public UILabel totalAttacks;
	public UILabel totalGoals;
	public UILabel totalDeaths;
	
	public UILabel oTotalPass;
	public UILabel oTotalAttacks;
	public UILabel oTotalGoals;
	public UILabel oTotalDeaths;
	
	public UILabel ownTeamLabel;
	public UILabel otherTeamLabel;
	
	public UISprite team1Flag;
	public UISprite team2Flag;
	
	public UILabel currentRoundLabel; // current round has been changed to halftime or summary
	
	/// <summary>
	/// Kept so the second half can re-enable it. It stays null if no active HUD-tagged object
	/// existed at Start, because FindGameObjectWithTag only finds active objects.
	/// </summary>
	GameObject hud;
	/// <summary>
	/// Fixed once in Start from gameTime, so continueButtonClicked uses the clock value from when
	/// the panel opened.
	/// </summary>
	bool isHalfTime;
	
	GameObject crowd;

	void Start () {	
	
		GameConstants.loadMySelectedTeam ();
		currentRoundLabel.text = "" + GameConstants.currentRound;
		team2Flag.spriteName = ControllerScript.getTeamNameInt (ControllerScript.team2);
		ownTeamLabel.text = GameConstants.getClubName ();
		// The team name also serves as the localization key; reloading the current language makes
		// UILocalize apply the new key.
		otherTeamLabel.text = ControllerScript.getTeamNameInt (ControllerScript.team2);
		otherTeamLabel.GetComponent<UILocalize>().key = otherTeamLabel.text;
		Localization.LoadAndSelect(Localization.language);
		
		// The counts are read once here, so later changes to GameStatsScript are not shown.
		totalPass.text = "" + GameStatsScript.ownTeamPasses;
		totalAttacks.text = "" + GameStatsScript.ownTeamAttacks;
		totalGoals.text = "" + GameStatsScript.ownTeamGoals;
		totalDeaths.text = "" + GameStatsScript.totalOwnPlayerDeaths;	
		
		oTotalPass.text = "" + GameStatsScript.otherTeamPasses;
		oTotalAttacks.text = "" + GameStatsScript.otherTeamAttacks;
		oTotalGoals.text = "" + GameStatsScript.otherTeamGoals;
		oTotalDeaths.text = "" + GameStatsScript.totalOpponentDeaths;	
		
		// Match music stops first. The round-up jingle only plays when sound is on and menu music
		// is not playing.
		SoundEffectManager.instance.stopMatchBackgroundSound ();
		SoundEffectManager.instance.playWhislteSound ();
		SoundEffectManager.instance.playRoundUpSound ();
		
		hud = GameObject.FindGameObjectWithTag ("HUD");
		if (hud != null) {
			hud.SetActive (false);
		}			
		
		// Example: gameTime 45 gives half time unless gameOver is set; gameTime 90 falls to
		// summary. A set gameOver flag always wins and selects the game over branch, whatever the
		// time.
		isHalfTime = CoreGame.gameTime < 70;
		if (isHalfTime && !GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CoreGame> ().gameOver) {	
			Time.timeScale=1;
			currentRoundLabel.text ="half time";
			currentRoundLabel.GetComponent<UILocalize>().key = currentRoundLabel.text;
			Localization.LoadAndSelect(Localization.language);
			GameObject uiObject = GameObject.FindGameObjectWithTag ("UI");
			if (uiObject != null) {
				// ChangeState acts on AdConstants.currentState, so the state must be assigned
				// before the call.
				AdConstants.currentState = AdConstants.States.OnHalfSummaryMenu;
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();	
			}
		}
	
		else if (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CoreGame> ().gameOver) {
			Time.timeScale=1;
			currentRoundLabel.text ="Game Over";
			// With pingpong looping, the deaths labels pulse between 0.8 scale and their own size.
			// ignoretimescale keeps the pulse moving even when timeScale is 0.
			iTween.ScaleFrom (oTotalDeaths.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "Time", 0.5f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce", "looptype", "pingpong"));	
			iTween.ScaleFrom (totalDeaths.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "Time", 0.5f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce", "looptype", "pingpong"));
			currentRoundLabel.GetComponent<UILocalize>().key = currentRoundLabel.text;
			Localization.LoadAndSelect(Localization.language);
			GameObject uiObject = GameObject.FindGameObjectWithTag ("UI");
			if (uiObject != null) {
				// Game over uses the same half-summary ad state as half time; only the summary
				// branch uses OnGameOver.
				AdConstants.currentState = AdConstants.States.OnHalfSummaryMenu;
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();	
			}
		}

		else {
			currentRoundLabel.text ="summary";
			currentRoundLabel.GetComponent<UILocalize>().key = currentRoundLabel.text;
			Localization.LoadAndSelect(Localization.language);
			// The summary pulses the goals labels instead of the deaths labels.
			iTween.ScaleFrom (oTotalGoals.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "Time", 0.5f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce", "looptype", "pingpong"));			
			iTween.ScaleFrom (totalGoals.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "Time", 0.5f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce", "looptype", "pingpong"));
			GameObject uiObject = GameObject.FindGameObjectWithTag ("UI");
			if (uiObject != null) {
				AdConstants.currentState = AdConstants.States.OnGameOver;
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();	
			}	
		}	
	}

	/// <summary>
	/// Resumes the match only while both half-time conditions still hold; otherwise opens the end
	/// menu for the current mode.
	/// </summary>
	public void continueButtonClicked () {
		Time.timeScale=1;
		if (isHalfTime && !GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CoreGame> ().gameOver) {
			//resetting apropriate variables before playing second half.
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CoreGame> ().isHalfTime = true;
			// CoreGame.isHalfTime is set before SetupGameAfterHalf runs.
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CoreGame> ().SetupGameAfterHalf ();
			// Destroy takes effect at the end of the frame, so the HUD and sound calls below still
			// run.
			Destroy (this.gameObject.transform.root.gameObject);
			
			if (hud != null) {
				hud.SetActive (true);
			}			
			
			SoundEffectManager.instance.stopMenuBackgroundSound ();
			SoundEffectManager.instance.playMatchBackgroundSound ();
			SoundEffectManager.instance.playWhislteSound ();
		} else {
			// The rate dialog needs at least 2 won matches and no rating yet; it opens alongside
			// the end menu.
			if (GameConstants.totalNumberOfMatchesWon () >= 2 && !ControllerScript.hasUserRatedApp ()) {
				Instantiate (Resources.Load ("SubMenus/RateUsDialog"));
			}
			Debug.Log("game mode is "+ GameModeManager.mode);
			// Quick match, map and daily challenge share one end menu. A mode not listed loads no
			// menu, but the root is still destroyed.
			if (GameConstants.mode == GameConstants.GameMode.QUICK_MATCH || 
				GameConstants.mode == GameConstants.GameMode.MAP ||
				GameConstants.mode == GameConstants.GameMode.DAILY_CHALLENGE) 
				{
				Instantiate (Resources.Load ("SubMenus/QuickMatchEndMenuManager"));
			} else if (GameConstants.mode == GameConstants.GameMode.SUDDEN_DEATH) {//if sudden death is found
				Instantiate (Resources.Load ("SubMenus/KOMatchEndMenuManager"));
			} else if (GameConstants.mode == GameConstants.GameMode.WORLDCUP) {// if world cup is found
				Instantiate (Resources.Load ("SubMenus/WCMatchEndMenuManager"));
			}else if (GameConstants.mode == GameConstants.GameMode.LEAGUE) {// if league is found
				Instantiate (Resources.Load ("SubMenus/MatchEndMenu_Leaguae"));
			}
			Destroy (this.gameObject.transform.root.gameObject);
		}
	}
}
