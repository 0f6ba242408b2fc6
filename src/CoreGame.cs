/*
 * Runs one football match scene. Awake reads difficulty and team choices from PlayerPrefs, picks
 * the pitch texture and gathers both squads by tag; Start dresses the kits and places both sides
 * from position-marker prefabs; Update then drives the match through the InGameState machine. The
 * state changes from outside through SetState as well as inside Update. Each set piece moves one
 * step per tick through its chasing, doing and done states, then hands its taker back to automatic
 * movement. Set pieces share candidateToThrowIn, target_throw_in, whoLastTouched and the ball in
 * sphere, so only one can be in progress at a time. Half time swaps ends through
 * setupTeamsAfterHalftimeGoalChange, and full time records the result, stats and level progress
 * before a summary menu is spawned.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class CoreGame : MonoBehaviour
{
    /// <summary>
    /// The match phases that Update switches on. A corner runs CORNER, CORNER_CHASING,
    /// CORNER_DOING, CORNER_DOING_2 and CORNER_DONE, a throw-in runs THROW_IN through
    /// THROW_IN_DONE, and each of these sequences ends back in PLAYING.
    /// </summary>
    public enum InGameState
    {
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
        GAME_OVER
    }
	
	/// <summary>
	/// Chosen in Awake by matching the "LevelOfDifficulty" preference against "Easy", "Medium" and
	/// "Hard".
	/// </summary>
	public enum LevelOfDifficulty{
		EASY,
		MEDIUM,
		HARD
	}

    public GameObject gameplayHud;
    public GameObject goalHud;

    public enum eKindCompetition
    {
        FRIENDLY,
        ONLINE
    }

    public enum player_config
    {
        C3_4_3,
        C4_1_5,
        C4_3_3
    }

    /// <summary>
    /// Static, so one value is shared by every CoreGame and survives scene loads within the same
    /// run.
    /// </summary>
    public static player_config configState = player_config.C3_4_3;

    public Player[] playersLocal;
    public Player[] playersVisit;

    /// <summary>
    /// Four entries, lined up by index with the four shirt numbers in onlineNumbers.
    /// </summary>
    public Player.TypePlayer[] onlineTypePlayers = { Player.TypePlayer.ATTACKER, Player.TypePlayer.DEFENDER, Player.TypePlayer.MIDDLER, Player.TypePlayer.MIDDLER };
    public string[] onlineNumbers = { "2", "3", "4", "9" };
    public Vector3[] onlinePostionPlayers;

    public Material localTeam;
    public int goalAttempts;

    public bool sideTrigger = false; //si lateral player or other player
    public bool ballTransformToHand = false; //enable ball follow hand
    private bool playState = false; //enable/disable start to kickoff a ball   

    //kickoff
	private InGameState state = InGameState.PLAYING;
	/// <summary>
	/// Countdown for the GOAL state before the next kick-off. It drains at 0.6 times real time, so
	/// the default 4 seconds lasts about 6.7 seconds, and it is put back to 4 each time it runs
	/// out.
	/// </summary>
	private float timeToKickOff = 4.0f;
    private float kickTime = 0.0f;



    private Camera_Script cameraScript;

    //Public Variables
    public LevelOfDifficulty difficulty = LevelOfDifficulty.MEDIUM;

    /// <summary>
    /// Read by SetInitialPositions to choose the opponents' marker prefab; the values 1, 2 and any
    /// other value all load the same prefab.
    /// </summary>
    private int opponentLineUp = 1;
    public bool isHalfTime = false;

    public bool gameOver = false; // Wheter game is over or not

    //Public Variables
    public float playerDeadTime;
    public bool playerDead = false;

    public Material groundTexture;
    /// <summary>
    /// Set by SetGroundTexture to a number from 1 to 4 that becomes the suffix of the
    /// "GroundTextures/ground" resource name.
    /// </summary>
    private int groundTextureNumber = 0;

    //Public Variables
    public Material visitTeam;
    /// <summary>
    /// Records which side scored last. PREPARE_TO_KICK_OFF gives the ball to the local team when
    /// scoredbyvisiting is set and to the opponents when scoredbylocal is set, so the declared
    /// defaults make the local team kick off first. If both are true, both takers are placed and
    /// the opponents end up owning the ball, because their block runs second.
    /// </summary>
    [HideInInspector]
    public bool scoredbylocal = false;
    [HideInInspector]
    public bool scoredbyvisiting = true;

    //Constants
    private readonly Color[] colorsTeamLocal = new Color[8];
    /// <summary>
    /// Eight slots per team, filled by LoadTeams from the team XML's colors list and read per
    /// material by the Choose methods. A colors list or material array longer than eight throws
    /// IndexOutOfRangeException.
    /// </summary>
    private readonly Color[] colorsTeamVisit = new Color[8];

    public List<GameObject> players;
    public List<GameObject> opponents;
    public GameObject goalKeeper;

    public GameObject lastTouched;
    /// <summary>
    /// Gates the whole state machine. Update subtracts the frame time every tick and runs the
    /// switch only while this value is negative, so setting it to a positive number pauses every
    /// state transition for that many seconds.
    /// </summary>
    public float timeToChangeState;
    public Ball Ball;
    public Transform center;
    public bool isGoalScored;
    public bool hasSkippedCelebration;
    private GameObject whoLastTouched;
    public GameObject areaCorner;

    public Transform goal_kick;
    public Transform goal_kick_own;
    public Transform goal_kick_opponent;
    public GameObject cornerTrigger;
    public Transform cornerSource;
    public Ball sphere;
    public GameObject candidateToThrowIn;
    public Vector3 target_throw_in;
    /// <summary>
    /// Holds one coordinate of the aim target from the moment a set piece starts; THROW_IN_CHASING
    /// clamps the aimed z to within 2 units of it.
    /// </summary>
    private float target_throw_in_z_value;
    private float timeToStartCorner;
    /// <summary>
    /// Delays in seconds: 0.1 before a computer throw-in, 2.1 before a computer corner, and 0.1
    /// before the corner kick animation starts. Each one is restored to its starting value when it
    /// expires, so the next set piece waits the same time.
    /// </summary>
    private float timeToSaqueopponent = 0.1f;
    private float timeToSaqueopponentCorner = 2.1f;
    private float timeToCornerKick = 0.1f;

    public GameObject goalKeeperOwn;
    public GameObject goalKeeperOpponent;
    public SkinnedMeshRenderer ownGoalieMesh;
    public SkinnedMeshRenderer opponentGoalieMesh;

    /// <summary>
    /// Touchline spot for throw-ins; the taker is moved to its x and z and held there while aiming.
    /// </summary>
    public Vector3 positionSide;

    public CoreGame inGame;

    /// <summary>
    /// The kick-off pairs, picked by SetKickOffPositions from the first active members of each
    /// squad and placed by the PREPARE_TO_KICK_OFF state.
    /// </summary>
    public Player passer, passed, passer_opponent, passed_opponent;

    //Throw In

    public GameObject lastCandidate;

    public GameObject goalPosition1, goalPosition2;
    public GameObject saquePorteria1, saquePorteria2;
    public GameObject cornerTrigger1, cornerTrigger2;
    public GameObject goalTrigger1, goalTrigger2;
    public GameObject areaTrigger1, areaTrigger2;

    public int score_local;
    public int score_visiting;

    public ScorerTimeHUD scorerTime; // Quién marca a tiempo?
    GameObject crowd;

    /// <summary>
    /// 0 in the first half, 1 once gameTime passes 44, and 2 from the half-time break on.
    /// SetInitialPositions and SetKickOffPositions load the swapped marker prefabs when it is 2.
    /// </summary>
    public int bFirstHalf; // Equipos Primera Mitad
    /// <summary>
    /// Static and reset to 0 in Start; the PLAYING state compares it against 44, 14 and 90 to
    /// trigger half time and full time.
    /// </summary>
    public static int gameTime; // Tiempo de la partida

    public eKindCompetition kindCompetition;

    public UILabel passButtonHUDLabel;
    public UISprite passButtonHUDSprite;

    public UnityEngine.UI.Image spriteShieldLocal;
    public UnityEngine.UI.Image spriteShieldVisit;
    public AudioClip finalSound;
    private bool playedFinalSound;

    public Material opponentPlayerShirt;
    public Material opponentPlayerShoe;
    public Material opponentPlayerSkin;

    public Material playerShirt;
    public Material playerSkin;
    public Material playerShoes;

    /// <summary>
    /// Runs before Start. It picks the pitch texture, resolves difficulty, collects both squads by
    /// tag and clears the match stats. The ONLINE check starts loading the main menu, but nothing
    /// returns early, so the rest of Awake still runs.
    /// </summary>
    void Awake()
    {
        SetGroundTexture();

        if (kindCompetition == eKindCompetition.ONLINE)
        {
            Application.LoadLevel("MainMenu");
        }

        // A missing preference is stored as "Easy" first, so a first run plays on EASY. Any other
        // unknown string leaves difficulty at its current value.
        if (!PlayerPrefs.HasKey("LevelOfDifficulty")) PlayerPrefs.SetString("LevelOfDifficulty", "Easy");
		string difficultyString = PlayerPrefs.GetString("LevelOfDifficulty");

		if(difficultyString == "Easy"){
			difficulty = LevelOfDifficulty.EASY;
		}
		else if(difficultyString == "Medium"){		
			difficulty = LevelOfDifficulty.MEDIUM;
		}
		else if(difficultyString == "Hard"){		
			difficulty = LevelOfDifficulty.HARD;
		}

        string _localTeam = PlayerPrefs.GetString("Local");
        string _visitTeam = PlayerPrefs.GetString("Visit");

        // The fallback names apply only when both preferences are empty; if just one is set, the
        // other stays empty.
        if (_localTeam == string.Empty && _visitTeam == string.Empty)
        {
            _localTeam = "EEUU";
            _visitTeam = "Germany";
        }

        // These lists are the squads that every state and position method iterates, so an object
        // takes part only if it carries the "PlayerTeam1" or "OponentTeam" tag when Awake runs.
        players = new List<GameObject>(GameObject.FindGameObjectsWithTag("PlayerTeam1"));
        opponents = new List<GameObject>(GameObject.FindGameObjectsWithTag("OponentTeam"));

        //if the game is in training mode then don't change the soccer mates attribute
        if (PlayerPrefs.GetString("KindCompetition") != "Training" && PlayerPrefs.GetString("KindCompetition") != "Online")
        {
        }
        else
        {
            // For online matches, the stored team names are overwritten with player-slot names.
            if (PlayerPrefs.GetString("KindCompetition") == "Online")
            {
                PlayerPrefs.SetString("Local", "Player_1");
                PlayerPrefs.SetString("Visit", "Player_2");
            }
        }

        timeToChangeTimeMatch = 1.0f;

        // Resetting here makes the goals, corners and deaths counted in GameStatsScript start from
        // zero for each match.
        GameStatsScript.resetStatsData();
    }

    /// <summary>
    /// Waits a tenth of a second, then loads the named scene; PLAYING uses it to return to the main
    /// menu after the score is saved.
    /// </summary>
    IEnumerator LoadScene(string _name)
    {
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel(_name);
    }

    void Nothing() { }

    /// <summary>
    /// Undoes the goal presentation. It clears each player's celebCompleted flag, re-enables the
    /// ball's collider and both goalkeepers with their meshes, and outside training swaps the goal
    /// HUD back for the gameplay HUD. PREPARE_TO_KICK_OFF calls it on every tick, so it has to stay
    /// repeatable. It needs the goalie mesh fields that Start fills in.
    /// </summary>
    void enablePlayer_BallAfterGoal()
    {
        foreach (GameObject player in players)
        {
            player.GetComponent<Player>().celebCompleted = false;
        }

        foreach (GameObject opponent in opponents)
        {
            opponent.GetComponent<Player>().celebCompleted = false;
        }

        Ball.gameObject.GetComponent<SphereCollider>().enabled = true;
        isGoalScored = false;

        goalKeeperOwn.SetActive(true);
        goalKeeperOpponent.SetActive(true);

        ownGoalieMesh.enabled = true;
        opponentGoalieMesh.enabled = true;

        if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
        {
            goalHud.SetActive(false);
            gameplayHud.SetActive(true);
        }
    }

    /// <summary>
    /// In map mode, the level number picks the texture by the first divisor that fits, tested from
    /// 4 down. Level 8 gives 4, 6 gives 3, 10 gives 2 and 7 gives 1, since every integer is
    /// divisible by 1. Level 12 gives 4 because the test for 4 comes first. Other modes pick at
    /// random.
    /// </summary>
    void SetGroundTexture()
    {
        if( GameModeManager.mode == GameModeManager.GameMode.MAP )
        {
            if( GameConstants.MapLevelNo % 4 == 0 )
            {
                groundTextureNumber = 4;
            }
            else if( GameConstants.MapLevelNo % 3 == 0 )
            {
                groundTextureNumber = 3;
            }
            else if( GameConstants.MapLevelNo % 2 == 0 )
            {
                groundTextureNumber = 2;
            }
            else if( GameConstants.MapLevelNo % 1 == 0 )
            {
                groundTextureNumber = 1;
            }
        }
        else
        {
            // The int overload of Random.Range excludes its upper bound, so this yields 1 to 4.
            groundTextureNumber = UnityEngine.Random.Range( 1 , 5 );
        }

        // The texture is written onto the shared groundTexture material, so every renderer using
        // that material changes.
        groundTexture.mainTexture = Resources.Load( "GroundTextures/ground" + groundTextureNumber )as Texture2D;
    }

    /// <summary>
    /// Resets the match clock and half, switches from menu audio to match audio, and loads the
    /// custom kits in map mode. It then sets the state to PREPARE_TO_KICK_OFF and places both
    /// squads, so the first tick that passes the gate sets up the kick-off. The keeper meshes are
    /// looked up last for enablePlayer_BallAfterGoal to toggle.
    /// </summary>
    void Start()
    {
        isHalfTime = false;
        opponentLineUp = 1;
        cameraScript = Camera.main.gameObject.GetComponent<Camera_Script>();
      

        SoundEffectManager.instance.stopMenuBackgroundSound();
        SoundEffectManager.instance.playMatchBackgroundSound();
        SoundEffectManager.instance.playWhislteSound();

        string kind = PlayerPrefs.GetString("KindCompetition");

        // Only "Friendly" changes kindCompetition here; any other value keeps the one already set.
        if (kind == "Friendly")
        {
            kindCompetition = eKindCompetition.FRIENDLY;
            PlayerPrefs.SetString("NeverPlayed", "Yes");
        }
        

        bFirstHalf = 0;
        gameTime = 0;

        // Either mode flag set to MAP is enough to load the custom kits.
        if (GameModeManager.mode == GameModeManager.GameMode.MAP || GameConstants.mode == GameConstants.GameMode.MAP )
        {
            SetTeamUniform();
        }
 
        state = InGameState.PREPARE_TO_KICK_OFF;
        SetInitialPositions();
        SetKickOffPositions();
        GameConstants.recordAMatchPlay();

        // Goal kicks go to this keeper unless goalKeeper is reassigned. GOAL_KICK falls back to
        // the nearer keeper only when this is null.
        goalKeeper = goalKeeperOwn;
        ownGoalieMesh = goalKeeperOwn.GetComponentInChildren<SkinnedMeshRenderer>();                   // getting the goalkeeper's skinned mesh renderer, so we can disable it later
        opponentGoalieMesh = goalKeeperOpponent.GetComponentInChildren<SkinnedMeshRenderer>();         // getting the goalkeeper's skinned mesh renderer, so we can disable it later
    }
    
    /// <summary>
    /// Plays finalSound on this object's AudioSource in a loop. The ten-second wait ends the
    /// coroutine without stopping the clip.
    /// </summary>
    IEnumerator PlayFinalSound(){
        gameObject.GetComponent<AudioSource>().clip = finalSound;
        gameObject.GetComponent<AudioSource>().loop = true;
        gameObject.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(10f);
    }
    
    /// <summary>
    /// Returns false for every keeper, so the GOAL state sends each existing keeper back to its
    /// origin.
    /// </summary>
    public bool CheckIfGKisFlying(GoalKeeper gk) {
            return false;
    }
    
    /// <summary>
    /// SetState applies the new state at once, with no check of the current one, so outside callers
    /// can interrupt any set piece.
    /// </summary>
    public InGameState GetState() { return state; }
    public void SetState(InGameState _state) { state = _state; }

    /// <summary>
    /// In the PLAYING state this counts down from 1 second and is rewound to 1 whenever it drops
    /// below zero.
    /// </summary>
    private float timeToChangeTimeMatch
    {
        get;
        set;
    }

    // Update is called once per frame
    void Update()
    {
		// The pass button shows "PassButton" while a local player owns the ball and "Slide"
		// otherwise, including when nobody owns it. After that, the state machine runs only while
		// the timeToChangeState gate is negative. Most set-piece states do one step and move on,
		// so a corner takes at least five ticks from CORNER back to PLAYING.
		if (sphere.owner != null && sphere.owner.gameObject.tag == "PlayerTeam1")
        {
			if (GameObject.FindGameObjectWithTag ("HUD") != null) {
				passButtonHUDSprite.spriteName = "PassButton";

				Localization.LoadAndSelect(Localization.language);
			}
		}
		else
		{

			if (GameObject.FindGameObjectWithTag ("HUD") != null) {
				passButtonHUDSprite.spriteName = "Slide";

				Localization.LoadAndSelect(Localization.language);
			}

		}
        // Once below zero the value keeps falling, so the gate stays open until some code raises
        // it again.
        timeToChangeState -= Time.deltaTime;

        if (timeToChangeState < 0.0f)
        {
            switch (state)
            {
                case InGameState.TRAINING:
                    break;
                case InGameState.TRAINING_FINISH:
                    break;
                case InGameState.PLAYING:
				
			    	timeToChangeTimeMatch -= Time.deltaTime;

                    if (timeToChangeTimeMatch < 0.0f)
                    {
                        //TIME				
                        timeToChangeTimeMatch = 1.0f;
                    }

				    // The 80-minute cue plays once per match, guarded by playedFinalSound, and
				    // only when sound is switched on.
				    if (scorerTime.minutes > 80f && !playedFinalSound && ControllerScript.isSoundOn())
				    {
                        playedFinalSound = true;
						SoundEffectManager.instance.playFinalTimeSound();
				    }
				
				    // A friendly or online match that passes 90 on the scorer clock while
				    // bFirstHalf is still 0 stores the score in PlayerPrefs and loads the main
				    // menu after 0.1 seconds.
				    if (scorerTime.minutes > 90f && bFirstHalf == 0)
				    {
					    if (kindCompetition == eKindCompetition.FRIENDLY || kindCompetition == eKindCompetition.ONLINE)
					    {
						    PlayerPrefs.SetInt("ScoreLocal", score_local);
						    PlayerPrefs.SetInt("ScoreVisit", score_visiting);
						
						    StartCoroutine(LoadScene("MainMenu"));
					    }
				    }
				
				    // bFirstHalf moves from 0 to 1 here, and from 1 to 2 in the next check, which
				    // also starts the break.
				    if (gameTime > 44 && bFirstHalf == 0)
				    {
					    bFirstHalf = 1;
				    }
				
				    // Half time: whistle, BREAK_TIME, camera back to its normal offset and a "Half
				    // Time" notice. PlayHalfTimeAnimation is invoked two seconds later and acts
				    // only while isHalfTimeAnimationRunning is still true.
				    if (gameTime > 14 && bFirstHalf == 1)
				    {
                        bFirstHalf = 2;
                        SoundEffectManager.instance.playWhislteSound();
                        state = InGameState.BREAK_TIME;
                        cameraScript.targetOffsetPos = cameraScript.normalOffset;
                        showHudMenu("Half Time");
                        GameConstants.isHalfTimeAnimationRunning = true;
                        Invoke("PlayHalfTimeAnimation", 2);
                    }
				
				    if (gameTime >=85 && bFirstHalf == 2){

				    }
				    // shouldDisplaySummary is cleared first, so gamefinished runs once even though
				    // this check is reached every tick. gamefinished also moves the state from
				    // PLAYING to BREAK_TIME.
				    if (gameTime >=90 && shouldDisplaySummary && bFirstHalf == 2)
				    {
					    shouldDisplaySummary = false;
					    PlayerPrefs.SetInt ("ScoreLocal", score_local);
					    PlayerPrefs.SetInt ("ScoreVisit", score_visiting);
					    sphere.transform.position = center.position;
					    gamefinished ();
				    }

                    break;
                case InGameState.PRE_GOAL:

                    if (scoredbyvisiting)
                    {
                    }

                    if (scoredbylocal)
                    {
                    }

                    // Online matches skip the celebration poses and go straight to GOAL.
                    if (kindCompetition != eKindCompetition.ONLINE)
                    {
                        foreach (GameObject player in players)
                        {
                            player.GetComponent<Animation>().Play("rest1");
							// After a local goal, every local player celebrates except the last
							// ball owner, who does a victory run. After an opponent goal, every
							// local player is sad. Opponents mirror this: sad on a local goal,
							// celebrating otherwise.
							if (scoredbylocal && player != Ball.lastBallOwner) {
								player.GetComponent<Player>().SetState (Player.Player_State.CELEBRATION);
							} else if(scoredbylocal && player == Ball.lastBallOwner && Ball.lastBallOwner.tag.Equals("PlayerTeam1")) {
								Ball.lastBallOwner.GetComponent<Player> ().SetState (Player.Player_State.VICTORY_RUN);
							} else {
								player.GetComponent<Player>().SetState(Player.Player_State.SAD);
							}
                        }

                        foreach (GameObject opponent in opponents)
                        {
                            opponent.GetComponent<Animation>().Play("rest1");
							if (scoredbylocal)
								opponent.GetComponent<Player> ().SetState (Player.Player_State.SAD);
							else {
								opponent.GetComponent<Player> ().SetState (Player.Player_State.CELEBRATION);
							}
                        }
                    }

                    // PRE_GOAL lasts a single tick; the poses set above carry on into GOAL.
                    state = InGameState.GOAL;
                    break;
                case InGameState.GOAL:
                    if (kindCompetition == eKindCompetition.ONLINE)
                    {
                    }
                    else
                    {
                        // Both keepers are sent back on every tick while GOAL lasts; the null
                        // checks skip a keeper object that is missing.
                        if (goalKeeperOpponent) { if(!CheckIfGKisFlying(goalKeeperOpponent.GetComponent<GoalKeeper>())) { goalKeeperOpponent.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.GO_ORIGIN_GOALKEEPER); } }
                        if ((goalKeeperOwn)) {if(!CheckIfGKisFlying(goalKeeperOwn.GetComponent<GoalKeeper>())) { goalKeeperOwn.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.GO_ORIGIN_GOALKEEPER); } }
                    }

                    // When the countdown expires, both squads are repositioned and the state moves
                    // to PREPARE_TO_KICK_OFF, where the side that conceded gets the ball.
                    timeToKickOff -= Time.deltaTime * 0.6f;

                    if (timeToKickOff < 0.0f)
                    {
                        timeToKickOff = 4.0f;
                        state = InGameState.PREPARE_TO_KICK_OFF;
                        SetInitialPositions();
                        SetKickOffPositions();
                    }
                    break;
                case InGameState.KICK_OFF:
                    // Players still in PASSING are left alone so the kick-off pass can finish.
                    // Everyone else switches to automatic movement, both keepers rest, and ball
                    // drag is set to 0.5 before play resumes.
                    foreach (GameObject player in players)
                    {
                        if (player.GetComponent<Player>().GetState() != Player.Player_State.PASSING)
                        {
                            player.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
                        }
                    }
                    foreach (GameObject opponent in opponents)
                    {
                        if (opponent.GetComponent<Player>().GetState() != Player.Player_State.PASSING)
                        {
                            opponent.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
                        }
                    }

                    goalKeeperOwn.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.RESTING);
                    goalKeeperOpponent.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.RESTING);

                    sphere.gameObject.GetComponent<Rigidbody>().drag = 0.5f;
                    state = InGameState.PLAYING;
                    break;

                // Runs every tick while the state stays here, until the kick-off taker
                // (Player) moves the state on to KICK_OFF.
                case InGameState.PREPARE_TO_KICK_OFF:
                    // Because this block repeats on every tick, the keepers are snapped back to
                    // initial_Position, everyone is held in RESTING, and the ball stays 1.8 units
                    // right of the centre spot until the taker changes the state.
                    enablePlayer_BallAfterGoal();
                    SoundEffectManager.instance.stopGoalSound();
                    goalKeeperOwn.GetComponent<GoalKeeper>().gameObject.transform.position = goalKeeperOwn.GetComponent<GoalKeeper>().initial_Position;
                    goalKeeperOpponent.GetComponent<GoalKeeper>().gameObject.transform.position = goalKeeperOpponent.GetComponent<GoalKeeper>().initial_Position;

                    goalKeeperOwn.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.RESTING);
                    goalKeeperOpponent.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.RESTING);

                    foreach (GameObject player in players)
                    {
                        player.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                    }
                    foreach (GameObject opponent in opponents)
                    {
                        opponent.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                    }

                    sphere.gameObject.transform.position = center.position + Vector3.right * 1.8f;

                    if (scoredbyvisiting)
                    {
                        // The local taker stands 0.5 units right of the ball and faces it, so its
                        // forward points left. The receiver goes 4 units along that forward and
                        // ends up 3.5 units left of the ball, facing back towards it. The opponent
                        // pair below uses 5 units, which puts its receiver 4.5 units left.
                        passer.gameObject.transform.position = sphere.gameObject.transform.position + Vector3.right * 0.5f;
						passer.gameObject.transform.LookAt (sphere.gameObject.transform.position);
                        passed.gameObject.transform.position = passer.gameObject.transform.position + passer.transform.forward * 4f;
					    passed.gameObject.transform.LookAt (sphere.gameObject.transform.position);
                        passer.SetState(Player.Player_State.KICK_OFFER);
                        sphere.owner = passer.gameObject;
                    }
                    if (scoredbylocal)
                    {
                        passer_opponent.gameObject.transform.position = sphere.gameObject.transform.position + Vector3.right * 0.5f;
						passer_opponent.gameObject.transform.LookAt (sphere.gameObject.transform.position);
                        passed_opponent.gameObject.transform.position = passer_opponent.gameObject.transform.position + passer_opponent.transform.forward * 5f;
						passed_opponent.gameObject.transform.LookAt (sphere.gameObject.transform.position);
                        passer_opponent.SetState(Player.Player_State.KICK_OFFER);
                        sphere.owner = passer_opponent.gameObject;
                    }

					// Ball physics are switched back on here, since a corner or goal kick may have
					// left the ball kinematic.
					sphere.BallRigidbody.isKinematic = false;
                    break;
                case InGameState.CORNER:
                    // A goalkeeper that touched the ball last has its tag rewritten to its team's
                    // outfield tag (the opponent keeper only outside training). The object keeps
                    // that tag after the corner.
                    whoLastTouched = lastTouched;

                    if (whoLastTouched.tag == "GoalKeeper_opponent" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                    {
                        whoLastTouched.tag = "OponentTeam";
                    }

                    if (whoLastTouched.tag == "GoalKeeper")
                    {
                        whoLastTouched.tag = "PlayerTeam1";
                    }

                    // If the trigger is tagged Corner_opponent and the local side touched last, or
                    // Corner_own and the opponents touched last, the state becomes GOAL_KICK
                    // instead. The break leaves the switch, so the goal kick starts on a later
                    // tick.
                    if (cornerTrigger.tag == "Corner_opponent" && whoLastTouched.tag == "PlayerTeam1")
                    {
                        state = InGameState.GOAL_KICK;
                        break;
                    }
                    else if (cornerTrigger.tag == "Corner_own" && whoLastTouched.tag == "OponentTeam")
                    {
                        state = InGameState.GOAL_KICK;
                        break;
                    }
                    else
                    {
                        foreach (GameObject player in players)
                        {
                            player.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                        }

                        foreach (GameObject opponent in opponents)
                        {
                            opponent.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                        }

                        sphere.owner = null;

                        // The corner goes to the side that did not touch the ball last: the
                        // opponents when a local player touched it outside training, and the local
                        // team otherwise, which covers every training corner. The taker is the
                        // nearest eligible player to the ball.
                        if (whoLastTouched.tag == "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                            candidateToThrowIn = SearchPlayerNearBall(opponents);
                        else
                            candidateToThrowIn = SearchPlayerNearBall(players);

                        candidateToThrowIn.transform.position = new Vector3(cornerSource.position.x, candidateToThrowIn.transform.position.y, cornerSource.position.z);

                        // The opponent taker is made unselectable for one second before the next
                        // search. SearchPlayerNearBall(opponents) therefore skips it, and the
                        // taker turns to the nearest team-mate rather than itself.
                        if (whoLastTouched.tag == "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                        {
                            candidateToThrowIn.GetComponent<Player>().temporallyUnselectable = true;
                            candidateToThrowIn.GetComponent<Player>().timeToBeSelectable = 1.0f;
                            candidateToThrowIn.transform.LookAt(SearchPlayerNearBall(opponents).transform.position);
                            GameStatsScript.otherTeamCorner += 1;
                        }
                        else
                        {
                            candidateToThrowIn.transform.LookAt (center);
                            GameStatsScript.ownTeamCorner += 1;
                        }
						// fHorizontal becomes degrees of turn; for example, an input of 0.5 turns
						// the taker 5 degrees about its vertical axis.
						candidateToThrowIn.transform.Rotate(0f, sphere.fHorizontal*10f, 0f);

                        candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.CORNER_KICK);
                        // The ball is made kinematic and pinned 0.18 units high at the corner
                        // spot. The aim target starts one unit in front of the taker.
                        sphere.BallRigidbody.isKinematic = true;
                        sphere.gameObject.transform.position = cornerSource.position;
                        target_throw_in = candidateToThrowIn.transform.position + candidateToThrowIn.transform.forward;
                        sphere.gameObject.transform.position = new Vector3(sphere.gameObject.transform.position.x, 0.18f, sphere.gameObject.transform.position.z);
                        target_throw_in_z_value = target_throw_in.x;
                        candidateToThrowIn.GetComponent<Animation>().Play("rest1");
                        timeToStartCorner = Time.time;
                        state = InGameState.CORNER_CHASING;
                        break;
                    }

                case InGameState.CORNER_CHASING:
                    // While aiming, the taker faces the target and the ball stays kinematic on
                    // every tick.
                    candidateToThrowIn.transform.LookAt(target_throw_in);
                    candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.CORNER_KICK);
                    sphere.BallRigidbody.isKinematic = true;


                    // Only a user-taken corner reads the input and waits for the pass button.
                    if (whoLastTouched.tag != "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                    {
                        // For a user-taken corner, the target slides along the camera's right axis
                        // by a tenth of fHorizontal each tick, for example 0.1 units per tick at
                        // full input of 1, with no clamp. The pass button moves the corner on to
                        // CORNER_DOING.
                        passButtonHUDLabel.text = "CORNER";
                        sphere.gameObject.transform.position = new Vector3(sphere.gameObject.transform.position.x, 0.18f, sphere.gameObject.transform.position.z);
                        target_throw_in += Camera.main.transform.right * (sphere.fHorizontal / 10f);

                        if (sphere.bPassButton)
                        {

                            state = InGameState.CORNER_DOING;

                        }
                        else
                        {

                        }

                    }

                    else
                    {
                        sphere.gameObject.transform.position = new Vector3(sphere.gameObject.transform.position.x, 0.18f, sphere.gameObject.transform.position.z);
                        // A computer-taken corner waits 2.1 seconds and then kicks.
                        timeToSaqueopponentCorner -= Time.deltaTime;
                        if (timeToSaqueopponentCorner < 0)
                        {
                            timeToSaqueopponentCorner = 2.1f;
                            sphere.BallRigidbody.isKinematic = true;
                            state = InGameState.CORNER_DOING;
                        }

                    }
                    break;
                case InGameState.CORNER_DOING:

                    sphere.gameObject.transform.position = new Vector3(sphere.gameObject.transform.position.x, 0.18f, sphere.gameObject.transform.position.z);

                    // After a 0.1 second pause, the pass animation starts and CORNER_DOING_2
                    // releases the ball.
                    timeToCornerKick -= Time.deltaTime;
                    if (timeToCornerKick <= 0)
                    {
                        timeToCornerKick = 0.1f;
                        candidateToThrowIn.GetComponent<Animation>().Play("pass");
                        state = InGameState.CORNER_DOING_2;
                    }
                    break;

                case InGameState.CORNER_DOING_2:

                    // The ball is held at the corner height only until the kick releases it.
                    if (sphere.BallRigidbody.isKinematic)
                        sphere.gameObject.transform.position = new Vector3(sphere.gameObject.transform.position.x, 0.18f, sphere.gameObject.transform.position.z);

                    // The force fires once. At 40 percent of the pass animation the ball stops
                    // being kinematic, so this check fails on later ticks. The 4500 forward and
                    // 1200 upward use the default force mode and act through the next physics
                    // step.
                    if (candidateToThrowIn.GetComponent<Animation>()["pass"].normalizedTime >= 0.4f && sphere.BallRigidbody.isKinematic)
                    {

                        sphere.BallRigidbody.isKinematic = false;
                        sphere.BallRigidbody.AddForce(candidateToThrowIn.transform.forward * 4500f + new Vector3(0, 1200f, 0));

                    }

                    // The corner ends only when the pass animation stops; CORNER_DONE then hands
                    // the taker back to automatic movement.
                    if (!candidateToThrowIn.GetComponent<Animation>().IsPlaying("pass"))
                    {
                        state = InGameState.CORNER_DONE;

                    }
                    break;

                case InGameState.CORNER_DONE:
                    candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
                    state = InGameState.PLAYING;
                    break;
                case InGameState.GOAL_KICK:
                // goalKeeper becomes the keeper nearer the ball, by straight-line distance, only
                // when it is null. Otherwise the last assigned keeper takes the kick, and the
                // goal-kick spot is chosen to match it.
                if (goalKeeper == null)
                {
                    if ((sphere.transform.position - goalKeeperOwn.transform.position).magnitude < (sphere.transform.position - goalKeeperOpponent.transform.position).magnitude)
                    {
                        goalKeeper = goalKeeperOwn;
                    }
                    else
                    {
                        goalKeeper = goalKeeperOpponent;
                    }
                }

                if (goalKeeper == goalKeeperOwn)
                {
                    goal_kick = goal_kick_own;
                }
                else
                {
                    goal_kick = goal_kick_opponent;
                }

				sphere.transform.position = goal_kick.position;

				sphere.BallRigidbody.isKinematic = true;

                goalKeeper.transform.rotation = goal_kick.transform.rotation;
                // Subtracting forward times -0.1 places the keeper 0.1 units in front of the spot,
                // at its own height, facing the spot's direction.
                goalKeeper.transform.position = new Vector3(goal_kick.transform.position.x, goalKeeper.transform.position.y, goal_kick.transform.position.z) - goalKeeper.transform.forward * -0.1f;
                goalKeeper.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.GOAL_KICK);

                // All outfield players head back to their origin while the kick is prepared, and
                // nobody owns the ball.
                foreach (GameObject player in players)
                {
                    player.GetComponent<Player>().SetState(Player.Player_State.GO_ORIGIN);
                }

                foreach (GameObject opponent in opponents)
                {
                    opponent.GetComponent<Player>().SetState(Player.Player_State.GO_ORIGIN);
                }

                sphere.owner = null;

                goalKeeper.GetComponent<GoalKeeper>().startNewAnimation("walk", 0.0f);//normalized time 0

                state = InGameState.GOAL_KICK_RUNNING;



                break;
            case InGameState.GOAL_KICK_RUNNING:

                // The keeper walks backwards at 2 units per second during the run-up.
                goalKeeper.transform.position -= goalKeeper.transform.forward * Time.deltaTime * 2f;

                // The run-up ends once the animator's "walk" float reads 0 and the animation is
                // past 22 percent. The walk then stops and the shoot animation starts.
                if (goalKeeper.GetComponent<GoalKeeper>().animator.GetFloat("walk") == 0.0f && goalKeeper.GetComponent<GoalKeeper>().animationState.normalizedTime > 0.22f)
                {
                    goalKeeper.GetComponent<GoalKeeper>().stopAnimation("walk");
                    goalKeeper.GetComponent<GoalKeeper>().playAnimation("shoot");
                    state = InGameState.GOAL_KICK_KICKING;

                }
                else
                {
                    if (sphere.owner == null)
                        StartCoroutine(AssignBallAPlayer(state.ToString()));
                }
                break;


            case InGameState.GOAL_KICK_KICKING:


                // The release window is the shoot animation between 22 and 100 percent, with the
                // ball still kinematic; clearing isKinematic makes it fire once. Force is a random
                // 4500 to 8000 forward plus 1900 up, so a roll of 6000 gives forward times 6000
                // plus (0, 1900, 0).
                if (goalKeeper.GetComponent<GoalKeeper>().animationState.normalizedTime < 1.0f && goalKeeper.GetComponent<GoalKeeper>().animationState.IsName("shoot") && goalKeeper.GetComponent<GoalKeeper>().animationState.normalizedTime > 0.22f && sphere.BallRigidbody.isKinematic)
                {

                    sphere.BallRigidbody.isKinematic = false;
                    float force = UnityEngine.Random.Range(4500f, 8000f);
                    playState = true;
                    sphere.BallRigidbody.AddForce(goalKeeper.transform.forward * force + new Vector3(0, 1900f, 0));

                    SoundEffectManager.instance.playKickSound();

                    goalKeeper.GetComponent<GoalKeeper>().stopAnimation(goalKeeper.GetComponent<GoalKeeper>().currentAnimation);
                }


                // Play resumes when the animator's "shoot" bool turns false, and the keeper then
                // walks back to its origin.
                if (!goalKeeper.GetComponent<GoalKeeper>().animator.GetBool("shoot"))
                {
                    goalKeeper.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.GO_ORIGIN_GOALKEEPER);
                    state = InGameState.PLAYING;

                }
                break;

            case InGameState.THROW_IN:

                // Follows the same shape as CORNER, but the taker stands at positionSide, the ball
                // sits at its feet at the centre spot's height, and no stats are counted.
                whoLastTouched = lastTouched;


                foreach (GameObject player in players)
                {
                    player.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                }

                foreach (GameObject opponent in opponents)
                {
                    opponent.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                }

                sphere.owner = null;

				if (whoLastTouched.tag == "PlayerTeam1"  && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
					candidateToThrowIn = SearchPlayerNearBall(opponents);
				else
					candidateToThrowIn = SearchPlayerNearBall(players);

				candidateToThrowIn.transform.position = new Vector3(positionSide.x, candidateToThrowIn.transform.position.y, positionSide.z);
                
				// The opponent taker is excluded from the search for the same reason as in CORNER,
				// so it faces a team-mate.
				if (whoLastTouched.tag == "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                {
                    candidateToThrowIn.GetComponent<Player>().temporallyUnselectable = true;
                    candidateToThrowIn.GetComponent<Player>().timeToBeSelectable = 1.0f;
                    candidateToThrowIn.transform.LookAt(SearchPlayerNearBall(opponents).transform.position);
                }
                else
                {
                    candidateToThrowIn.transform.LookAt (center);
                }
                candidateToThrowIn.transform.Rotate(0f, sphere.fHorizontal*10f, 0f);

                candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.THROW_IN);
                sphere.BallRigidbody.isKinematic = true;
                sphere.gameObject.transform.position = new Vector3(candidateToThrowIn.GetComponent<Player>().transform.position.x, center.position.y, candidateToThrowIn.GetComponent<Player>().transform.position.z);
                target_throw_in = candidateToThrowIn.transform.position + candidateToThrowIn.transform.forward;
                candidateToThrowIn.GetComponent<Animation>().Play("rest1");
                // Unlike the corner, the z coordinate is stored here; THROW_IN_CHASING clamps
                // around it.
                target_throw_in_z_value = target_throw_in.z;
                timeToStartCorner = Time.time;
                state = InGameState.THROW_IN_CHASING;
                break;

            case InGameState.THROW_IN_CHASING:

				// The taker is pinned back to positionSide on every tick while aiming.
				candidateToThrowIn.transform.position = new Vector3(positionSide.x, candidateToThrowIn.transform.position.y, positionSide.z);
				candidateToThrowIn.transform.LookAt (target_throw_in);
                candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.THROW_IN);
                sphere.BallRigidbody.isKinematic = true;

                if (whoLastTouched.tag != "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                {
                    passButtonHUDLabel.text = "KICK IN";
                    // Only the target's z moves, by the z component of the camera's right axis
                    // times a tenth of fHorizontal, and it stays within 2 units of the starting z.
                    // Starting at z 5, the aim stays between 3 and 7.
                    target_throw_in += new Vector3(0, 0, Camera.main.transform.right.z * sphere.fHorizontal / 10f);
						target_throw_in.z = Mathf.Clamp (target_throw_in.z, target_throw_in_z_value - 2f, target_throw_in_z_value + 2f);

                    if (sphere.bPassButton)
                    {

                        // sideTrigger selects the throw animation, otherwise the shoot animation
                        // plays. It is cleared once read, so the next restart begins from false.
                        if (sideTrigger) candidateToThrowIn.GetComponent<Animation>().Play("throw");
                        else candidateToThrowIn.GetComponent<Animation>().Play("shoot");
                        sideTrigger = false;
                        state = InGameState.THROW_IN_DOING;
                    }
                    else
                    {
                    }
                }
                else {

                    // A computer-taken throw-in waits 0.1 seconds before the animation starts.
                    timeToSaqueopponent -= Time.deltaTime;

                    if (timeToSaqueopponent < 0)
                    {
                        timeToSaqueopponent = 0.1f;
                        sphere.BallRigidbody.isKinematic = true;
                        if (sideTrigger) candidateToThrowIn.GetComponent<Animation>().Play("throw");
                        else candidateToThrowIn.GetComponent<Animation>().Play("shoot");
                        sideTrigger = false;

                        state = InGameState.THROW_IN_DOING;
                    }
                }
                break;

            case InGameState.THROW_IN_DOING:

                // The ball leaves kinematic mode as soon as this state begins. The state ends once
                // neither the shoot nor the throw animation is playing.
                sphere.BallRigidbody.isKinematic = false;

                if (!candidateToThrowIn.GetComponent<Animation>().IsPlaying("shoot") && !candidateToThrowIn.GetComponent<Animation>().IsPlaying("throw"))
                {
                    state = InGameState.THROW_IN_DONE;
                }
                break;

            case InGameState.THROW_IN_DONE:
                candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
                state = InGameState.PLAYING;
                break;
            case InGameState.BREAK_TIME:
                // BREAK_TIME repeats on every tick: players walk off, the ball is held at the
                // centre and the camera uses breakTimeOffset. It lasts until SetState or
                // SetupGameAfterHalf changes the state.
                foreach (GameObject player in players)
                {
                    player.GetComponent<Player>().SetState(Player.Player_State.WALK_OUT_GROUND);
                }

                foreach (GameObject opponent in opponents)
                {
                    opponent.GetComponent<Player>().SetState(Player.Player_State.WALK_OUT_GROUND);
                }

                sphere.owner = null;
                sphere.transform.position = center.position;
                cameraScript.targetOffsetPos = cameraScript.breakTimeOffset;
                break;
            case InGameState.START_TIME:
                // START_TIME also repeats every tick, walking players on and returning the camera
                // to its normal offset.
                foreach (GameObject player in players)
                {
                    player.GetComponent<Player>().SetState(Player.Player_State.WALK_IN_GROUND);
                }

                foreach (GameObject opponent in opponents)
                {
                    opponent.GetComponent<Player>().SetState(Player.Player_State.WALK_IN_GROUND);
                }

                sphere.owner = null;
                sphere.transform.position = center.position;
                cameraScript.targetOffsetPos = cameraScript.normalOffset;
                break;
            }
        }
    }

    /// <summary>
    /// Starts the second half. It shows the keepers again, sets scoredbylocal so the opponents take
    /// the kick-off, swaps and repositions the ends, and returns the state to PREPARE_TO_KICK_OFF.
    /// When called after the half-time break, bFirstHalf is already 2, so the swapped marker
    /// prefabs are the ones loaded.
    /// </summary>
    public void SetupGameAfterHalf() {
        goalKeeperOwn.SetActive(true);                
        goalKeeperOpponent.SetActive(true);
        scoredbylocal = true;
        scoredbyvisiting = false;
        isGoalScored = false;
        setupTeamsAfterHalftimeGoalChange ();
        state = InGameState.PREPARE_TO_KICK_OFF;
        cameraScript.targetOffsetPos = cameraScript.normalOffset;
    }
    /// <summary>
    /// Returns both shields to unit scale.
    /// </summary>
    private void finishShieldTween() {
        spriteShieldLocal.gameObject.transform.localScale = new Vector3(1f,1f,1f);
        spriteShieldVisit.gameObject.transform.localScale = new Vector3(1f,1f,1f);
    }

    /// <summary>
    /// Returns the closest active, selectable player to the ball, or null when the list is empty or
    /// every player is skipped. Distance is measured in the ball's local space through
    /// InverseTransformPoint, so it scales with the ball, and anyone 1000 local units or more away
    /// is never picked. On a tie, the earlier list entry wins.
    /// </summary>
    GameObject SearchPlayerNearBall(List<GameObject> arrayPlayers)
    {

        GameObject nearestPlayer = null;

        float valueCandidate;

        float nearestValue = 1000f;
        foreach (GameObject player in arrayPlayers)
        {

            if (!player.GetComponent<Player>().temporallyUnselectable && player.activeInHierarchy == true)
            {
                Vector3 p = Ball.transform.InverseTransformPoint(player.transform.position);

                valueCandidate = p.magnitude;

                if (valueCandidate < nearestValue)
                {
                    nearestValue = valueCandidate;
                    nearestPlayer = player;
                }

            }

        }

        return nearestPlayer;

    }


    /// <summary>
    /// Moves every player of the given type to a random x and z inside the world-space bounds of
    /// areaCorner's BoxCollider, keeping each player's height.
    /// </summary>
    void PutPlayersInCornerArea(List<GameObject> arrayPlayers, Player.TypePlayer type)
    {

        foreach (GameObject player in arrayPlayers)
        {
            if (player.GetComponent<Player>().type == type)
            {
                float resultX, resultZ;
                float minX = areaCorner.GetComponent<BoxCollider>().bounds.min.x;
                float maxX = areaCorner.GetComponent<BoxCollider>().bounds.max.x;
                float minZ = areaCorner.GetComponent<BoxCollider>().bounds.min.z;
                float maxZ = areaCorner.GetComponent<BoxCollider>().bounds.max.z;
                resultX = UnityEngine.Random.Range(minX, maxX);
                resultZ = UnityEngine.Random.Range(minZ, maxZ);
                player.transform.position = new Vector3(resultX, player.transform.position.y, resultZ);
            }
        }
    }

    /// <summary>
    /// Reads the team XML and paints each material of the player's first skinned mesh with the
    /// matching team color and the shirt-number texture. Material i uses color i, so a mesh with
    /// more than eight materials throws. Channels are stored from 0 to 255 and divided by 255: red
    /// 255, green 128, blue 0 gives about (1, 0.5, 0).
    /// </summary>
    public void SetTeamColorsToPlayer(GameObject _player, string _team, string number)
    {
        TextAsset txtAsset = (TextAsset)Resources.Load("Teams/" + _team);

        XmlDocument xmlDoc = new XmlDocument();
        // A null XmlResolver stops the parser from resolving external DTDs or entities.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(new System.IO.StringReader(txtAsset.text));

        // ---------------- COlors
        Color[] colorsTeam = new Color[8];
        int _j = 0;
        // ChildNodes[1] skips the document's first top-level node and reads the colors list under
        // the second.
        XmlNodeList colorsList = xmlDoc.ChildNodes[1].SelectSingleNode("colors").ChildNodes;
        
        foreach (XmlNode colorRgbFromList in colorsList)
        {
            float red = float.Parse(colorRgbFromList.Attributes["red"].Value);
            float green = float.Parse(colorRgbFromList.Attributes["green"].Value);
            float blue = float.Parse(colorRgbFromList.Attributes["blue"].Value);
            colorsTeam[_j] = new Color(red / 255.0f, green / 255.0f, blue / 255.0f);
            _j++;
        }
		
        Texture t = Resources.Load("Textures/Numbers/"+number) as Texture2D;               // number texture
        Material[] materials = _player.GetComponentInChildren<SkinnedMeshRenderer>().materials;
        int i = 0;

        foreach (Material material in materials)
        {
            material.SetColor("_Color", colorsTeam[i]);
            material.SetColor("_UnlitColor", colorsTeam[i]);
            material.SetTexture("_DetailMaskTex", t);
            i++;
        }
    }

    /// <summary>
    /// Fills both teams' color tables and applies name, role, number texture and speed from each
    /// team's XML. The stored preference, not the argument, decides whether the fallback file is
    /// loaded.
    /// </summary>
    void LoadTeams(string _localTeam, string _visitTeam)
    {
        TextAsset xmlAsset;
        if (!PlayerPrefs.HasKey("Local"))
        {
            xmlAsset = (TextAsset)Resources.Load("Teams/EEUU");
        }
        else
        {
            xmlAsset = (TextAsset)Resources.Load("Teams/" + _localTeam);
        }
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(new System.IO.StringReader(xmlAsset.text));

        XmlNodeList playersList = xmlDoc.ChildNodes[1].SelectSingleNode("players").ChildNodes;
        int _i = 0;
        XmlNodeList colorsList = xmlDoc.ChildNodes[1].SelectSingleNode("colors").ChildNodes;
        foreach (XmlNode colorRgbFromList in colorsList)
        {
            float red = float.Parse(colorRgbFromList.Attributes["red"].Value);
            float green = float.Parse(colorRgbFromList.Attributes["green"].Value);
            float blue = float.Parse(colorRgbFromList.Attributes["blue"].Value);
            colorsTeamLocal[_i] = new Color(red / 255.0f, green / 255.0f, blue / 255.0f);
            _i++;
        }

        _i = 0;

        foreach (XmlNode playerFromList in playersList)
        {
            string name = playerFromList.Attributes["name"].Value;
            string skin = playerFromList.Attributes["skin"].Value;

            float speed = float.Parse(playerFromList.Attributes["speed"].Value);
            string posicion = playerFromList.Attributes["type"].Value;


            GameObject go = null;

            ChoosePlayerSingle(_i, name, skin, posicion, ref go);
            // XML entry 0 is skipped and entry k maps to playersLocal[k - 1], so the file needs
            // one entry more than the array holds; more entries than that overflow the array.
            if (_i != 0)
            {
                playersLocal[_i-1].GetComponent<Player>().Speed = speed;
            }
            _i++;
        }
        if (!PlayerPrefs.HasKey("Visit"))
        {
            xmlAsset = (TextAsset)Resources.Load("Teams/Germany");
        }
        else
        {
            xmlAsset = (TextAsset)Resources.Load("Teams/" + _visitTeam);
        }
        xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(new System.IO.StringReader(xmlAsset.text));

        playersList = xmlDoc.ChildNodes[1].SelectSingleNode("players").ChildNodes;
        _i = 0;
        colorsList = xmlDoc.ChildNodes[1].SelectSingleNode("colors").ChildNodes;
        foreach (XmlNode colorRgbFromList in colorsList)
        {
            float red = float.Parse(colorRgbFromList.Attributes["red"].Value);
            float green = float.Parse(colorRgbFromList.Attributes["green"].Value);
            float blue = float.Parse(colorRgbFromList.Attributes["blue"].Value);
            colorsTeamVisit[_i] = new Color(red / 255.0f, green / 255.0f, blue / 255.0f);
            _i++;
        }
        _i = 0;
        foreach (XmlNode oppnentFromList in playersList)
        {
            string name = oppnentFromList.Attributes["name"].Value;
            string skin = oppnentFromList.Attributes["skin"].Value;

            float speed = float.Parse(oppnentFromList.Attributes["speed"].Value);

            string posicion = oppnentFromList.Attributes["type"].Value;

            GameObject go = null;
            ChooseopponentSingle(_i, name, skin, posicion, ref go);
            if (_i != 0)
            {
                playersVisit[_i-1].GetComponent<Player>().Speed = speed;
            }
            _i++;
        }
    }

    /// <summary>
    /// Switches the first two materials of the object's skinned mesh to the built-in Specular
    /// shader, with a light grey base, white specular colour and zero shininess. A mesh with fewer
    /// than two materials throws.
    /// </summary>
    void ChangeMaterialMacOX(GameObject _go)
    {
        _go.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].shader = Shader.Find("Specular");
        _go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].shader = Shader.Find("Specular");

        _go.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetColor("_Color", new Color(0.8f, 0.8f, 0.8f, 1.0f));
        _go.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetColor("_SpecColor", new Color(1f, 1f, 1f, 1.0f));
        _go.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetFloat("_Shininess", 0.0f);
        _go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_Color", new Color(0.8f, 0.8f, 0.8f, 1.0f));
        _go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_SpecColor", new Color(1f, 1f, 1f, 1.0f));
        _go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetFloat("_Shininess", 0.0f);
    }

    /// <summary>
    /// For i above 0, colours playersLocal[i - 1] from colorsTeamLocal, applies the number texture
    /// named by skin, sets its role from "Striker", "Middler" or "Defender", and sets its name. Any
    /// other role string leaves the type unchanged.
    /// </summary>
    void ChoosePlayerSingle(int i, string name, string skin, string type, ref GameObject player)
    {
        if( i != 0 )
        {
            Texture t = Resources.Load("Textures/Numbers/" + skin) as Texture2D;

            Material[] materials = playersLocal[i-1].gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials;
            int _i = 0;

            foreach (Material material in materials)
            {
                material.SetColor("_Color", colorsTeamLocal[_i]);
                material.SetColor("_UnlitColor", colorsTeamLocal[_i]);
                material.SetTexture("_DetailMaskTex", t);
                _i++;
            }
            if (type == "Striker") playersLocal[i - 1].type = Player.TypePlayer.ATTACKER;
            if (type == "Middler") playersLocal[i - 1].type = Player.TypePlayer.MIDDLER;
            if (type == "Defender") playersLocal[i - 1].type = Player.TypePlayer.DEFENDER;
            
            playersLocal[i - 1].Name =name;
        }
    }

    /// <summary>
    /// Does the same as ChoosePlayerSingle, but for playersVisit with colorsTeamVisit.
    /// </summary>
    void ChooseopponentSingle(int i, string name, string skin, string type, ref GameObject player)
    {
        if( i != 0 )
        {
            Texture t = Resources.Load("Textures/Numbers/" + skin) as Texture2D;

            Material[] materials = playersVisit[i - 1].gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials;
            int _i = 0;

            foreach (Material material in materials)
            {
                material.SetColor("_Color", colorsTeamVisit[_i]);
                material.SetColor("_UnlitColor", colorsTeamVisit[_i]);
                material.SetTexture("_DetailMaskTex", t);
                _i++;
            }

            if (type == "Striker") playersVisit[i - 1].type = Player.TypePlayer.ATTACKER;
            if (type == "Middler") playersVisit[i - 1].type = Player.TypePlayer.MIDDLER;
            if (type == "Defender") playersVisit[i - 1].type = Player.TypePlayer.DEFENDER;
            playersVisit[i - 1].Name = name;
        }
    }
    
    /// <summary>
    /// Copies each marker child's position into a squad member's initialPosition and
    /// originalPosition, takes its Player type, and sets acceleration by role. Tagged markers
    /// already in the scene are used first; otherwise prefabs are instantiated, swapped between
    /// teams when bFirstHalf is 2. Both marker objects are destroyed at the end, so later calls
    /// instantiate fresh prefabs. Marker i feeds squad member i in an array of ten, so a squad
    /// larger than the marker count throws.
    /// </summary>
    public void SetInitialPositions()
    {
        GameObject posInitPlayers = GameObject.FindGameObjectWithTag("InitialPlayersPositions");
        GameObject posInitOpponents = GameObject.FindGameObjectWithTag("InitialOpponentsPositions");
        
        // The opponents' markers are created only when the players' markers are missing, so the
        // scene has to provide both or neither.
        if (posInitPlayers == null)
        {
            if (bFirstHalf == 2)
            {
                posInitPlayers = Instantiate(Resources.Load("GroundPositions/Set1OppnentTeamPositions")) as GameObject;

                if (opponentLineUp == 1)
                {
                    posInitOpponents = Instantiate(Resources.Load("GroundPositions/Set1PlayerTeamPositions")) as GameObject;
                }
                else if (opponentLineUp == 2)
                {
                    posInitOpponents = Instantiate(Resources.Load("GroundPositions/Set1PlayerTeamPositions")) as GameObject;
                }
                else
                {
                    posInitOpponents = Instantiate(Resources.Load("GroundPositions/Set1PlayerTeamPositions")) as GameObject;
                }
            }
            else
            {
                posInitPlayers = Instantiate(Resources.Load("GroundPositions/Set1PlayerTeamPositions")) as GameObject;

                if (opponentLineUp == 1)
                {
                    posInitOpponents = Instantiate(Resources.Load("GroundPositions/Set1OppnentTeamPositions")) as GameObject;
                }
                else if (opponentLineUp == 2)
                {
                    posInitOpponents = Instantiate(Resources.Load("GroundPositions/Set1OppnentTeamPositions")) as GameObject;
                }
                else
                {
                    posInitOpponents = Instantiate(Resources.Load("GroundPositions/Set1OppnentTeamPositions")) as GameObject;
                }
            }
        }

        Transform[] setPlayerLocal = new Transform[10];
        if (posInitPlayers != null)
        {
            for (int i = 0; i < posInitPlayers.transform.childCount; i++)
            {
                setPlayerLocal[i] = posInitPlayers.transform.GetChild(i).gameObject.transform;
            }
        }

        for (int i = 0; i < players.Count; i++)
        {
            players[i].GetComponent<Player>().initialPosition = setPlayerLocal[i].gameObject.transform.position;
            players[i].GetComponent<Player>().originalPosition = setPlayerLocal[i].gameObject.transform.position;
            players[i].GetComponent<Player>().type = setPlayerLocal[i].GetComponent<Player>().type;

            // Local acceleration is 3.0 for attackers, 2.0 for defenders and 2.5 for everyone
            // else; opponents below get 3.0, 2.6 and 2.8.
            if (players[i].GetComponent<Player>().type ==  Player.TypePlayer.ATTACKER)
            {
                players[i].GetComponent<Player>().accelerationValue = 3.0f;
            }
            else if (players[i].GetComponent<Player>().type == Player.TypePlayer.DEFENDER)
            {
                players[i].GetComponent<Player>().accelerationValue = 2.0f;
            }
            else
            {
                players[i].GetComponent<Player>().accelerationValue = 2.5f;
            }
        }

        Transform[] setOpponent = new Transform[10];

        if (posInitOpponents != null)
        {
            for (int i = 0; i < posInitOpponents.transform.childCount; i++)
            {
                setOpponent[i] = posInitOpponents.transform.GetChild(i).gameObject.transform;
            }
        }

        for (int i = 0; i < opponents.Count; i++)
        {
            opponents[i].GetComponent<Player>().initialPosition = setOpponent[i].gameObject.transform.position;
            opponents[i].GetComponent<Player>().originalPosition = setOpponent[i].gameObject.transform.position;
            opponents[i].GetComponent<Player>().type = setOpponent[i].GetComponent<Player>().type;

            if (opponents[i].GetComponent<Player>().type == Player.TypePlayer.ATTACKER)
            {
                opponents[i].GetComponent<Player>().accelerationValue = 3.0f;
            }
            else if (opponents[i].GetComponent<Player>().type == Player.TypePlayer.DEFENDER)
            {
                opponents[i].GetComponent<Player>().accelerationValue = 2.6f;
            }
            else
            {
                opponents[i].GetComponent<Player>().accelerationValue = 2.8f;
            }
        }
        // Destroy takes effect at the end of the frame, so the markers stay readable for the rest
        // of this frame.
        Destroy(posInitPlayers);
        Destroy(posInitOpponents);
    }
    /// <summary>
    /// Moves both squads onto the kick-off markers, turns them towards the ball, puts them in
    /// PREPARE_TO_KICK_OFF, and then picks the kick-off pairs. Like SetInitialPositions, it prefers
    /// tagged scene markers, swaps prefab sets in the second half, and destroys the markers at the
    /// end.
    /// </summary>
    public void SetKickOffPositions()
    {
        GameObject posInitPlayers = GameObject.FindGameObjectWithTag("KickOffPlayersPositions");
        GameObject posInitOpponents = GameObject.FindGameObjectWithTag("KickOffOpponentsPositions");

        if (posInitPlayers == null)
        {
            if (bFirstHalf == 2)
            {
                posInitPlayers = Instantiate(Resources.Load("GroundPositions/KickOffOppnentTeamPositions")) as GameObject;
                posInitOpponents = Instantiate(Resources.Load("GroundPositions/KickOffPlayerTeamPositions")) as GameObject;
            }
            else
            {
                posInitPlayers = Instantiate(Resources.Load("GroundPositions/KickOffPlayerTeamPositions")) as GameObject;
                posInitOpponents = Instantiate(Resources.Load("GroundPositions/KickOffOppnentTeamPositions")) as GameObject;
            }
        }


        Transform[] setPlayerLocal = new Transform[10];

        if (posInitPlayers != null)
        {
            for (int i = 0; i < posInitPlayers.transform.childCount; i++)
            {
                setPlayerLocal[i] = posInitPlayers.transform.GetChild(i).gameObject.transform;
            }
        }

        for (int i = 0; i < players.Count; i++)
        {
            players[i].gameObject.transform.position = setPlayerLocal[i].position;

            players[i].transform.LookAt(sphere.transform);

            players[i].GetComponent<Player>().SetState(Player.Player_State.PREPARE_TO_KICK_OFF);
        }

        Transform[] setOpponent = new Transform[10];

        if (posInitOpponents != null)
        {
            for (int i = 0; i < posInitOpponents.transform.childCount; i++)
            {
                setOpponent[i] = posInitOpponents.transform.GetChild(i).gameObject.transform;
            }
        }

        for (int i = 0; i < opponents.Count; i++)
        {
            opponents[i].gameObject.transform.position = setOpponent[i].position;

            opponents[i].transform.LookAt(sphere.transform);

            opponents[i].GetComponent<Player>().SetState(Player.Player_State.PREPARE_TO_KICK_OFF);
        }

        // passed is the first active local player, and passer is the next active one with a
        // different name. With entry 0 inactive and entries 1 and 2 active, passed is entry 1 and
        // passer is entry 2. For opponents the roles are reversed: the first active one is the
        // passer. Each squad needs two active players with different names, or the scan runs past
        // the end of the list.
        int j = 0;

        while (!players[j].activeInHierarchy)
            j += 1;

        passed = players[j].GetComponent<Player>();

        int k = 0;

        while (!players[k].activeInHierarchy || players[k].name == passed.gameObject.name)
            k += 1;

        passer = players[k].GetComponent<Player>();

        int l = 0;

        while (!opponents[l].activeInHierarchy)
            l += 1;

        passer_opponent = opponents[l].GetComponent<Player>();

        int m = 0;

        while (!opponents[m].activeInHierarchy || opponents[m].name == passer_opponent.gameObject.name)
            m += 1;

        passed_opponent = opponents[m].GetComponent<Player>();

        Destroy(posInitPlayers);
        Destroy(posInitOpponents);
    }


    /// <summary>
    /// Swaps ends for the second half. Keepers turn 180 degrees and move to the mirrored z of their
    /// current position, with x and y taken from initial_Position, and that spot becomes their new
    /// initial and rest position. Goal-kick spots, goal positions and angles, and area triggers are
    /// swapped. Corner and goal triggers get new keepers and fixed tags, and both squads are
    /// repositioned last.
    /// </summary>
    public void setupTeamsAfterHalftimeGoalChange()
    {
        //positions of goals
        goalKeeperOwn.transform.Rotate(new Vector3(0, 180f, 0.0f));
        goalKeeperOpponent.transform.Rotate(new Vector3(0, 180f, 0.0f));
        // For example, a keeper at z -40 with initial_Position (0, 1, -40) ends up at (0, 1, 40).
        goalKeeperOwn.transform.position = new Vector3(goalKeeperOwn.GetComponent<GoalKeeper>().initial_Position.x, goalKeeperOwn.GetComponent<GoalKeeper>().initial_Position.y, -goalKeeperOwn.transform.position.z);
        goalKeeperOpponent.transform.position = new Vector3(goalKeeperOpponent.GetComponent<GoalKeeper>().initial_Position.x, goalKeeperOpponent.GetComponent<GoalKeeper>().initial_Position.y, -goalKeeperOpponent.transform.position.z);

        goalKeeperOwn.GetComponent<GoalKeeper>().initial_Position = goalKeeperOwn.transform.position;
        goalKeeperOwn.GetComponent<GoalKeeper>().rest_Position = goalKeeperOwn.transform.position;

        goalKeeperOpponent.GetComponent<GoalKeeper>().initial_Position = goalKeeperOpponent.transform.position;
        goalKeeperOpponent.GetComponent<GoalKeeper>().rest_Position = goalKeeperOpponent.transform.position;

        Vector3 tempSaquePorteria1 = saquePorteria1.transform.position;
        saquePorteria1.transform.position = saquePorteria2.transform.position;
        saquePorteria2.transform.position = tempSaquePorteria1;

        saquePorteria1.transform.Rotate(new Vector3(0, 180f, 0.0f));
        saquePorteria2.transform.Rotate(new Vector3(0, 180f, 0.0f));

        // The corner triggers' goal-kick points and keepers are assigned outright rather than
        // swapped, and so are their tags, so they take these values whatever they held before.
        cornerTrigger1.GetComponent<Corner_Script>().point_goalkick = saquePorteria2.transform;
        cornerTrigger2.GetComponent<Corner_Script>().point_goalkick = saquePorteria1.transform;

        cornerTrigger1.GetComponent<Corner_Script>().goalKeeper = goalKeeperOpponent;
        cornerTrigger2.GetComponent<Corner_Script>().goalKeeper = goalKeeperOwn;

        GameObject temp = cornerTrigger1.GetComponent<Corner_Script>().area;
        cornerTrigger1.GetComponent<Corner_Script>().area = cornerTrigger2.GetComponent<Corner_Script>().area;
        cornerTrigger2.GetComponent<Corner_Script>().area = temp;

        cornerTrigger1.tag = "Corner_opponent";
        cornerTrigger2.tag = "Corner_own";

        Vector3 tempGoalPosition = goalPosition1.transform.position;
        goalPosition1.transform.position = goalPosition2.transform.position;
        goalPosition2.transform.position = tempGoalPosition;

        Vector3 tempGoalAngle = goalPosition1.transform.eulerAngles;
        goalPosition1.transform.eulerAngles = goalPosition2.transform.eulerAngles;
        goalPosition2.transform.eulerAngles = tempGoalAngle;

        Vector3 tempArea = areaTrigger1.transform.position;
        areaTrigger1.transform.position = areaTrigger2.transform.position;
        areaTrigger2.transform.position = tempArea;

        goalTrigger1.GetComponent<Goal>().goalKeeper = goalKeeperOpponent;
        goalTrigger2.GetComponent<Goal>().goalKeeper = goalKeeperOwn;

        goalTrigger1.tag = "Goal_Trigger_Opponent";
        goalTrigger2.tag = "Goal_Trigger_Own";

        SetInitialPositions();
        SetKickOffPositions();
        Debug.Log("half time");
    }

    IEnumerator AssignBallAPlayer(string state)
    {
		yield return new WaitForSeconds (0.5f);
    }

    bool CheckTimetoDoCorner()
    {
        return false;
    }

    /// <summary>
    /// Parses the team XML and converts each colour channel from the 0 to 255 range into a local
    /// colour array.
    /// </summary>
    public void SetTeam()
    {
        TextAsset txtAsset = (TextAsset)Resources.Load("Teams/Brazil");

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(new System.IO.StringReader(txtAsset.text));

        // ---------------- Colors
        Color[] colorsTeam = new Color[8];
        int _j = 0;
        XmlNodeList colorsList = xmlDoc.ChildNodes[1].SelectSingleNode("colors").ChildNodes;

        foreach (XmlNode colorRgbFromList in colorsList)
        {
            float red = float.Parse(colorRgbFromList.Attributes["red"].Value);
            float green = float.Parse(colorRgbFromList.Attributes["green"].Value);
            float blue = float.Parse(colorRgbFromList.Attributes["blue"].Value);
            colorRgbFromList.Attributes["blue"].InnerText = "555";
            colorsTeam[_j] = new Color(red / 255.0f, green / 255.0f, blue / 255.0f);
            _j++;
        }
    }

    /// <summary>
    /// Invoked two seconds into the break. It stops replay recording and copies the score into
    /// GameStatsScript. Then, only while the half-time flag is set, it clears the flag, hides both
    /// keepers and spawns the summary menu; both sides of the ads check spawn the same menu.
    /// </summary>
    public void PlayHalfTimeAnimation()
    {
        ReplayManager.stopRecording();

        GameStatsScript.ownTeamGoals = score_local;
        GameStatsScript.otherTeamGoals = score_visiting;

        if (GameConstants.isHalfTimeAnimationRunning)
        {
            GameConstants.isHalfTimeAnimationRunning = false;
            goalKeeperOwn.SetActive(false);
            goalKeeperOpponent.SetActive(false);

            if (GameConstants.shouldDisplayAds())
            {
                Instantiate(Resources.Load("Menus/SummaryMenu"));
            }
            else 
            {
                Instantiate(Resources.Load("Menus/SummaryMenu"));
            }
        }
    }

    /// <summary>
    /// Ends the match on time. It stops recording, shows "Time End", hides the keepers, decides the
    /// winner by score and stores the goals. It then freezes the match in BREAK_TIME with the ball
    /// at the centre and the camera at a fixed offset, and opens the end menu two seconds later.
    /// </summary>
    void gamefinished()
    {
        ReplayManager.stopRecording();
        showHudMenu("Time End");
        SoundEffectManager.instance.stopFinalTimeSound();

        goalKeeperOwn.SetActive(false);
        goalKeeperOpponent.SetActive(false);

        if (score_local > score_visiting)
        {
            GameConstants.winner = GameConstants.Winner.PLAYER;
            ControllerScript.recordAMatchWon();

            // Level progress counts wins only once ten achievements are unlocked. Each win lowers
            // the counter, and when it reaches 0 it resets to 5 and the player level rises by one:
            // a counter of 1 drops to 0, resets to 5, and level 3 becomes 4.
            if (AchievementManager.getTotalNumberOfAchievementsUnlocked() >= 10)
            {
                GameConstants.matchesNeedToUpgradeLevel--;

                if (GameConstants.matchesNeedToUpgradeLevel == 0)
                {
                    GameConstants.matchesNeedToUpgradeLevel = 5;
                    AchievementManager.SavePlayerLevel(AchievementManager.getPlayerLevel() + 1);
                }
            }
        }
        else if (score_local < score_visiting)
        {
            GameConstants.winner = GameConstants.Winner.AI;
            // A loss resets the stored run of matches won to 0; a draw leaves it unchanged.
            PlayerPrefs.SetInt("ContinounsMatchedWon", 0);
        }
        else
        {
            GameConstants.winner = GameConstants.Winner.DRAW;
        }

        GameStatsScript.ownTeamGoals = score_local;
        GameStatsScript.otherTeamGoals = score_visiting;

        state = InGameState.BREAK_TIME;
        sphere.owner = null;
        sphere.transform.position = center.position;
        cameraScript.targetOffsetPos = new Vector3(18.0f, 3.12f, 0.0f);

        Invoke("displayMatchEndMenu", 2);
    }

    /// <summary>
    /// Ends the match the same way as gamefinished, but the winner is decided by deaths: more
    /// opponent deaths than own deaths is a player win. No "Time End" notice is shown and replay
    /// recording is not stopped here.
    /// </summary>
    void deathGameOver()
    {
        SoundEffectManager.instance.stopFinalTimeSound();

        goalKeeperOwn.SetActive(false);
        goalKeeperOpponent.SetActive(false);

        if (GameStatsScript.totalOpponentDeaths > GameStatsScript.totalOwnPlayerDeaths)
        {
            GameConstants.winner = GameConstants.Winner.PLAYER;
            ControllerScript.recordAMatchWon();

            if (AchievementManager.getTotalNumberOfAchievementsUnlocked() >= 10)
            {
                GameConstants.matchesNeedToUpgradeLevel--;

                if (GameConstants.matchesNeedToUpgradeLevel == 0)
                {
                    GameConstants.matchesNeedToUpgradeLevel = 5;
                    AchievementManager.SavePlayerLevel(AchievementManager.getPlayerLevel() + 1);
                }
            }
        }
        else if (GameStatsScript.totalOpponentDeaths < GameStatsScript.totalOwnPlayerDeaths)
        {
            GameConstants.winner = GameConstants.Winner.AI;
            PlayerPrefs.SetInt("ContinounsMatchedWon", 0);
        }
        else
        {
            GameConstants.winner = GameConstants.Winner.DRAW;
        }

        GameStatsScript.ownTeamGoals = score_local;
        GameStatsScript.otherTeamGoals = score_visiting;
        state = InGameState.BREAK_TIME;
        sphere.owner = null;
        sphere.transform.position = center.position;
        cameraScript.targetOffsetPos = new Vector3(18.0f, 3.12f, 0.0f);

        Invoke("displayMatchEndMenu", 2);
    }

    /// <summary>
    /// Removes the HUD and spawns the summary menu; both match endings invoke it two seconds after
    /// they run.
    /// </summary>
    void displayMatchEndMenu()
    {
        Destroy(GameObject.FindGameObjectWithTag("HUD"));
        Instantiate(Resources.Load("Menus/SummaryMenu"));
    }

    void SetStartPositions()
    {
        for(int i=0; i< players.Count; i++)
        {
            players[i].GetComponent<Player>().transform.position = center.position + Vector3.left * 10.0f + Vector3.left * 2.0f * i;
            players[i].GetComponent<Player>().transform.Rotate(0.0f, 90.0f, 0.0f);
        }

        for (int i = 0; i < opponents.Count; i++)
        {
            opponents[i].GetComponent<Player>().transform.position = center.position + Vector3.left * 10.0f + Vector3.left * 2.0f * i + Vector3.forward * 2.0f;
            opponents[i].GetComponent<Player>().transform.Rotate(0.0f, 90.0f, 0.0f);
        }
    }
    /// <summary>
    /// Cleared the first time the full-time check passes, so gamefinished runs once per match.
    /// </summary>
    [HideInInspector]
    public bool shouldDisplaySummary = true;

    /// <summary>
    /// Loads the saved kit textures for the local team and picks opponent shirt, skin and shoes
    /// that differ from the player's. Shirts range from 1 to 12 and skins and shoes from 1 to 6,
    /// since Random.Range excludes its upper bound.
    /// </summary>
    private void SetTeamUniform()
    {
        playerShirt.mainTexture = Resources.Load("Textures/Leagues/Shirts/Shirt_" + GameConstants.loadPlayerShirt()) as Texture2D;
        playerSkin.mainTexture = Resources.Load("Textures/Skins/Skin_" + GameConstants.loadPlayerSkin()) as Texture2D;
        playerShoes.mainTexture = Resources.Load("Textures/Shoes/Shoe_" + GameConstants.loadPlayerShoes()) as Texture2D;

        // Randomly select a shirt
        int opponentShirt = UnityEngine.Random.Range(1, 13);

        // In map mode, the shirt is the level number modulo 12, with 0 meaning 12: level 13 gives
        // 1 and level 24 gives 12.
        if (GameModeManager.mode == GameModeManager.GameMode.MAP)
        {
            opponentShirt = GameConstants.MapLevelNo % 12;

            if (opponentShirt == 0)
            {
                opponentShirt = 12;
            }

            // A chosen second team of 10 or lower that differs from the player's shirt is used as
            // the opponent shirt. Otherwise the shirt is rerolled until it differs; in map mode
            // this reroll only changes the level-based shirt when it matches the player's.
            if (ControllerScript.team2 <= 10 && ControllerScript.team2 != GameConstants.loadPlayerShirt())
            {
                opponentShirt = ControllerScript.team2;
            }
            else
            {
                while (opponentShirt == GameConstants.loadPlayerShirt())
                {
                    opponentShirt = UnityEngine.Random.Range(1, 13);
                }
            }
        }
        else
        {
            opponentShirt = UnityEngine.Random.Range(1, 13);

            if (ControllerScript.team2 <= 10 && ControllerScript.team2 != GameConstants.loadPlayerShirt())
            {
                opponentShirt = ControllerScript.team2;
            }
            else
            {
                while (opponentShirt == GameConstants.loadPlayerShirt())
                {
                    opponentShirt = UnityEngine.Random.Range(1, 13);
                }
            }
        }

        opponentPlayerShirt.mainTexture = Resources.Load("Textures/Leagues/Shirts/Shirt_" + opponentShirt) as Texture2D;

        int opponentSkin = UnityEngine.Random.Range(1, 7);

        // The skin is rerolled until it differs from the player's skin; shoes below work the same
        // way.
        while (opponentSkin == GameConstants.loadPlayerSkin())
        {
            opponentSkin = UnityEngine.Random.Range(1, 7);
        }

        opponentPlayerSkin.mainTexture = Resources.Load("Textures/Skins/Skin_" + opponentSkin) as Texture2D;


        int opponentShoe = UnityEngine.Random.Range(1, 7);
        
        while ( opponentShoe == GameConstants.loadPlayerShoes() )
        {
            opponentShoe = UnityEngine.Random.Range(1, 7);
        }

        opponentPlayerShoe.mainTexture = Resources.Load("Textures/Shoes/Shoe_" + opponentShoe) as Texture2D;
    }

    /// <summary>
    /// Passes the text and 1 to the notification label of the HudButtonListener on the object
    /// tagged "HudButtonListener". If no such object exists, the lookup returns null and the call
    /// throws.
    /// </summary>
    private void showHudMenu(string text)
    {
        GameObject.FindGameObjectWithTag("HudButtonListener").GetComponent<HudButtonListener>().showNotificationLabelForText(text, 1);
    }
}
