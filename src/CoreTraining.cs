/*
 * Runs a football training match as a per-frame state machine and also sets up teams, positions,
 * half-time and the end of the match. Update counts timeToChangeState down; once it is below zero,
 * every frame runs the branch for the current InGameState. Corner, goal-kick and throw-in branches
 * each move the ball and a taker, wait for a timer, input or an animation point, apply a force,
 * and then return to PLAYING. These branches read the last toucher and spot transforms from public
 * fields (lastTouched, cornerSource, positionSide, goal_kick, goalKeeper) that this class never
 * assigns. Team colours, names, types and speeds come from XML text assets in Resources, and
 * half-time swaps the markers of the two ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class CoreTraining : MonoBehaviour
{
	/// <summary>
	/// Update's switch has a branch for most values. CAMERA_SHOW and NONE have no case, and
	/// TRAINING, TRAINING_FINISH, PLAYING and KICK_OFF have empty cases, so in these six states the
	/// controller changes nothing until SetState picks another state. A restart runs as a chain,
	/// for example CORNER → CORNER_CHASING → CORNER_DOING → CORNER_DOING_2 → CORNER_DONE → PLAYING.
	/// </summary>
	public enum InGameState{
		CAMERA_SHOW,
		PLAYING,
		TRAINING,
		TRAINING_FINISH,
		PREPARE_TO_KICK_OFF,
		KICK_OFF,
		PRE_GOAL,
		GOAL,
		CORNER,
		CORNER_CHASING,
		CORNER_DOING,
		CORNER_DOING_2,
		CORNER_DONE,
		GOAL_KICK, 
		GOAL_KICK_RUNNING,
		BREAK_TIME,
		GOAL_KICK_KICKING,
		THROW_IN,
		THROW_IN_CHASING,
		THROW_IN_DOING,
		THROW_IN_DONE,
		START_TIME, 
		NONE
	}

	/// <summary>
	/// LoadTeams fills these from the team XML. Player entry i, for i ≥ 1, goes to element i-1, so
	/// a file with 5 entries configures elements 0 to 3 and its first entry is skipped.
	/// </summary>
	public Player[] playersLocal;
	public Player[] playersVisit;
	public Material localTeam;
	public int goalAttempts;
	public bool isHalfTime;
	public Material visitTeam;

	/// <summary>
	/// PRE_GOAL reads this to choose between celebration and sad poses. SetupGameAfterHalf sets it
	/// to true.
	/// </summary>
	[HideInInspector]
	public bool scoredbylocal;

	[HideInInspector]
	public bool scoredbyvisiting=true;


	/// <summary>
	/// Filled once in Awake, and every team-wide state change below loops over this list only.
	/// </summary>
	public List<GameObject> players;
	public GameObject goalKeeper;
	public GameObject lastTouched;
	/// <summary>
	/// Starts as PLAYING, whose case is empty, so nothing happens until another state is set.
	/// </summary>
	private InGameState state = InGameState.PLAYING;
	/// <summary>
	/// Only decreased in this class, by frame time in Update. The state switch runs only while it
	/// is negative, so once it drops below zero the active branch runs on every frame.
	/// </summary>
	public float timeToChangeState;
	/// <summary>
	/// The GOAL countdown, reset to 4 each time it runs out.
	/// </summary>
	private float timeToKickOff = 4;
	public Ball Ball;
	public Transform center;
	/// <summary>
	/// A snapshot of lastTouched, taken when a corner or throw-in starts. The later restart states
	/// test its tag, so a change to lastTouched during the restart does not change who takes it or
	/// how.
	/// </summary>
	private GameObject whoLastTouched;
	public GameObject areaCorner;
	public GameObject lastCandidate;
	public int score_local;
	public int score_visiting;
	public ScorerTimeHUD scorerTime;
	public int bFirstHalf;
	public static int gameTime = 0;

	public enum LevelOfDifficulty{
		EASY,
		MEDIUM,
		HARD
	}
	public LevelOfDifficulty difficulty=LevelOfDifficulty.MEDIUM;

	public enum eKindCompetition{
		FRIENDLY,
		ONLINE
	}

	public eKindCompetition kindCompetition=eKindCompetition.FRIENDLY;

	public Image spriteShieldLocal;
	public Image spriteShieldVisit;

	/// <summary>
	/// One slot for each &lt;color&gt; entry in the local team file. ChoosePlayerSingle gives
	/// material j the colour in slot j.
	/// </summary>
	private readonly Color[] colorsTeamLocal= new Color[8]; 
	private readonly Color[] colorsTeamVisit= new Color[8];
	public AudioClip finalSound;
	private bool playedFinalSound;
	public Vector3[] onlinePostionPlayers;
	public Player.TypePlayer[] onlineTypePlayers=new Player.TypePlayer[]{Player.TypePlayer.ATTACKER,Player.TypePlayer.DEFENDER,Player.TypePlayer.MIDDLER,Player.TypePlayer.MIDDLER};
	public string[] onlineNumbers=new string[]{"2","3","4","9"};

	public Transform goal_kick;
	public Transform goal_kick_own;
	public GameObject cornerTrigger;

	public Transform cornerSource;
	public Ball sphere;
	public GameObject candidateToThrowIn;
	/// <summary>
	/// The point the restart taker faces. It starts one unit in front of the taker, and horizontal
	/// input moves it while the human side is aiming.
	/// </summary>
	public Vector3 target_throw_in;
	private float target_throw_in_z_value;
	private float timeToStartCorner;

	public Vector3 positionSide;
	/// <summary>
	/// Each of these three timers is refilled to its starting value after it runs out, so the next
	/// restart waits the same time again.
	/// </summary>
	private float timeToSaqueopponent=0.1f;
	private float timeToCornerKick=0.1f;
	private float timeToSaqueopponentCorner = 2.1f;

	public CoreGame inGame;
	public Player passer;
	public Player passed;

	public GameObject goalPosition1;
	public GameObject goalPosition2;

	public GameObject saquePorteria1;
	public GameObject saquePorteria2;

	public GameObject cornerTrigger1;
	public GameObject cornerTrigger2;

	public GameObject goalTrigger1;
	public GameObject goalTrigger2;

	public GameObject areaTrigger1;
	public GameObject areaTrigger2;

	public UILabel passButtonHUDLabel;
	public UISprite passButtonHUDSprite;

	public Material playerShirt;
	public Material playerSkin;
	public Material playerShoes;

	[HideInInspector]
	public bool shouldDisplaySummary=true;

	/// <summary>
	/// A new state set here takes effect on the next Update in which timeToChangeState is below
	/// zero. No timer is reset.
	/// </summary>
	public InGameState GetState ()
	{
		return state;
	}

	public void SetState (InGameState _state)
	{
		state = _state;
	}

	#region Unity Funcitions	
	/// <summary>
	/// Forcing TRAINING mode sends every restart down its automatic path, as long as the mode stays
	/// TRAINING. The taker is picked by SearchPlayerNearBall and the kick fires from a timer
	/// instead of bPassButton.
	/// </summary>
	void  Awake ()
	{	
		GameModeManager.mode = GameModeManager.GameMode.TRAINING;//DEFAULT GAMEMODE
		
		// Collects only objects that are active and tagged PlayerTeam1 when Awake runs. Later
		// spawns are not added.
		players = new List<GameObject> (GameObject.FindGameObjectsWithTag ("PlayerTeam1"));

		timeToChangeTimeMatch = 1.0f;

		GameStatsScript.resetStatsData ();
	}
	
	/// <summary>
	/// Must be started with StartCoroutine. It waits 0.1 s before the scene load.
	/// </summary>
	private IEnumerator LoadScene (string _name)
	{
		yield return new WaitForSeconds (0.1f);
		Application.LoadLevel (_name);
	}
	
	private void  Nothing ()
	{

	}
	
	private void  Start ()
	{  
		bFirstHalf = 0;
		gameTime = 0;
	}

	/// <summary>
	/// The clip is set to loop, so it keeps playing after the 10-second wait ends the coroutine,
	/// until something stops the AudioSource.
	/// </summary>
	private IEnumerator PlayFinalSound ()
	{
		gameObject.GetComponent<AudioSource> ().clip = finalSound;
		gameObject.GetComponent<AudioSource> ().loop = true;
		gameObject.GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (10);
	}

	/// <summary>
	/// True while any of the four dive clips is playing on the keeper's Animation component.
	/// </summary>
	public bool CheckIfGKisFlying(GoalKeeper gk)
	{
		if (gk.gameObject.GetComponent<Animation> ().IsPlaying ("stops_right_up") ||
			gk.gameObject.GetComponent<Animation> ().IsPlaying ("stops_left_up") ||
			gk.gameObject.GetComponent<Animation> ().IsPlaying ("stops_right")||
			gk.gameObject.GetComponent<Animation> ().IsPlaying ("stops_left")) {
			return true;
		}
		return false;
	}

	private float timeToChangeTimeMatch{ get; set; }

	/// <summary>
	/// The HUD work runs on every frame before the state switch and does not depend on
	/// timeToChangeState. The button shows the pass sprite while a PlayerTeam1 object owns the ball
	/// and the slide sprite otherwise, and the localization is reloaded on every frame in which a
	/// HUD object exists.
	/// </summary>
	private void Update ()
	{
		if (sphere.owner != null && sphere.owner.gameObject.tag == "PlayerTeam1") {
			if (GameObject.FindGameObjectWithTag ("HUD") != null) {
				passButtonHUDSprite.spriteName = "PassButton";
				Localization.LoadAndSelect (Localization.language);
			}
		} else if (GameObject.FindGameObjectWithTag ("HUD") != null) {
			passButtonHUDSprite.spriteName = "Slide";
			Localization.LoadAndSelect (Localization.language);
		}

		timeToChangeState -= Time.deltaTime;

		// The state machine only advances once the countdown has gone negative.
		if (timeToChangeState < 0) {
			switch (state) {
			case InGameState.TRAINING:
				break;

			case InGameState.TRAINING_FINISH:
				break;

			case InGameState.PLAYING:
				break;

			// Runs once and then moves to GOAL. With scoredbylocal true, each listed player
			// celebrates; the last ball owner does so only if it is tagged PlayerTeam1. With it
			// false, every player is set SAD. Online competitions skip the poses.
			case InGameState.PRE_GOAL:
				if (kindCompetition != eKindCompetition.ONLINE) {
					foreach (GameObject go in players) {
						go.GetComponent<Animation> ().Play ("rest1");

						if (scoredbylocal && go != Ball.lastBallOwner) {
							go.GetComponent<Player> ().SetState (Player.Player_State.CELEBRATION);
						} else if (scoredbylocal && go == Ball.lastBallOwner && Ball.lastBallOwner.tag.Equals ("PlayerTeam1")) {
							Ball.lastBallOwner.GetComponent<Player> ().SetState (Player.Player_State.CELEBRATION);
						} else {
							go.GetComponent<Player> ().SetState (Player.Player_State.SAD);
						}
					}
				}
				state = InGameState.GOAL;
				break;

			// The countdown falls at 0.6 of real time, so a value of 4 lasts about 4 / 0.6 ≈ 6.7
			// seconds before play resumes and the value is refilled.
			case InGameState.GOAL:
				timeToKickOff -= Time.deltaTime * 0.6f;
				if (timeToKickOff < 0) {
					timeToKickOff = 4;
					state = InGameState.PLAYING;
				}
				break;

			case InGameState.KICK_OFF:
				break;

			// Rests all players and puts the ball 1.8 units to the right of centre. The branch
			// then parks in KICK_OFF, whose case is empty.
			case InGameState.PREPARE_TO_KICK_OFF:
				foreach (GameObject go in players) {
					go.GetComponent<Player> ().SetState (Player.Player_State.RESTING);
				}
				sphere.transform.position = center.position + Vector3.right * 1.8f;
				state = InGameState.KICK_OFF;
				break;

			// One-frame corner setup. The state assigned below is replaced by CORNER_CHASING at
			// the end of this branch, so the next frame already aims the corner.
			case InGameState.CORNER:
				SoundEffectManager.instance.playWhislteSound ();
				whoLastTouched = lastTouched;
				state = InGameState.GOAL_KICK;

				foreach (GameObject go in players) {
					go.GetComponent<Player> ().SetState (Player.Player_State.RESTING);
				}
				sphere.owner = null;

				// The taker is re-chosen in training, or when the last toucher is not tagged
				// PlayerTeam1; otherwise the previous candidateToThrowIn is reused. The search
				// returns null when no player is selectable, and the following lines need a
				// non-null taker.
				if (whoLastTouched.tag != "PlayerTeam1" || GameModeManager.mode == GameModeManager.GameMode.TRAINING) {
					candidateToThrowIn = SearchPlayerNearBall (players);
				}

				candidateToThrowIn.transform.position = new Vector3 (cornerSource.position.x, candidateToThrowIn.transform.position.y, cornerSource.position.z);

				// An own-team taker is kept out of selection for 1 second. Every other taker is
				// turned to face the centre before the stick offset is added. The corner is counted
				// once, here, for the side taking it.
				if (whoLastTouched.tag == "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING) {
					candidateToThrowIn.GetComponent<Player> ().temporallyUnselectable = true;
					candidateToThrowIn.GetComponent<Player> ().timeToBeSelectable = 1.0f;
					GameStatsScript.otherTeamCorner++;
				} else {
					candidateToThrowIn.transform.LookAt (center);
					GameStatsScript.ownTeamCorner++;
				}

				// Adds horizontal input as a turn of 10 degrees per unit; for example, fHorizontal
				// 0.5 turns the taker 5 degrees.
				candidateToThrowIn.transform.Rotate (0, sphere.fHorizontal * 10, 0);
				candidateToThrowIn.GetComponent<Player> ().SetState (Player.Player_State.CORNER_KICK);
				// The ball is made kinematic so that physics does not move it while the taker
				// holds it at the spot.
				sphere.GetComponent<Rigidbody> ().isKinematic = true;
				sphere.gameObject.transform.position = cornerSource.position;
				// Taken after the rotation, so the first aim point is one unit along the turned
				// facing.
				target_throw_in = candidateToThrowIn.transform.position + candidateToThrowIn.transform.forward;
				// Keep the ball at height 0.18 at the corner spot. Every corner state sets this
				// height again each frame until the kick releases the ball.
				sphere.gameObject.transform.position = new Vector3 (sphere.gameObject.transform.position.x, 0.18f, sphere.gameObject.transform.position.z);
				target_throw_in_z_value = target_throw_in.x;
				candidateToThrowIn.GetComponent<Animation> ().Play ("rest1");
				timeToStartCorner = Time.time;
				state = InGameState.CORNER_CHASING;
				break;

			// Runs every frame. It turns the taker toward the aim point and reapplies the kick
			// state and kinematic ball, so other scripts cannot move them during aiming.
			case InGameState.CORNER_CHASING:
				candidateToThrowIn.transform.LookAt (target_throw_in);
				candidateToThrowIn.GetComponent<Player> ().SetState (Player.Player_State.CORNER_KICK);
				sphere.GetComponent<Rigidbody> ().isKinematic = true;

				if (whoLastTouched.tag != "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING) {
					passButtonHUDLabel.text = "CORNER";
					sphere.gameObject.transform.position = new Vector3 (sphere.gameObject.transform.position.x, 0.18f, sphere.gameObject.transform.position.z);
					// The aim moves along the camera's right axis by a tenth of the input each
					// frame; at fHorizontal 1 and 60 frames per second that is 6 units per second,
					// with no limit.
					target_throw_in += Camera.main.transform.right * (sphere.fHorizontal / 10);

					// The human side leaves aiming only when the pass button is pressed.
					if (sphere.bPassButton) {
						state = InGameState.CORNER_DOING;
					}
				} else {
					sphere.gameObject.transform.position = new Vector3 (sphere.gameObject.transform.position.x, 0.18f, sphere.gameObject.transform.position.z);
					// The other taker waits 2.1 s, then the timer is refilled for the next corner.
					timeToSaqueopponentCorner -= Time.deltaTime;
					if (timeToSaqueopponentCorner < 0) {
						timeToSaqueopponentCorner = 2.1f;
						state = InGameState.CORNER_DOING;
					}
				}
				break;

			// Waits 0.1 s, then starts the pass clip and refills the timer for the next corner.
			case InGameState.CORNER_DOING:
				sphere.gameObject.transform.position = new Vector3 (sphere.gameObject.transform.position.x, 0.18f, sphere.gameObject.transform.position.z);
				timeToCornerKick -= Time.deltaTime;

				if (timeToCornerKick <= 0) {
					timeToCornerKick = 0.1f;
					candidateToThrowIn.GetComponent<Animation> ().Play ("pass");
					state = InGameState.CORNER_DOING_2;
				}
				break;

			case InGameState.CORNER_DOING_2:
				// The ball is held at the corner height only until the kick releases it.
				if (sphere.gameObject.GetComponent<Rigidbody> ().isKinematic)
					sphere.gameObject.transform.position = new Vector3 (sphere.gameObject.transform.position.x, 0.18f, sphere.gameObject.transform.position.z);

				// The release happens once. The kinematic test is true only before the release,
				// which clears it, and the ball flies once the pass clip is 40% through, with 4500
				// forward and 1200 upward force.
				if (candidateToThrowIn.GetComponent<Animation> () ["pass"].normalizedTime >= 0.4f && sphere.gameObject.GetComponent<Rigidbody> ().isKinematic) {
					sphere.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
					sphere.gameObject.GetComponent<Rigidbody> ().AddForce (candidateToThrowIn.transform.forward * 4500 + new Vector3 (0, 1200, 0));
					SoundEffectManager.instance.playKickSound ();
				}

				// Waits for the whole pass clip, not just the release, before handing the taker
				// back.
				if (!candidateToThrowIn.GetComponent<Animation> ().IsPlaying ("pass")) {
					state = InGameState.CORNER_DONE;
				}
				break;

			case InGameState.CORNER_DONE:
				candidateToThrowIn.GetComponent<Player> ().SetState (Player.Player_State.MOVE_AUTOMATIC);
				state = InGameState.PLAYING;
				break;

			// Fixes the ball on the goal-kick marker and turns the keeper to the marker's
			// rotation. Subtracting forward × -0.1 puts the keeper 0.1 units ahead of the marker
			// along that facing, at the keeper's own height.
			case InGameState.GOAL_KICK:
				Debug.Log (goalKeeper.tag);
				Debug.Log (" goal kick position  " + goal_kick.position);

				sphere.transform.position = goal_kick.position;
				sphere.gameObject.GetComponent<Rigidbody> ().isKinematic = true;

				goalKeeper.transform.rotation = goal_kick.transform.rotation;
				goalKeeper.transform.position = new Vector3 (goal_kick.transform.position.x, goalKeeper.transform.position.y, goal_kick.transform.position.z) - goalKeeper.transform.forward * -0.1f;
				goalKeeper.GetComponent<GoalKeeper> ().SetState (GoalKeeper.GoalKeeper_State.GOAL_KICK);

				foreach (GameObject go in players) {
					go.GetComponent<Player> ().SetState (Player.Player_State.GO_ORIGIN);
				}

				sphere.owner = null;
				goalKeeper.GetComponent<Animation> ().Play ("walk_back");
				state = InGameState.GOAL_KICK_RUNNING;
				break;

			// The keeper backs off at 2 units per second while walk_back plays. The shot starts
			// once that clip is 22% through.
			case InGameState.GOAL_KICK_RUNNING:
				goalKeeper.transform.position -= goalKeeper.transform.forward * Time.deltaTime * 2;

				if (goalKeeper.GetComponent<Animation> () ["walk_back"].normalizedTime > 0.22f) {
					goalKeeper.GetComponent<Animation> ().Play ("shoot");
					state = InGameState.GOAL_KICK_KICKING;
				} else if (sphere.owner == null) {
					StartCoroutine (AssignBallAPlayer (state.ToString ()));
				}
				break;

			case InGameState.GOAL_KICK_KICKING:
				// Releases the ball once, when shoot is 22% through, with a forward force drawn
				// between 4500 and 5200 plus 1100 upward, so goal-kick lengths vary.
				if (goalKeeper.GetComponent<Animation> () ["shoot"].normalizedTime >= 0.22f && sphere.gameObject.GetComponent<Rigidbody> ().isKinematic) {
					Debug.Log (" enter in the playing  state. 1");
					sphere.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
					float force = Random.Range (4500.0f, 5200.0f);
					sphere.gameObject.GetComponent<Rigidbody> ().AddForce (goalKeeper.transform.forward * force + new Vector3 (0, 1100, 0));
					SoundEffectManager.instance.playKickSound ();
				}

				// When the shot clip ends, the keeper returns to its own routine and play resumes.
				if (!goalKeeper.GetComponent<Animation> ().IsPlaying ("shoot")) {
					goalKeeper.GetComponent<GoalKeeper> ().SetState (GoalKeeper.GoalKeeper_State.GO_ORIGIN_GOALKEEPER);
					state = InGameState.PLAYING;
				}
				break;

			// Same setup as CORNER, but at positionSide and with no corner count. The ball is
			// placed at the taker's x and z and at the centre's height.
			case InGameState.THROW_IN:
				SoundEffectManager.instance.playWhislteSound ();
				whoLastTouched = lastTouched;

				foreach (GameObject go in players) {
					go.GetComponent<Player> ().SetState (Player.Player_State.RESTING);
				}
				sphere.owner = null;

				if (whoLastTouched.tag != "PlayerTeam1" || GameModeManager.mode == GameModeManager.GameMode.TRAINING) {
					candidateToThrowIn = SearchPlayerNearBall (players);
				}

				candidateToThrowIn.transform.position = new Vector3 (positionSide.x, candidateToThrowIn.transform.position.y, positionSide.z);

				if (whoLastTouched.tag == "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING) {
					candidateToThrowIn.GetComponent<Player> ().temporallyUnselectable = true;
					candidateToThrowIn.GetComponent<Player> ().timeToBeSelectable = 1.0f;
				} else {
					candidateToThrowIn.transform.LookAt (center);
				}

				candidateToThrowIn.transform.Rotate (0, sphere.fHorizontal * 10, 0);
				candidateToThrowIn.GetComponent<Player> ().SetState (Player.Player_State.THROW_IN);
				sphere.GetComponent<Rigidbody> ().isKinematic = true;
				sphere.gameObject.transform.position = new Vector3 (candidateToThrowIn.GetComponent<Player> ().transform.position.x, center.position.y, candidateToThrowIn.GetComponent<Player> ().transform.position.z);
				target_throw_in = candidateToThrowIn.transform.position + candidateToThrowIn.transform.forward;
				candidateToThrowIn.GetComponent<Animation> ().Play ("rest1");
				// The aim's starting z, which THROW_IN_CHASING uses as the middle of a ±2 clamp.
				target_throw_in_z_value = target_throw_in.z;
				timeToStartCorner = Time.time;
				state = InGameState.THROW_IN_CHASING;
				break;

			// The taker is pinned to the touchline point every frame, so only its facing changes
			// while it aims.
			case InGameState.THROW_IN_CHASING:
				candidateToThrowIn.transform.position = new Vector3 (positionSide.x, candidateToThrowIn.transform.position.y, positionSide.z);
				candidateToThrowIn.transform.LookAt (target_throw_in);
				candidateToThrowIn.GetComponent<Player> ().SetState (Player.Player_State.THROW_IN);
				sphere.GetComponent<Rigidbody> ().isKinematic = true;

				if (whoLastTouched.tag != "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING) {
					passButtonHUDLabel.text = "KICK IN";
					// Only the z of the aim moves, by the camera's right z × input / 10 per frame.
					// The clamp keeps it within 2 units of the start; for example, a start at z 5
					// stays between 3 and 7.
					target_throw_in += new Vector3 (0, 0, Camera.main.transform.right.z * sphere.fHorizontal / 10);
					target_throw_in.z = Mathf.Clamp (target_throw_in.z, target_throw_in_z_value - 2, target_throw_in_z_value + 2);

					if (sphere.bPassButton) {
						candidateToThrowIn.GetComponent<Animation> ().Play ("shoot");
						state = InGameState.THROW_IN_DOING;
					}
				} else {
					// The other side, or any taker in training, throws after 0.1 s without input.
					timeToSaqueopponent -= Time.deltaTime;

					if (timeToSaqueopponent < 0) {
						timeToSaqueopponent = 0.1f;
						sphere.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
						candidateToThrowIn.GetComponent<Animation> ().Play ("shoot");
						state = InGameState.THROW_IN_DOING;
					}
				}
				break;

			// This force is added on every frame while the shoot clip plays, so the total push
			// grows with the clip's length. The last toucher's tag picks the weaker (100, 30) or
			// stronger (250, 45) throw.
			case InGameState.THROW_IN_DOING:
				sphere.gameObject.GetComponent<Rigidbody> ().isKinematic = false;

				if (whoLastTouched.tag != "PlayerTeam1") {
					sphere.gameObject.GetComponent<Rigidbody> ().AddForce (candidateToThrowIn.transform.forward * 100 + new Vector3 (0, 30, 0));
				} else {
					sphere.gameObject.GetComponent<Rigidbody> ().AddForce (candidateToThrowIn.transform.forward * 250 + new Vector3 (0, 45, 0));
				}

				if (!candidateToThrowIn.GetComponent<Animation> ().IsPlaying ("shoot")) {
					state = InGameState.THROW_IN_DONE;
				}
				break;

			// Returns the taker to automatic movement and resumes play.
			case InGameState.THROW_IN_DONE:
				candidateToThrowIn.GetComponent<Player> ().SetState (Player.Player_State.MOVE_AUTOMATIC);
				state = InGameState.PLAYING;
				break;

			// Repeats every frame while in this state: players keep walking out, the ball stays at
			// centre, and the camera pulls back to (35, 14, 0). The state never leaves on its own.
			case InGameState.BREAK_TIME:
				foreach (GameObject go in players) {
					go.GetComponent<Player> ().SetState (Player.Player_State.WALK_OUT_GROUND);
				}
				sphere.owner = null;
				sphere.transform.position = center.position;
				Camera.main.gameObject.GetComponent<Camera_Script> ().targetOffsetPos = new Vector3 (35, 14, 0);
				break;

			// The mirror of BREAK_TIME. Players walk in and the camera offset is set to (15, 4,
			// 0). The state is left only when it is changed from outside this branch.
			case InGameState.START_TIME:
				foreach (GameObject go in players) {
					go.GetComponent<Player> ().SetState (Player.Player_State.WALK_IN_GROUND);
				}
				sphere.owner = null;
				sphere.transform.position = center.position;
				Camera.main.gameObject.GetComponent<Camera_Script> ().targetOffsetPos = new Vector3 (15, 4, 0);
				break;
			}
		}
	}

    /// <summary>
    /// Swaps the ends, then lets the next Update in which the countdown is negative rest the
    /// players and place the ball for kick-off.
    /// </summary>
    public void SetupGameAfterHalf()
	{
		scoredbylocal = true;
		scoredbyvisiting = false;
		setupTeamsAfterHalftimeGoalChange();

		state = InGameState.PREPARE_TO_KICK_OFF;
		Camera.main.gameObject.GetComponent<Camera_Script>().targetOffsetPos=new Vector3(15,4,0);
	}

	private void finishShieldTween()
	{
		spriteShieldLocal.gameObject.transform.localScale = new Vector3 (1, 1, 1);
		spriteShieldVisit.gameObject.transform.localScale = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// Distance is measured in the ball's local space, which scales it by the ball's transform;
	/// with a uniform scale the ranking is the same as in the world. Only values under 1000 count.
	/// The strict &lt; keeps the earlier player on a tie, and the result is null when the list is
	/// empty or no player is selectable.
	/// </summary>
	private GameObject SearchPlayerNearBall(List<GameObject> arrayPlayers )
	{
		GameObject candidate=null;
		float minDistance=1000;

		foreach (GameObject go in arrayPlayers ) {
			if(!go.GetComponent<Player>().temporallyUnselectable)
			{
				Vector3 localDirectionToBall = Ball.transform.InverseTransformPoint(go.transform.position) ;
				float distanceTest = localDirectionToBall.magnitude;
		
				if( distanceTest < minDistance )
				{
					minDistance = distanceTest;
					candidate = go;
				}	
			}
		}

		return candidate;
	}
	
	/// <summary>
	/// Each matching player gets its own random x and z inside the corner area's box bounds and
	/// keeps its height.
	/// </summary>
	private void PutPlayersInCornerArea( List<GameObject> arrayPlayers, Player.TypePlayer type )
	{
		foreach( GameObject go in arrayPlayers  ) 
		{
			if( go.GetComponent<Player>().type == type )
			{
				float minX = areaCorner.GetComponent<BoxCollider>().bounds.min.x;
				float maxX = areaCorner.GetComponent<BoxCollider>().bounds.max.x;
				float minZ = areaCorner.GetComponent<BoxCollider>().bounds.min.z;
				float maxZ = areaCorner.GetComponent<BoxCollider>().bounds.max.z;
				
				float rX = Random.Range(minX, maxX);
				float rZ = Random.Range(minZ, maxZ);
		
				go.transform.position=new Vector3( rX, go.transform.position.y, rZ);
			}
		}
	}
	
	/// <summary>
	/// Treats the second top-level node as the team element, which holds when the file starts with
	/// an XML declaration. Colours are 0–255 values scaled to 0–1; for example, red="255" becomes
	/// 1.0. The file must list at most eight colours, and at least one for each material on the
	/// renderer, because material i takes colour i.
	/// </summary>
	public void SetTeamColorsToPlayer(GameObject _player,string _team,string number)
 	{	         	
			TextAsset xmlAsset =(TextAsset)Resources.Load("Teams/"+_team, typeof(TextAsset));
			
			XmlDocument doc =new XmlDocument();
	
			doc.Load(new StringReader(xmlAsset.text));
			
			Color[] teamColors = new Color[8];
			int i=0;		
			XmlNodeList _colors = doc.ChildNodes [1].SelectSingleNode ("colors").ChildNodes;
		
			foreach(XmlNode _color in _colors){					
				float r = float.Parse(_color.Attributes["red"].Value); 
				float g = float.Parse(_color.Attributes["green"].Value); 
				float b = float.Parse(_color.Attributes["blue"].Value); 
				 
				teamColors [i] = new Color (r / 255, g / 255, b / 255);
				i++;					
			}			
			
			Texture numberPlayer=(Texture2D)Resources.Load("Textures/Numbers/"+number,typeof(Texture));
			
			Material[] arrayMaterials = _player.GetComponentInChildren<SkinnedMeshRenderer> ().materials;
		
			i=0;
			foreach(Material material in arrayMaterials){
				
				material.SetColor("_Color",teamColors[i]);
				material.SetColor("_UnlitColor",teamColors[i]);
				material.SetTexture("_DetailMaskTex",numberPlayer);
				i++;
			}
	
			
	}
	
	/// <summary>
	/// A missing PlayerPrefs key makes each side fall back to a fixed default team file, regardless
	/// of the name passed in.
	/// </summary>
	private void LoadTeams (string _localTeam, string _visitTeam)
	{	
		TextAsset xmlAsset;

			if (PlayerPrefs.HasKey ("Local") == false) {
				xmlAsset = (TextAsset)Resources.Load ("Teams/EEUU", typeof(TextAsset));
			} else {
				xmlAsset = (TextAsset)Resources.Load ("Teams/" + _localTeam, typeof(TextAsset));
			}					
			
			

		
		XmlDocument doc = new XmlDocument ();
		
		doc.Load (new StringReader (xmlAsset.text));
	
		// A single counter i indexes the colours first and is then reset for the players.
		XmlNodeList _players = doc.ChildNodes [1].SelectSingleNode ("players").ChildNodes;
		int i = 0;
		
		
		XmlNodeList _colors = doc.ChildNodes [1].SelectSingleNode ("colors").ChildNodes;
		
		foreach (XmlNode _color in _colors) {					
			float r = float.Parse (_color.Attributes ["red"].Value); 
			float g = float.Parse (_color.Attributes ["green"].Value); 
			float b = float.Parse (_color.Attributes ["blue"].Value); 
				
			colorsTeamLocal [i] = new Color (r / 255, g / 255, b / 255);
			i++;					
		}

		i = 0;
		foreach (XmlNode _player in _players) {					
			string name = _player.Attributes ["name"].Value;
			string skin = _player.Attributes ["skin"].Value;
			float speed = float.Parse (_player.Attributes ["speed"].Value);
			string type = _player.Attributes ["type"].Value;
			
			GameObject player = null;
			
			// Entry 0 is passed through but ignored by ChoosePlayerSingle, so speeds and looks
			// start at the second entry.
			ChoosePlayerSingle (i, name, skin, type, ref player);


			if( i != 0)
				playersLocal[i-1].GetComponent<Player>().Speed = speed;

			i++;
	
			
			
		}
		
		
			// The visiting side repeats the same parse into colorsTeamVisit and playersVisit.
			if (PlayerPrefs.HasKey ("Visit") == false) {
				xmlAsset = (TextAsset)Resources.Load ("Teams/Germany", typeof(TextAsset));
			} else {
				xmlAsset = (TextAsset)Resources.Load ("Teams/" + _visitTeam, typeof(TextAsset));
			}			

		
		doc = new XmlDocument ();
		
		doc.Load (new StringReader (xmlAsset.text));
		
		_players = doc.ChildNodes [1].SelectSingleNode ("players").ChildNodes;
		i = 0;
		
		
		_colors = doc.ChildNodes [1].SelectSingleNode ("colors").ChildNodes;
		
		foreach (XmlNode _color in _colors) {					
			float r = float.Parse (_color.Attributes ["red"].Value); 
			float g = float.Parse (_color.Attributes ["green"].Value); 
			float b = float.Parse (_color.Attributes ["blue"].Value); 
				
			colorsTeamVisit [i] = new Color (r / 255, g / 255, b / 255);
			i++;					
		}
		
		i = 0;
		foreach (XmlNode _player in _players) {					
			string name = _player.Attributes ["name"].Value;
			string skin = _player.Attributes ["skin"].Value;
			float speed = float.Parse (_player.Attributes ["speed"].Value);
			string type = _player.Attributes ["type"].Value;
			
			GameObject player = null;
				
			ChooseopponentSingle (i, name, skin, type, ref player);
			
			if (i != 0)
				playersVisit [i - 1].Speed = speed;
			
			i++;
			
		}
	}

	/// <summary>
	/// Gives the first two materials the built-in "Specular" shader with a light grey colour, white
	/// highlights and zero shininess. The renderer must have at least two materials.
	/// </summary>
	private void ChangeMaterialMacOX(GameObject _go)
	{
		_go.GetComponentInChildren<SkinnedMeshRenderer> ().materials[0].shader= Shader.Find("Specular");
		_go.GetComponentInChildren<SkinnedMeshRenderer> ().materials[1].shader= Shader.Find("Specular");
		_go.GetComponentInChildren<SkinnedMeshRenderer> ().materials[0].SetColor("_Color",new Color(.8f,.8f,.8f));
		_go.GetComponentInChildren<SkinnedMeshRenderer> ().materials[0].SetColor("_SpecColor",new Color(1,1,1));
		_go.GetComponentInChildren<SkinnedMeshRenderer> ().materials[0].SetFloat("_Shininess",0);
		_go.GetComponentInChildren<SkinnedMeshRenderer> ().materials[1].SetColor("_Color",new Color(.8f,.8f,.8f));
		_go.GetComponentInChildren<SkinnedMeshRenderer> ().materials[1].SetColor("_SpecColor",new Color(1,1,1));
		_go.GetComponentInChildren<SkinnedMeshRenderer> ().materials[1].SetFloat("_Shininess",0);
	}

	/// <summary>
	/// For i ≥ 1, sets up playersLocal[i-1]. The skin attribute names the number texture under
	/// Textures/Numbers. A type other than Striker, Middler or Defender leaves the player's type
	/// unchanged.
	/// </summary>
	private void ChoosePlayerSingle (int i, string name, string skin, string type, ref GameObject player)
	{

		if (i != 0) {
			Texture numberPlayer=(Texture2D)Resources.Load("Textures/Numbers/"+skin,typeof(Texture));
			
			Material[] arrayMaterials = playersLocal[i-1].gameObject.GetComponentInChildren<SkinnedMeshRenderer> ().materials;
			
			int j=0;
			foreach(Material material in arrayMaterials){
				
				material.SetColor("_Color",colorsTeamLocal[j]);
				material.SetColor("_UnlitColor",colorsTeamLocal[j]);
				material.SetTexture("_DetailMaskTex",numberPlayer);
				j++;
			}
			
			if (type == "Striker") 
			{
				playersLocal[i-1].type=Player.TypePlayer.ATTACKER;
			}
			else if (type == "Middler") 
			{
				playersLocal[i-1].type=Player.TypePlayer.MIDDLER;
			}
			else if (type == "Defender") 
			{
				playersLocal[i-1].type=Player.TypePlayer.DEFENDER;
			}
			
			playersLocal[i-1].Name=name;
		}

	}

	/// <summary>
	/// The same setup for the visiting side, using colorsTeamVisit and playersVisit.
	/// </summary>
	private void ChooseopponentSingle (int i, string name, string skin, string type, ref GameObject player)
	{
		if (i != 0) {
			Texture numberPlayer=(Texture2D)Resources.Load("Textures/Numbers/"+skin,typeof(Texture));
			
			Material[] arrayMaterials = playersVisit[i-1].gameObject.GetComponentInChildren<SkinnedMeshRenderer> ().materials;
			
			int j=0;
			foreach(Material material in arrayMaterials){
				
				material.SetColor("_Color",colorsTeamVisit[j]);
				material.SetColor("_UnlitColor",colorsTeamVisit[j]);
				material.SetTexture("_DetailMaskTex",numberPlayer);
				j++;
			}
			
			if (type == "Striker") 
			{
				playersVisit[i-1].type=Player.TypePlayer.ATTACKER;
			}
			else if (type == "Middler") 
			{
				playersVisit[i-1].type=Player.TypePlayer.MIDDLER;
			}
			else if (type == "Defender") 
			{
				playersVisit[i-1].type=Player.TypePlayer.DEFENDER;
			}
			
			playersVisit[i-1].Name=name;
		}
	}
	
	/// <summary>
	/// Uses a scene object with the tag if there is one; otherwise it loads one of two layouts
	/// chosen by bFirstHalf == 2. Child i becomes player i's start and origin, so the layout may
	/// have at most 10 children and needs at least as many as there are players. The layout object
	/// is destroyed afterwards, even when it came from the scene.
	/// </summary>
	public void SetInitialPositions()
	{
		GameObject initialPosition= GameObject.FindGameObjectWithTag("InitialPlayersPositions");
		
		if(initialPosition == null)
		{
			if( bFirstHalf == 2 )
				initialPosition=Instantiate(Resources.Load("GroundPositions/Set1OppnentTeamPositions")) as GameObject;
			else
				initialPosition=Instantiate(Resources.Load("GroundPositions/Set1PlayerTeamPositions")) as GameObject;
		}
		
		Transform[] arrayTransform = new Transform[10];
		
		if( initialPosition != null )
		{
			for( int i=0; i < initialPosition.transform.childCount; i++)
			{
				arrayTransform[i]=initialPosition.transform.GetChild(i).gameObject.transform;
			}	
		}
		
		for( int i=0; i < players.Count ; i++ )
		{
			players[i].GetComponent<Player>().initialPosition = arrayTransform[i].gameObject.transform.position;
			players[i].GetComponent<Player>().originalPosition = arrayTransform[i].gameObject.transform.position;
		}
		
		Destroy(initialPosition);
	}

	/// <summary>
	/// Reads only two marker children, and the lines below read players[0] and players[1], so the
	/// list must hold exactly two players. players[0] becomes the receiver and players[1] the
	/// passer.
	/// </summary>
	public void SetKickOffPositions()
	{
		GameObject initialPosition= GameObject.FindGameObjectWithTag("KickOffPlayersPositions");
		
		if(initialPosition == null)
		{
			if( bFirstHalf == 2 )
				initialPosition=Instantiate(Resources.Load("GroundPositions/KickOffOppnentTeamPositions")) as GameObject;
			else
				initialPosition=Instantiate(Resources.Load("GroundPositions/KickOffPlayerTeamPositions")) as GameObject;
		}

		Transform[] arrayTransform = new Transform[2];
		
		if( initialPosition != null )
		{
			for( int i=0; i < 2; i++)
			{
				Debug.Log(initialPosition.transform.GetChild(i).gameObject.name);
				arrayTransform[i]=initialPosition.transform.GetChild(i).gameObject.transform;
			}	
		}
		
		for( int i=0; i < players.Count ; i++ )
		{
			players[i].gameObject.transform.position = arrayTransform[i].position;
			players[i].transform.LookAt(sphere.transform);
			players[i].GetComponent<Player>().SetState( Player.Player_State.PREPARE_TO_KICK_OFF );
		}
		
		passed = players[0].GetComponent<Player>();
		passer = players[1].GetComponent<Player>();
		
		Destroy(initialPosition);
	}
	
	/// <summary>
	/// Swaps the two goal-kick markers and turns each by 180 degrees. It cross-links them to the
	/// corner triggers and swaps the triggers' areas, goal transforms and area triggers. The corner
	/// tags are set to fixed values rather than swapped, so a second call moves everything back
	/// except the tags.
	/// </summary>
	public void setupTeamsAfterHalftimeGoalChange()
	{	
		//reset the goal keeper side
		Vector3 tempGoalPosition;
		tempGoalPosition = saquePorteria1.transform.position;
		saquePorteria1.transform.position = saquePorteria2.transform.position;
		saquePorteria2.transform.position = tempGoalPosition;
		saquePorteria1.transform.Rotate(new Vector3(0, 180, 0));
		saquePorteria2.transform.Rotate(new Vector3(0, 180, 0));
		
		cornerTrigger1.GetComponent<Corner_Script>().point_goalkick = saquePorteria2.transform;
		cornerTrigger2.GetComponent<Corner_Script>().point_goalkick = saquePorteria1.transform;
		
		GameObject cornerTemp;
		cornerTemp = cornerTrigger1.GetComponent<Corner_Script>().area;
		cornerTrigger1.GetComponent<Corner_Script>().area = cornerTrigger2.GetComponent<Corner_Script>().area;
		cornerTrigger2.GetComponent<Corner_Script>().area = cornerTemp;
		
		cornerTrigger1.tag = "Corner_opponent";
		cornerTrigger2.tag = "Corner_own";
		
		//reset the goal position
		Vector3 tempPosition;
		tempPosition = goalPosition1.transform.position;
		goalPosition1.transform.position = goalPosition2.transform.position;
		goalPosition2.transform.position = tempPosition;
		Vector3 tempRotation = goalPosition1.transform.eulerAngles;
		goalPosition1.transform.eulerAngles = goalPosition2.transform.eulerAngles;
		goalPosition2.transform.eulerAngles = tempRotation;
		
		//reset the opponent goal trigger area
		Vector3 tempAreaPosition;
		tempAreaPosition = areaTrigger1.transform.position;
		areaTrigger1.transform.position = areaTrigger2.transform.position;
		areaTrigger2.transform.position = tempAreaPosition;
	}
	
	private IEnumerator AssignBallAPlayer(string state)
	{
		yield return new WaitForSeconds(0.5f);
	}
	
	private bool CheckTimetoDoCorner()
	{
		return false;
	}

	public void SetTeam()
	{
		TextAsset xmlAsset= (TextAsset)Resources.Load("Teams/Brazil", typeof(TextAsset));
			
		XmlDocument doc = new XmlDocument();
	
		doc.Load(new StringReader(xmlAsset.text));
	
		Color[] teamColors = new Color[8];
		int i=0;		
		XmlNodeList  _colors = doc.ChildNodes [1].SelectSingleNode ("colors").ChildNodes;
	
		foreach(XmlNode _color in _colors){		
			float r = float.Parse(_color.Attributes["red"].Value); 
			float g = float.Parse(_color.Attributes["green"].Value); 
			float b = float.Parse(_color.Attributes["blue"].Value); 					
			_color.Attributes["blue"].InnerText = "555";
			  
			teamColors[i]=new Color(r/255,g/255,b/255);
			i++;
					
		}			
		
	}

	/// <summary>
	/// Clearing the flag before spawning the summary means repeat calls copy the scores but open
	/// only one menu.
	/// </summary>
	public void PlayHalfTimeAnimation()
	{
		// to stop recording on ball position reaching 0;
		ReplayManager.stopRecording();

		GameStatsScript.ownTeamGoals = score_local;
		GameStatsScript.otherTeamGoals = score_visiting;

		if (GameConstants.isHalfTimeAnimationRunning)
		{
			GameConstants.isHalfTimeAnimationRunning = false;
			Instantiate (Resources.Load ("Menus/SummaryMenu"));
		}
	}

	/// <summary>
	/// Decides the winner from the final scores. On a win with at least 10 achievements, the
	/// upgrade counter is decremented; for example, going from 1 to 0 raises the player level and
	/// refills the counter to 5. A loss stores 0 under the consecutive-wins key.
	/// </summary>
	private void gamefinished ()
	{

		ReplayManager.stopRecording ();

		showHudMenu ("Time End");

		SoundEffectManager.instance.stopFinalTimeSound ();
		
		if (score_local > score_visiting) {
			
			GameConstants.winner = GameConstants.Winner.PLAYER;
			ControllerScript.recordAMatchWon ();

			if(AchievementManager.getTotalNumberOfAchievementsUnlocked () >= 10)
			{
				GameConstants.matchesNeedToUpgradeLevel--;
				if(GameConstants.matchesNeedToUpgradeLevel == 0)
				{
					GameConstants.matchesNeedToUpgradeLevel = 5;
					AchievementManager.SavePlayerLevel(AchievementManager.getPlayerLevel()+1);
				}
			}

		} else if (score_local < score_visiting) {
			
			GameConstants.winner = GameConstants.Winner.AI;
			PlayerPrefs.SetInt ("ContinounsMatchedWon", 0);

		} else {
			GameConstants.winner = GameConstants.Winner.DRAW;
		}
		

		GameStatsScript.ownTeamGoals = score_local;
		GameStatsScript.otherTeamGoals = score_visiting;
		
		// BREAK_TIME then keeps players walking out on each frame in which the countdown is
		// negative. The summary opens by name after 2 seconds, so the string must match the method
		// name.
		state = InGameState.BREAK_TIME;
		sphere.owner = null;
		
		sphere.transform.position = center.position;
		Camera.main.gameObject.GetComponent<Camera_Script> ().targetOffsetPos = new Vector3 (18, 3.12f, 0);
		
		Invoke ("displayMatchEndMenu", 2f);
	}
	
	
	/// <summary>
	/// Removes the HUD first, so that only the summary menu remains on screen.
	/// </summary>
	private void displayMatchEndMenu ()
	{
		Destroy (GameObject.FindGameObjectWithTag ("HUD"));
		
		Instantiate (Resources.Load ("Menus/SummaryMenu"));
	}

	/// <summary>
	/// Lines players up leftward from centre, 2 units apart and starting 10 units left: player 0 at
	/// 10, player 1 at 12, player 2 at 14. Rotate adds 90 degrees to the current facing, so a
	/// second call turns them 180 degrees.
	/// </summary>
	private void SetStartPositions() {

		for (int i=0; i < players.Count; i++) {
			players [i].GetComponent<Player> ().transform.position = center.position + (Vector3.left * 10) + (Vector3.left * 2 * i);
			players [i].GetComponent<Player> ().transform.Rotate (0, 90, 0);
		}

	}

	/// <summary>
	/// Needs an object tagged HudButtonListener in the scene to show the notification.
	/// </summary>
	private void showHudMenu(string text)
	{
		GameObject.FindGameObjectWithTag("HudButtonListener").GetComponent<HudButtonListener>().showNotificationLabelForText(text,1);
	}
	#endregion
}
