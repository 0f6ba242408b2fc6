/*
 * Detects the ball entering this goal's trigger, credits the side whose keeper guards it, and
 * starts the match's goal sequence. Start links the keeper back to this goal and finds the ball
 * and goal label. OnTriggerEnter updates the shared CoreGame score fields, pops up the label,
 * swaps the HUDs outside training, and sets isGoalScored so that later triggers are ignored. After
 * 0.4 seconds, changeState moves CoreGame to PRE_GOAL and shrinks the label again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Goal : MonoBehaviour {
    public Ball Ball;
    public GameObject goalKeeper;
    public CoreGame ingame;
    public MeshFilter red;
    private GameObject goalLabel;
    private Vector3[] arrayOriginalVertices;
    public GameObject gameplayHud;
    public GameObject goalHud;

    void Start () {
        // In training the goal HUD keeps its scene state; in every other mode it is hidden until a
        // goal.
        if (GameModeManager.mode != GameModeManager.GameMode.TRAINING) {
            goalHud.SetActive (false);
        }
        if (goalKeeper) {
            goalKeeper.GetComponent<GoalKeeper> ().goal = this;
        }
        Ball = (Ball)FindObjectOfType (typeof (Ball));
        goalLabel = GameObject.FindGameObjectWithTag ("GoalLabel");
    }

    void Update () {

    }

    void OnTriggerEnter (Collider other) {
        // isGoalScored stops a second count while the ball lingers in or re-enters the trigger;
        // nothing here resets it.
        if (other.gameObject.tag == "Ball" && GameModeManager.mode != GameModeManager.GameMode.TRAINING && !ingame.isGoalScored) {
            Vector3 velocity = other.gameObject.GetComponent<Rigidbody> ().velocity;
            // In local space, z is motion along this goal's own forward axis.
            velocity = transform.InverseTransformDirection (velocity);

            // The ball counts if it moves along that axis or if a Player still holds it.
            if (velocity.z != 0 || (Ball.owner && Ball.owner.GetComponent<Player> ())) {
                Ball.owner = null;

                // A goal guarded by the opponent's keeper scores for the local side, and one
                // guarded by the "GoalKeeper" tag scores for the visitors. With no keeper or
                // another tag, no score changes, but the sequence below still runs.
                if (goalKeeper && goalKeeper.tag == "GoalKeeper_Opponent" && ingame.GetState () != CoreGame.InGameState.GOAL) {
                    ingame.score_local += 1;
                    ingame.scoredbylocal = true;
                    ingame.scoredbyvisiting = false;
                    SoundEffectManager.instance.playGoalSound ();
                }
                if (goalKeeper && goalKeeper.tag == "GoalKeeper" && ingame.GetState () != CoreGame.InGameState.GOAL) {
                    ingame.score_visiting += 1;
                    ingame.scoredbylocal = false;
                    ingame.scoredbyvisiting = true;
                    SoundEffectManager.instance.playGoalSound ();
                }
                Camera.main.GetComponent<CoreGame> ().timeToChangeState = 0;

                iTween.ScaleTo (goalLabel, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "easeinoutbounce"));

                if (GameModeManager.mode != GameModeManager.GameMode.TRAINING) {
                    if (ingame.scoredbylocal) {
                        GoalHud.totalGoals = ingame.score_local.ToString ();
                        // Tournament modes label the scorer with team1Name; other modes use the
                        // club name.
                        if (GameModeManager.mode == GameModeManager.GameMode.WORLDCUP ||
                            GameModeManager.mode == GameModeManager.GameMode.QUARTERFINAL ||
                            GameModeManager.mode == GameModeManager.GameMode.SUDDEN_DEATH) {
                            GoalHud.flag = ControllerScript.team1Name;
                        } else {
                            GoalHud.flag = GameConstants.getClubName ();
                        }
                    } else {
                        GoalHud.totalGoals = ingame.score_visiting.ToString ();
                        GoalHud.flag = ControllerScript.getTeamNameInt (ControllerScript.team2);
                    }
                    goalHud.SetActive (true);
                    gameplayHud.SetActive (false);
                }
                ingame.isGoalScored = true;
                // Invoke looks the method up by its string name, so renaming changeState breaks
                // this without a compile error.
                Invoke ("changeState", 0.4f);
            }
        }
    }

    private void changeState () {
        Camera.main.GetComponent<CoreGame> ().SetState (CoreGame.InGameState.PRE_GOAL);
        // After a one-second delay, this scales the label back to zero, undoing the pop-up from
        // OnTriggerEnter.
        iTween.ScaleTo (goalLabel, iTween.Hash ("x", 0, "y", 0, "delay", 1f, "time", 0.5f, "easeType", "easeinoutbounce"));
    }
}
