/*
 * Fills the team name labels at start, chosen by game object name, and on a PauseButton click
 * moves ads to their pause state and spawns the pause menu.
 */
using UnityEngine;

public class HudScript : MonoBehaviour {
// Use this for initialization
void Start () {
	GameConstants.loadMySelectedTeam ();
	if (this.gameObject.name == "Team1Name") {
		this.gameObject.GetComponent<UILabel>().text = GameConstants.getClubName();
	}else if(this.gameObject.name == "Team2Name"){
		this.gameObject.GetComponent<UILabel>().text = ControllerScript.getTeamNameInt(ControllerScript.team2);
	}
}

// Update is called once per frame
void Update () {

}

void OnClick()
{
	// Ignored while the time scale is zero, so a paused game gets no second menu.
	if (gameObject.name.Equals("PauseButton") && Time.timeScale > 0)
	{
		GameObject UI = GameObject.FindGameObjectWithTag ("UI");
		if(UI != null)
		{
			AdConstants.currentState = AdConstants.States.OnPause;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
		}
		
		Instantiate (Resources.Load ("SubMenus/PauseMenu"));
	}
}
}
