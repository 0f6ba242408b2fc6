using UnityEngine;

/// <summary>
/// The match clock on the HUD's time label. It runs only while the ball is in play: a half of 45
/// clock minutes lasts as many real minutes as the match length chosen in the versus menu
/// (ControllerScript.getGamePlayTimeFactor, 1 to 6). CoreGame reads the whole minutes from
/// CoreGame.gameTime for half time (45) and full time (90).
/// </summary>
public class ScorerTimeHUD : MonoBehaviour {

	/// <summary>
	/// Clock seconds, e.g. 45 * 60 at half time.
	/// </summary>
	public float timeMatch;
	public float minutes;

	CoreGame coreGame;
	UILabel timeLabel;
	float clockSpeed;

	void Start () {
		coreGame = FindObjectOfType (typeof(CoreGame)) as CoreGame;
		timeLabel = GetComponent<UILabel> ();
		// 45 clock minutes in getGamePlayTimeFactor() real minutes, e.g. 15 clock seconds a second at 3.
		clockSpeed = 45f / ControllerScript.getGamePlayTimeFactor ();
	}

	void Update () {
		if (coreGame.GetState () == CoreGame.InGameState.PLAYING && !coreGame.isGoalScored) {
			timeMatch += Time.deltaTime * clockSpeed;
		}
		minutes = timeMatch / 60f;
		CoreGame.gameTime = (int)minutes;
		timeLabel.text = ((int)minutes).ToString ("00") + ":" + ((int)timeMatch % 60).ToString ("00");
	}
}
