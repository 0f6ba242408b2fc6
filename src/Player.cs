/*
 * Drives one footballer through a per-frame state machine in Update, for either the human team
 * ("PlayerTeam1") or the computer side ("OponentTeam"); the Player_State value picks the movement,
 * the animation and the ball handling. Possession is shared through the Ball object's owner,
 * inputPlayer and passing fields. Collisions set these fields, and the animation-event handlers
 * clear them when they launch the ball. A kick takes two steps: a state change starts the "pass",
 * "shoot", "PowerShoot", "tackle" or "throw" clip, and an event that Start attached to that clip
 * later sets the ball's velocity. A shared currentAcceleration value is decayed and clamped each
 * frame, scales every speed and chooses between walk and run clips, while LateUpdate keeps the
 * body upright at its starting height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Update's switch drives most of these states. SAQUE_BANDA, SAQUE_CORNER and CHANGE_DIRECTION
    /// have empty cases, and CORNER_KICK and THROW_IN have no case, so a player in those states is
    /// moved only by other code.
    /// </summary>
    public enum Player_State
    {
        PREPARE_TO_KICK_OFF,
        KICK_OFFER,
        RESTING,
        GO_ORIGIN,
        CONTROLLING,
        PASSING,
        SHOOTING,
        MOVE_AUTOMATIC,
        ONE_STEP_BACK,
        STOLE_BALL,
        OPONENT_ATTACK,
        PICK_BALL,
        CHANGE_DIRECTION,
        SAQUE_BANDA,
        SAQUE_CORNER,
        TACKLE,
        WAITING_FOR_PASS,
        CELEBRATION,
        CELEBRATION_WAITING,
        SAD,
        CORNER_KICK,
        VICTORY_RUN,
        THROW_IN,
        WALK_OUT_GROUND,
        WALK_IN_GROUND

    }

    public enum TypePlayer
    {
        DEFENDER,
        MIDDLER,
        ATTACKER

    }

    /// <summary>
    /// Set on the passer by _eventPass. While it is true, Update keeps steering activePlayer toward
    /// the ball for up to 1.5 s, timed by timeSpan.
    /// </summary>
    bool shouldGetPass = false;
    float timeSpan;
    /// <summary>
    /// Grows at twice real time in STOLE_BALL while a computer teammate holds the ball, so the
    /// switch to OPONENT_ATTACK at 1.2 comes after 0.6 s.
    /// </summary>
    float stoleTime;
    /// <summary>
    /// Once true, PlayCelebrationAnimation plays only "celeb_4". Nothing in this class sets it back
    /// to false.
    /// </summary>
    public bool celebCompleted;
    public string Name;

    /// <summary>
    /// Point the ball is snapped to in OnCollisionEnter after a goalkeeper throw.
    /// </summary>
    public Transform nodeBall;
    public TypePlayer type;
    /// <summary>
    /// Start overwrites this from the team's speed setting. It is the base speed for off-ball
    /// movement, the return run and walking on or off the pitch.
    /// </summary>
    public float Speed = 1.0f;

    private const float STAMINA_DIVIDER = 64.0f;
    /// <summary>
    /// Update clamps stamina to the range from STAMINA_MIN to STAMINA_MAX every frame. _eventPass
    /// also uses STAMINA_MIN as the lift of a pass that has no receiver.
    /// </summary>
    private const float STAMINA_MIN = 0.3f;
    private const float STAMINA_MAX = 1f;
    /// <summary>
    /// Per-second gain that moving states add to currentAcceleration. Update subtracts 1 per second
    /// before the switch runs, so with the default 3 the net rise is 2 per second, and the value
    /// reaches its clamp of 1 about half a second after starting from rest.
    /// </summary>
    public float accelerationValue = 3f;

    public Ball Ball;

    /// <summary>
    /// Filled once in Start. players holds every object tagged "PlayerTeam1", including this one.
    /// opponents is filled only outside training, so it stays null in training.
    /// </summary>
    private List<GameObject> players;
    private List<GameObject> opponents;

    /// <summary>
    /// Not assigned in this class. It anchors the leash in MOVE_AUTOMATIC and is the target of
    /// GO_ORIGIN and PlayerComeBack.
    /// </summary>
    public Vector3 initialPosition;
    public Vector3 originalPosition;

    private Vector3 actualVelocityPlayer = Vector3.zero;
    private Vector3 oldVelocityPlayer = Vector3.zero;

    private float inputSteer;

    private const float initialDisplacement = 20f;

    public Transform goalPosition;
    public Transform headTransform;

    /// <summary>
    /// Recomputed at the end of every Update from timeToBeSelectable, so a value written elsewhere
    /// lasts at most one frame.
    /// </summary>
    [HideInInspector]
    public bool temporallyUnselectable;
    [HideInInspector]
    public float timeToBeSelectable = 1f;

    /// <summary>
    /// Seeds timeToChangeOwnerAgain, which Update lowers by the frame time every frame.
    /// </summary>
    private const float TIME_TO_CHANGE_OWNER_ALLOWED = 2f;

    /// <summary>
    /// Distance to goal under which the computer carrier shoots. It is re-rolled between 10 and 18
    /// after each computer shot.
    /// </summary>
    private float randomDistanceToShoot;

    /// <summary>
    /// Recorded in Awake. It is restored in LateUpdate whenever this player does not own the ball,
    /// and after shots and tackles.
    /// </summary>
    public float originalCapsuleHeight;
    /// <summary>
    /// prevState changes only through SetState. The many direct writes to state in this class leave
    /// prevState untouched.
    /// </summary>
    private Player_State state, prevState;

    /// <summary>
    /// Leash radius around initialPosition. Beyond it MOVE_AUTOMATIC runs the player back, and
    /// within it the player shifts toward the ball by up to this distance.
    /// </summary>
    public float maxDistanceFromPosition = 3.0f;
    private float timeToRemove = 3.0f;
    /// <summary>
    /// Countdown in Case_Oponent_Attack. It starts at 1 s and is re-rolled to 1–3 s at each pass
    /// check.
    /// </summary>
    private float timeToPass = 1.0f;

    /// <summary>
    /// Multiplies the movement of off-ball running and computer attacking. Update keeps it between
    /// 0.3 and 1.
    /// </summary>
    public float stamina = 1.0f;

    /// <summary>
    /// Filled by name in Start. rightHandBone carries the ball while the "throw" clip plays.
    /// </summary>
    public Transform hand_bone;
    public Transform rightHandBone;
    public CoreGame coreGame;
    public CoreTraining coreTraining;

    /// <summary>
    /// The first wait for a pass lasts 1.5 s. Every wait after an expiry lasts
    /// periodTimeToFinishWaitForPass, 3 s.
    /// </summary>
    private float periodTimeToFinishWaitForPass = 3.0f;
    private float timeToFinishWaitForPass = 1.5f;
    /// <summary>
    /// After this many seconds near its target, STOLE_BALL goes straight for the ball instead of
    /// shadowing the carrier.
    /// </summary>
    private float periodTimeToWaitStole = 3.0f;
    private float timeToChangeOwnerAgain = TIME_TO_CHANGE_OWNER_ALLOWED;

    /// <summary>
    /// Saves the current state into prevState before switching. OnCollisionStay restores prevState
    /// for a player waiting for a pass, so what it restores is whatever this method last saved.
    /// </summary>
    public void SetState(Player_State _state)
    {
        prevState = state;
        state = _state;
    }

    public Player_State GetState()
    {
        return state;
    }
    public Texture barTexture;
    public Texture barstaminaTexture;
    /// <summary>
    /// Width in pixels of the shot power bar, from 0 to 72. OnGUI fills it while the shot button is
    /// held; _eventShoot and _eventThrow read it and then reset it to 0.
    /// </summary>
    private int barPosition;
    Quaternion initialRotation;

    /// <summary>
    /// Looks up the scene-wide CoreGame, Ball and, in training, CoreTraining. Unity runs every
    /// Awake before any Start, so these references exist before Start and Update use them. In
    /// training, the methods that move the player read coreTraining behind a mode check.
    /// </summary>
    private void Awake()
    {
        coreGame = FindObjectOfType(typeof(CoreGame)) as CoreGame;

        if (GameModeManager.mode == GameModeManager.GameMode.TRAINING) 
        {
            coreTraining = FindObjectOfType(typeof(CoreTraining)) as CoreTraining;
        }


        Ball = FindObjectOfType(typeof(Ball)) as Ball;

        // Stops any clip so that nothing plays until Start picks a rest clip.
        GetComponent<Animation>().Stop();

        temporallyUnselectable = false;
        originalCapsuleHeight = GetComponent<CapsuleCollider>().height;
    }


    /// <summary>
    /// A sound is dropped, not queued, while the AudioSource is already playing, so quick repeated
    /// passes give one sound.
    /// </summary>
    public void playPassSound()
    {
        if (ControllerScript.isSoundOn())
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().PlayOneShot(passSound);
            }
        }
    }
    public void playKickSound()
    {
        if (ControllerScript.isSoundOn())
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().PlayOneShot(kickSound);
            }
        }
    }

    /// <summary>
    /// Depth-first, pre-order search that tests the node itself before its children. It returns the
    /// first transform with the exact name, or null if none matches.
    /// </summary>
    Transform SearchHierarchyForBone(Transform current, string name)
    {
        if (current.name == name)
        {
            return current;
        }

        for (int i = 0; i < current.childCount; i++)
        {
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    GoalKeeper goalKeeperOponent;
    private float altura;
    private float opponentAttackSpeed;
    private float playerAttackSpeed;
    private float playerRunningSpeed;

    // Use this for initialization
    void Start()
    {
        // The opponent keeper is looked up once. STOLE_BALL reads its initial_Position, so a
        // player that reaches that state needs this keeper in the scene.
        if (GameObject.FindGameObjectWithTag("GoalKeeper_Opponent"))
            goalKeeperOponent = GameObject.FindGameObjectWithTag("GoalKeeper_Opponent").GetComponent<GoalKeeper>();
        if (gameObject.tag == "OponentTeam")
        {
            // Maps a 0–100-style setting to a speed. For example, a value of 50 gives 50/10 = 5,
            // minus 2 is 3, times 3.5 is 10.5, plus 43 is 53.5, divided by 10 is 5.35; the attack
            // speed subtracts a further 0.1, giving 5.25.
            opponentAttackSpeed = (43f + ((GameConstants.ENEMY_ATTACK_VALUE / 10f - 2f) * 3.5f)) / 10f - 0.1f;

            Speed = (43f + ((GameConstants.ENEMY_SPEED_VALUE / 10f - 2f) * 3.5f)) / 10f;
        }
        else
        {
            playerAttackSpeed = (43f + ((GameConstants.PLAYER_ATTACK_VALUE / 10f - 2f) * 3.5f)) / 10f - 0.1f;
            Speed = (43f + ((GameConstants.PLAYER_SPEED_VALUE / 10f - 2f) * 3.5f)) / 10f;

        }
        // Kept as the base that Case_Controlling multiplies by 2.3 for a sprint or 1.5 for a run,
        // because playerAttackSpeed itself is overwritten every controlled frame.
        playerRunningSpeed = playerAttackSpeed;

        SetRandomDistanceToShoot();

        // Height that LateUpdate pins the player to every frame.
        altura = transform.position.y;

        // The rig must contain a transform named "Bip001 Head". The last line of Start and the
        // power bar in OnGUI dereference headTransform without a null check.
        hand_bone = SearchHierarchyForBone(transform, "Bip001 L Foot");
        rightHandBone = SearchHierarchyForBone(transform, "Bip001 R Hand");
        headTransform = SearchHierarchyForBone(transform, "Bip001 Head");

        radiusCapsule = GetComponent<CapsuleCollider>().radius;
        capsuleCollider = GetComponent<CapsuleCollider>();

        // Built once. Objects tagged later are not seen by the pass target search or by
        // SomeoneInFront.
        players = new List<GameObject>(GameObject.FindGameObjectsWithTag("PlayerTeam1"));

        if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
        {
            opponents = new List<GameObject>(GameObject.FindGameObjectsWithTag("OponentTeam"));
        }

        // Playback speeds of the legacy clips. "shoot" and "pass" are set again below, so they end
        // at 3 and 2.
        GetComponent<Animation>()["jump_backwards"].speed = 1.5f;
        GetComponent<Animation>()["running"].speed = 1.2f;
        GetComponent<Animation>()["pass"].speed = 2.8f;
        GetComponent<Animation>()["rest1"].speed = 1.0f;
        GetComponent<Animation>()["tackle"].speed = 2f;
        GetComponent<Animation>()["sprint_running"].speed = 1.3f;

        AnimationEvent eventTackle = new AnimationEvent();
        // Event times are in clip seconds, so the real delay depends on the clip speed. At a speed
        // of 2, the 0.5 s tackle event fires after 0.25 s.
        eventTackle.time = .5f;
        eventTackle.functionName = "_eventTackle";

        // The events go on the shared clip asset, which every Player and every later scene
        // reuses, so each is added only once (AddEventOnce).
        AddEventOnce(GetComponent<Animation>()["tackle"].clip, eventTackle);

        GetComponent<Animation>()["shoot"].speed = 1.5f;

        // "shoot" gets two _eventShoot events, at 0.4 s and 1.3 s. After the first one releases
        // the ball, the second finds no owner and only zeroes barPosition.
        AnimationEvent eventShoot1 = new AnimationEvent();
        eventShoot1.time = .4f;
        eventShoot1.functionName = "_eventShoot";
        AddEventOnce(GetComponent<Animation>()["shoot"].clip, eventShoot1);

        GetComponent<Animation>()["shoot"].speed = 3f;
        AnimationEvent eventShoot2 = new AnimationEvent();
        eventShoot2.time = 1.3f;
        eventShoot2.functionName = "_eventShoot";
        AddEventOnce(GetComponent<Animation>()["shoot"].clip, eventShoot2);

        GetComponent<Animation>()["pass"].speed = 2f;
        AnimationEvent eventPass = new AnimationEvent();
        eventPass.time = .5f;
        eventPass.functionName = "_eventPass";
        AddEventOnce(GetComponent<Animation>()["pass"].clip, eventPass);

        GetComponent<Animation>()["PowerShoot"].speed = 1f;
        AnimationEvent eventPowerShoot = new AnimationEvent();
        eventPowerShoot.time = .7f;
        eventPowerShoot.functionName = "_eventShoot";
        AddEventOnce(GetComponent<Animation>()["PowerShoot"].clip, eventPowerShoot);

        GetComponent<Animation>()["throw"].speed = 1f;
        AnimationEvent eventThrow = new AnimationEvent();
        eventThrow.time = .8f;
        eventThrow.functionName = "_eventThrow";
        AddEventOnce(GetComponent<Animation>()["throw"].clip, eventThrow);

        // Every player starts in a random rest clip.
        playRestAnimation();

        initialRotation = transform.rotation * headTransform.rotation;
    }

    /// <summary>
    /// An event counts as already present only when both its function name and its exact time
    /// match. The same function at another time is still added.
    /// </summary>
    void AddEventOnce(AnimationClip clip, AnimationEvent animationEvent)
    {
        foreach (AnimationEvent added in clip.events)
        {
            if (added.functionName == animationEvent.functionName && added.time == animationEvent.time)
                return;
        }
        clip.AddEvent(animationEvent);
    }

    /// <summary>
    /// Called by the "pass" clip's event. It does nothing if the player lost the ball during the
    /// wind-up.
    /// </summary>
    void _eventPass()
    {
        if (Ball.owner == this.gameObject)
        {
            if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
            {
                playPassSound();
            }

            // Ownership is released before the launch, so the next player the ball touches can
            // claim it in OnCollisionStay.
            Ball.owner = null;
            GameObject bestWing = null;
            // Vector3.Angle never exceeds 180, so a score still at 1000 after the loop means no
            // teammate was in front.
            float bestWingScore = 1000f;
            if (this.gameObject.tag == "PlayerTeam1")
            {
                foreach (GameObject wing in players)
                {
                    if (wing != this.gameObject)
                    {
                        // A candidate must be in front (local z > 0). The smallest angle from the
                        // passer's facing wins, whatever the distance: with teammates ahead at 10°
                        // and 40°, the one at 10° gets the ball.
                        Vector3 vectorTo = transform.InverseTransformPoint(wing.transform.position);
                        float AngleTo = Vector3.Angle(transform.forward, (wing.transform.position - transform.position));
                        if (vectorTo.z > 0f && AngleTo < bestWingScore)
                        {

                            bestWingScore = AngleTo;
                            bestWing = wing;
                        }
                    }
                }
            }
            else
            {
                foreach (GameObject wing in opponents)
                {
                    if (wing != this.gameObject)
                    {
                        Vector3 vectorTo = transform.InverseTransformPoint(wing.transform.position);
                        float AngleTo = Vector3.Angle(transform.forward, (wing.transform.position - transform.position));
                        if (vectorTo.z > 0f && AngleTo < bestWingScore)
                        {

                            bestWingScore = AngleTo;
                            bestWing = wing;
                        }
                    }
                }
            }

            if (bestWingScore != 1000f)
            {

                transform.LookAt(bestWing.transform.position);
                Player bestPlayerController = bestWing.GetComponent<Player>();
                // The receiver's state is written directly, so its prevState keeps the value saved
                // by its own last SetState call.
                bestPlayerController.state = Player_State.WAITING_FOR_PASS;
                // Marks this passer to follow up. For up to 1.5 s, this player's Update calls
                // activePlayerToMove, which puts the receiver in PICK_BALL every frame and so
                // replaces WAITING_FOR_PASS.
                activePlayer = bestPlayerController.gameObject;
                shouldGetPass = true;
                Ball.inputPlayer = bestWing;

                Vector3 ballDir = (bestWing.transform.position - Ball.transform.position).normalized;

                // Power is 2.5 per unit of distance, clamped to 10–30. A receiver 8 units away
                // gets 20, and one 2 units away gets the floor of 10.
                float power = (bestWing.transform.position - Ball.transform.position).magnitude * 2.5f;

                power = Mathf.Clamp(power, 10, 30);
                // The horizontal speed is power/1.5 and the lift is power/10. A power of 20
                // launches the ball at about 13.3 along the ground and 2 upward.
                Ball.BallRigidbody.velocity = new Vector3(ballDir.x * power / (1.5f), power / 10f,
                    ballDir.z * power / (1.5f));
                Ball.BallRigidbody.AddTorque(new Vector3(Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f)));
                Ball.isPassing = true;
                Ball.passingDest = bestWing.transform;
            }
            else
            {
                // With no receiver, the ball goes straight ahead at 10 along the ground and 3
                // upward.
                Ball.BallRigidbody.velocity = new Vector3(transform.forward.x, STAMINA_MIN, transform.forward.z) * 10.0f;
                Ball.BallRigidbody.AddTorque(new Vector3(Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f)));
                Ball.isPassing = false;
                Ball.passingDest = null;
            }

        }
    }
    /// <summary>
    /// Relies on activePlayer having been set by _eventPass. It faces the receiver toward the
    /// ball's current position each call.
    /// </summary>
    void activePlayerToMove()
    {
        activePlayer.GetComponent<Player>().SetState(Player_State.PICK_BALL);
        activePlayer.transform.LookAt(Ball.transform.position);
    }

    /// <summary>
    /// Called by the shot clips' events. A human shot gets its strength from the held power bar; a
    /// computer shot gets a random strength scaled by the enemy attack setting.
    /// </summary>
    void _eventShoot()
    {
        if (Ball && (Ball.owner == this.gameObject))
        {
            Ball.owner = null;

            // A bar above 30 turns on the ball's trail, and trailOff turns it off after 3 s.
            if (barPosition > 30)
            {
                Ball.GetComponent<TrailRenderer>().enabled = true;

                Invoke("trailOff", 3f);
            }
            if (this.gameObject.tag == "PlayerTeam1")
            {
                // barPosition is an int, so this divides as integers. A full bar of 72 gives
                // 504/15 = 33, and a bar of 20 gives 140/15 = 9, which the clamp below raises to
                // 15.
                float playerPow = (barPosition * 7) / 15;

                if (barPosition > 50)
                {
                    SoundEffectManager.instance.playPowerKickSound();
                }
                else
                {
                    playKickSound();
                }

                playerPow = Mathf.Clamp(playerPow, 15f, 50f);
                // Lift is random, from 4 up to half the power. A power of 33 gives between 4 and
                // 16.5.
                float comeUp = Random.Range(4f, playerPow / 2f);

                // The plain shoot clip uses that random lift. A power shot uses the integer range
                // 4–7, so it stays lower.
                if (gameObject.GetComponent<Animation>().IsPlaying("shoot"))
                {
                    Ball.BallRigidbody.velocity = new Vector3(transform.forward.x * playerPow,
                                                      comeUp, transform.forward.z * playerPow);
                }
                else
                {
                    Debug.Log("power shoot");
                    Ball.BallRigidbody.velocity = new Vector3(transform.forward.x * playerPow,
                    Random.Range(4,8), transform.forward.z * playerPow);
                }

                Ball.BallRigidbody.AddTorque(new Vector3(Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f)));
                barPosition = 0;
            }
            else
            {
                // Integer ranges: power 35–79 and divisor 20–27. With an enemy attack value of 50,
                // a power of 60 and a divisor of 24, the speed is 60·5/24 = 12.5. The random yaw
                // of ±5° that follows scatters the aim.
                float playerPow = Random.Range(35, 80);

                playKickSound();


                float initDisp = Random.Range(20, 28);
                float finalDisplacement = playerPow * (GameConstants.ENEMY_ATTACK_VALUE / 10F) / initDisp;
                float comeUp = Random.Range(4f, finalDisplacement / 3.5f);
                this.transform.Rotate(new Vector3(0, Random.Range(-5f, 5f), 0));
                Ball.BallRigidbody.velocity = new Vector3(transform.forward.x * finalDisplacement,
                                                          comeUp, transform.forward.z * finalDisplacement);
                Ball.BallRigidbody.AddTorque(new Vector3(Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f)));
            }
        }
        else if (Ball)
        {
            // When the ball is already gone, the bar is still cleared, so its value does not carry
            // into the next shot.
            barPosition = 0;
        }
    }

    void trailOff()
    {
        Ball.GetComponent<TrailRenderer>().enabled = false;
    }
    /// <summary>
    /// Called by the "throw" clip's event. Clearing ballTransformToHand stops Update from holding
    /// the ball in the hand.
    /// </summary>
    void _eventThrow()
    {
        coreGame.ballTransformToHand = false;
        Ball.owner = null;
        if (this.gameObject.tag == "PlayerTeam1")
        {
            Debug.Log("GameConstants.PLAYER_ATTACK_VALUE :" + GameConstants.PLAYER_ATTACK_VALUE);

            // With a bar of 72 and an attack value of 50, 72·5/20 = 18. The clamp keeps throws
            // between 15 and 45.
            float playerPow = (barPosition * (GameConstants.PLAYER_ATTACK_VALUE / 10f)) / 20.0f;

            playerPow = Mathf.Clamp(playerPow, 15f, 45f);

            float comeUp = Random.Range(4f, playerPow / 2f);
            Ball.BallRigidbody.velocity = new Vector3(transform.forward.x * playerPow,
                                                      comeUp, transform.forward.z * playerPow);

            Ball.BallRigidbody.AddTorque(new Vector3(Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f)));
            barPosition = 0;
        }
        else
        {
            // A computer throw faces the field centre first. A roll of 50 with an attack value of
            // 50 gives 12.5.
            float playerPow = Random.Range(30, 72);
            float finalDisplacement = playerPow * (GameConstants.ENEMY_ATTACK_VALUE / 10F) / 20.0f;
            float comeUp = Random.Range(4f, finalDisplacement / 2f);
            transform.LookAt(coreGame.center.position);
            Ball.BallRigidbody.velocity = new Vector3(transform.forward.x * finalDisplacement,
                                                      comeUp, transform.forward.z * finalDisplacement);
            Ball.BallRigidbody.AddTorque(new Vector3(Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f)));
        }
        Ball.owner = null;
    }

    /// <summary>
    /// Pops the ball loose with one impulse of 25 forward and 20 up, but only if the tackler is
    /// holding it at that moment.
    /// </summary>
    void _eventTackle()
    {
        if (Ball.owner == this.gameObject)
        {
            Ball.owner = null;
            Ball.BallRigidbody.AddForce((transform.forward * 25.0f) + (new Vector3(0.0f, 20.0f, 0.0f)), ForceMode.Impulse);
        }
    }

    /// <summary>
    /// Eases the facing toward target and sheds speed while turning. dangle is a quarter of the
    /// angle off, so a target 90° away gives dangle 22.5, cuts acceleration by the factor 1 −
    /// 22.5/180 = 0.875, and turns about 5.6° per frame at 60 fps. The angle cannot pass 180, so
    /// the factor never drops below 0.75.
    /// </summary>
    void TurnControlPlayer(Vector3 target)
    {
        float dangle = Vector3.Angle(target - transform.position, transform.forward) / 4.0f;

        currentAcceleration *= 1.0f - Mathf.Clamp(dangle / 180.0f, 0.0f, 0.5f);

        // The side comes from the local x of the target. A target exactly ahead or behind (x = 0)
        // turns left.
        if (transform.InverseTransformPoint(target).x > 0)
        {
            transform.Rotate(0f, dangle * Time.deltaTime * 15f, 0f);
        }
        else
        {
            transform.Rotate(0f, -dangle * Time.deltaTime * 15f, 0f);
        }
    }
    /// <summary>
    /// Shared speed throttle. Update lowers it by 1 per second and clamps it to 0–1 before the
    /// states run. Moving states add to it and multiply their step by it, and SelectWalkOrPlay
    /// treats values above 0.5 as running.
    /// </summary>
    public float currentAcceleration;
    void Reposo()
    {
        playRestAnimation();
    }

    Ray ray;

    float radiusCapsule;
    CapsuleCollider capsuleCollider;

    /// <summary>
    /// Handles the human-selected player: stick movement, pass, shot and tackle buttons. The switch
    /// calls it only for "PlayerTeam1".
    /// </summary>
    void Case_Controlling()
    {
        if (Ball.inputPlayer == gameObject)
        {
            if ((Ball.fVertical != 0) || (Ball.fHorizontal != 0))
            {
                // A loose ball within 3 units is approached directly at twice the attack speed.
                // LookAt snaps the facing, without TurnControlPlayer's easing or loss of speed.
                if ((Ball.owner == null) && Vector3.Distance(transform.position, Ball.transform.position) < 3)
                {
                    SelectWalkOrPlay(2);
                    transform.LookAt(Ball.transform.position);
                    actualVelocityPlayer = transform.forward * playerAttackSpeed * Time.deltaTime * 2f;
                    transform.position += actualVelocityPlayer;
                }
                else
                {

                    Ball.controlPlayer = gameObject;
                    currentAcceleration = currentAcceleration + accelerationValue * Time.deltaTime;
                    oldVelocityPlayer = actualVelocityPlayer;

                    if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                    {
                        // The stick axes come from the coreGame or coreTraining transform, so
                        // input direction follows that object's orientation, not the player's
                        // facing.
                        right = coreGame.transform.right;
                        forward = coreGame.transform.forward;
                    }
                    else
                    {
                        right = coreTraining.transform.right;
                        forward = coreTraining.transform.forward;
                    }

                    right *= Ball.fHorizontal;
                    forward *= Ball.fVertical;

                    if (!ControllerScript.powerEnabled)
                    {
                        // The stick gives a target one stick-length away at the player's own
                        // height, and TurnControlPlayer eases toward it.
                        Vector3 pointPos = transform.position + (right + forward);
                        pointPos.y = transform.position.y;
                    
                        TurnControlPlayer(pointPos);
                    }
                    else
                    {
                        // In power mode the stick direction is ignored: the carrier turns toward
                        // goalPosition and playerPower moves it.
                        if( (Ball.owner == this.gameObject) && ControllerScript.powerEnabled )
                        {
                            TurnControlPlayer(goalPosition.position);
                            playerPower();
                        }
                    }


                    if (Ball.owner == this.gameObject)
                    {
                        SelectWalkOrPlay(currentAcceleration);
                    }
                    else
                    {
                        SelectWalkOrPlay(currentAcceleration);
                    }

                    // With the base of 5.25 from the earlier example, a sprint with the ball moves
                    // at about 12.1, and any other controlled movement at about 7.9, before
                    // scaling by acceleration.
                    if (Ball.owner == this.gameObject && ControllerScript.sprintEnabled)
                    {
                        playerAttackSpeed = playerRunningSpeed * 2.3f;
                    }
                    else
                    {
                        playerAttackSpeed = playerRunningSpeed * 1.5f;
                    }
                    if (Ball.owner && Ball.owner == this.gameObject)
                    {
                        actualVelocityPlayer = transform.forward * playerAttackSpeed * Time.deltaTime * currentAcceleration;
                    }
                    else
                    {
                        actualVelocityPlayer = transform.forward * playerAttackSpeed * Time.deltaTime * currentAcceleration;
                    }

                    transform.position += actualVelocityPlayer;
                }
            }
            else
            {
                // With no stick input, acceleration still builds but the player does not move; it
                // plays a rest clip unless the power dash is active.
                currentAcceleration = currentAcceleration + accelerationValue * Time.deltaTime;

                if( (Ball.owner == this.gameObject) && ControllerScript.powerEnabled )
                {
                    TurnControlPlayer(goalPosition.position);
                    playerPower();
                }
                else
                {
                    if (currentAcceleration > 0)
                    {
                        Reposo();
                    }

                    else
                    {
                        Reposo();
                    }
                }                
            }

            // A pass needs possession. It only starts the clip; the ball leaves at the "pass"
            // event through _eventPass.
            if (Ball.bPassButton && (Ball.owner == this.gameObject))
            {
              
                Ball.timeShootButtonPressed = 0;
                UpdateGameStatsPassValues();

                GetComponent<Animation>().Play("pass");
                timeToBeSelectable = 2f;
                state = Player_State.PASSING;
                Ball.pressiPhonePassButton = false;
            }

            // A shot fires on button release, and only for the player that owns the ball and is
            // the one pressing. The HUD's power flag chooses "PowerShoot" or "shoot" and is
            // cleared at once, so it applies to one shot only.
            if (Ball.pressiPhoneShootButtonEnded && (Ball.owner == this.gameObject) && Ball.playerPressing == gameObject)
            {
                GetComponent<Animation>().CrossFade(GameObject.FindGameObjectWithTag("HudButtonListener").GetComponent<HudButtonListener>().isPowerButtonPressed ? "PowerShoot" : "shoot");
                GameObject.FindGameObjectWithTag("HudButtonListener").GetComponent<HudButtonListener>().isPowerButtonPressed = false;
                
                if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                {
                    coreGame.goalAttempts++;
                    // After a number of attempts equal to the local score plus 2, the shot is
                    // aimed straight at the goal trigger and the count resets; other shots get ±5°
                    // of scatter. With a score of 0, the first shot scatters and the second is
                    // aimed.
                    if (coreGame.goalAttempts >= (coreGame.score_local + 2))
                    {
                        transform.LookAt(GameObject.FindGameObjectWithTag("Goal_Trigger_Opponent").transform.position);
                        coreGame.goalAttempts = 0;
                    }
                    else
                    {
                        transform.Rotate(new Vector3(0, Random.Range(-5f, 5f), 0));
                    }
                }

                timeToBeSelectable = 2f;
                UpdateGameStatsAttackValues();
                state = Player_State.SHOOTING;
                Ball.pressiPhoneShootButtonEnded = false;
            }

            // Drops a stale release flag, so a button released without the ball cannot fire a shot
            // after the ball is won.
            if (Ball.owner != this.gameObject)
            {
                Ball.pressiPhoneShootButtonEnded = false;
            }

            // The pass button without the ball starts a sliding tackle. The "tackle" clip's event
            // knocks the ball loose only if this player holds it when the event fires.
            if (Ball.bPassButton && (Ball.owner != this.gameObject))
            {
                SoundEffectManager.instance.playSkitSound();
                GetComponent<Animation>().Play("tackle");
                state = Player_State.TACKLE;
                Ball.pressiPhonePassButton = false;
            }


        }
        else
        {
            // Once another player becomes the input player, this one hands over to automatic
            // positioning.
            state = Player_State.MOVE_AUTOMATIC;
        }

    }

    /// <summary>
    /// Returns true on the first player in front (local z &gt; 0). This player's own position is
    /// the local origin (z = 0), so it never counts itself. The list must be non-null.
    /// </summary>
    bool SomeoneInFront(List<GameObject> team_players)
    {
        foreach (GameObject player in team_players)
        {
            Vector3 point = transform.InverseTransformPoint(player.transform.position);
            if (point.z > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Computer carrier: runs toward goalPosition each frame, and on timers and distances decides
    /// to pass or shoot.
    /// </summary>
    void Case_Oponent_Attack()
    {
        currentAcceleration = currentAcceleration + accelerationValue * Time.deltaTime;
        SelectWalkOrPlay(currentAcceleration);

        TurnControlPlayer(goalPosition.position);

        if (Ball.owner && Ball.owner == this.gameObject)
        {
            transform.position += transform.forward * opponentAttackSpeed * Time.deltaTime * stamina * currentAcceleration;
        }
        else
        {
            transform.position += transform.forward * opponentAttackSpeed * Time.deltaTime * stamina * currentAcceleration;
        }

        // Every 1–3 s the carrier passes, but only if a teammate is ahead; otherwise the timer
        // just restarts.
        timeToPass -= Time.deltaTime;
        if (timeToPass < 0.0f)
        {
            if (SomeoneInFront(opponents))
            {
                timeToPass = Random.Range(1f, 3f);
                state = Player_State.PASSING;
                UpdateGameStatsPassValues();
                GetComponent<Animation>().Play("pass");
                timeToBeSelectable = 2f;
            }
            else
            {
                timeToPass = Random.Range(1f, 3f);
            }
        }

        float distGoal = (goalPosition.position - transform.position).magnitude;
        Vector3 goalVector = transform.InverseTransformPoint(goalPosition.position);

        float angleGoalVector = Vector3.Angle(transform.forward, (goalPosition.position - transform.position)) + Random.Range(-3, 3);

        // In the goal's local space, z below 1 means the carrier has reached or passed the goal
        // line, so it is forced to pass. A shot check later in the same frame can still replace
        // this state.
        if (goalPosition.InverseTransformPoint(transform.position).z < 1.0f)
        {
            timeToPass = UnityEngine.Random.Range(1f, 3f);
            UpdateGameStatsPassValues();
            GetComponent<Animation>().Play("pass");
            timeToBeSelectable = 1f;
            SetState(Player_State.PASSING);
        }

        // Shoots when closer than the rolled distance, with the goal ahead and within 25° of the
        // facing. The angle gets integer jitter of −3 to 2.
        if (distGoal < randomDistanceToShoot && goalVector.z > 0 && angleGoalVector < 25)
        {
            // The carrier must also be more than 4 units out along the goal's z axis, which keeps
            // it from shooting from almost on the line.
            if (goalPosition.InverseTransformPoint(transform.position).z > 4.0f)
            {
                SetRandomDistanceToShoot();
                UpdateGameStatsAttackValues();
                state = Player_State.SHOOTING;
                GetComponent<Animation>().Play(randomDistanceToShoot > 8 ? "shoot" : "shoot");
                timeToBeSelectable = 1f;
                temporallyUnselectable = true;
            }
        }

        if (distGoal < 15 && goalVector.z > 0)
        {
        }
        else
        {
            // Replay recording stops whenever the carrier is 15 or more units from goal, or the
            // goal is behind it.
            ReplayManager.stopRecording();
        }
    }

    void SetRandomDistanceToShoot()
    {
        randomDistanceToShoot = Random.Range(10f, 18f);
    }

    /// <summary>
    /// Runs after Update and the legacy animation step. It restores the capsule of players without
    /// the ball, pins y to altura and removes pitch and roll, so no movement or clip can lift or
    /// tilt the body.
    /// </summary>
    void LateUpdate()
    {
        {
            if (Ball)
            {
                if (!Ball.owner || Ball.owner != gameObject)
                {
                    GetComponent<CapsuleCollider>().height = originalCapsuleHeight;
                }
            }

            transform.position = new Vector3(transform.position.x, altura, transform.position.z);
            transform.rotation = Quaternion.Euler(0f, transform.rotation.eulerAngles.y, 0f);
        }
    }

    /// <summary>
    /// Off-ball positioning inside the leash. The target is initialPosition shifted up to
    /// maxDistanceFromPosition toward the ball.
    /// </summary>
    void MoveInsideLimits(float distBall)
    {
        Vector3 ball = Ball.transform.position;
        Vector3 dirBallWing = (ball - transform.position).normalized;
        Vector3 actualPos = initialPosition + (dirBallWing * maxDistanceFromPosition);
        Vector3 playerPos = actualPos;

        // With the ball more than 5 units away, the target is taken in local space. Between 2 and
        // 5 units, the local origin is used, so the magnitude is 0 and the player coasts. At 2 or
        // less, or exactly 5, playerPos keeps the world-space point.
        if (distBall > 5)
        {
            playerPos = transform.InverseTransformPoint(actualPos);
        }
        else if (distBall > 2 && distBall < 5)
        {
            playerPos = transform.InverseTransformPoint(transform.position);
        }
        else if (distBall < 2)
        {
        }

        // Within 1.5 units, the player coasts straight on its remaining acceleration and rests
        // when that reaches 0.
        if (playerPos.magnitude < 1.5f)
        {
            timeToRemove = 0;

            if (currentAcceleration > 0)
            {
                actualVelocityPlayer = transform.forward * Time.deltaTime * 2f * Speed * currentAcceleration;
                transform.position += actualVelocityPlayer;

                SelectWalkOrPlay(currentAcceleration);
            }
            else
            {
                Reposo();
            }
        }
        else
        {
            // playerPos is converted back to world space, and the player steers toward it at Speed
            // scaled by stamina.
            TurnControlPlayer(transform.TransformPoint(playerPos));

            currentAcceleration = currentAcceleration + accelerationValue * Time.deltaTime;
            SelectWalkOrPlay(currentAcceleration);

            transform.position += transform.forward * Time.deltaTime * stamina * Speed * currentAcceleration;

        }
    }

    /// <summary>
    /// Runs the player back toward initialPosition without the stamina factor. The clip follows the
    /// global sprint flag for either team.
    /// </summary>
    void PlayerComeBack()
    {
        currentAcceleration = currentAcceleration + accelerationValue * Time.deltaTime;

        TurnControlPlayer(initialPosition);
        if (ControllerScript.sprintEnabled)
        {
            GetComponent<Animation>().Play("sprint_running");
        }
        else
        {
            GetComponent<Animation>().Play("running");
        }
        transform.position += transform.forward * Time.deltaTime * Speed * currentAcceleration;
    }

    /// <summary>
    /// Casts a ray forward from just outside the capsule front, 0.5 above its centre, on the
    /// Default layer. On a hit, a moving player is pushed back along the hit normal by the unused
    /// part of the distance, and acceleration stops.
    /// </summary>
    void CheckRayCollision(float distance)
    {
        // Walls collision detect at player collider
        ray = new Ray(transform.position + capsuleCollider.center + new Vector3(0f, .5f, 0f) + transform.forward * (radiusCapsule + 0.3f), transform.forward);
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit, distance, 1 << LayerMask.NameToLayer("Default")))
        {
            if (currentAcceleration > 0)
            {
                transform.position += hit.normal * (distance - hit.distance);
            }
            currentAcceleration = 0f;
        }
    }

    private bool isWaitFor3SecondsComplete;

    public GameObject ballPositionDurningThrow;
    public Transform goalTargetKickPosition;
    public GameObject groundEntryGatePosition;

    void resetPlayerPos()
    {
        coreGame.SetState(CoreGame.InGameState.KICK_OFF);
    }


    private string winAnimation;

    private GameObject activePlayer;
    private Vector3 right;
    private Vector3 forward;
    public AudioClip passSound;
    public AudioClip kickSound;
    public AudioClip skitSound;
    /// <summary>
    /// Per-frame order: celebration drift, ball held in the hand for a throw, pass follow-up,
    /// replay control, timer decay, the state switch, then the selectability flag. Acceleration is
    /// decayed and clamped before the switch, so each state adds to an already clamped value.
    /// </summary>
    void Update()
    {

        // While a celebration clip plays, the player drifts forward at 1 unit per second.
        if (GetComponent<Animation>().IsPlaying("celeb_1") ||
            GetComponent<Animation>().IsPlaying("celeb_2") ||
            GetComponent<Animation>().IsPlaying("celeb_3"))
        {
            transform.position += transform.forward * 1f * Time.deltaTime * 1f;
        }

        if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
        {
            // Once sideTrigger is set, ballTransformToHand stays true until _eventThrow clears it.
            // While "throw" plays, the ball is moved to the right hand every frame.
            if (coreGame.sideTrigger)
            {
                coreGame.ballTransformToHand = true;
            }
            if (coreGame.ballTransformToHand && GetComponent<Animation>().IsPlaying("throw"))
            {
                Ball.transform.position = gameObject.GetComponent<Player>().rightHandBone.position;
            }
        }
        if (shouldGetPass)
        {
            timeSpan += Time.deltaTime;
            activePlayerToMove();
            // The follow-up ends after 1.5 s or as soon as the receiver owns the ball, whichever
            // comes first.
            if (timeSpan > 1.5f || activePlayer == Ball.owner)
            {
                shouldGetPass = false;
                timeSpan = 0;
            }
        }
        if (state == Player_State.CONTROLLING)
        {
            if (Ball.owner == this.gameObject)
            {
                if (gameObject.tag != "OponentTeam")
                {
                    float distGoal = (goalPosition.position - transform.position).magnitude;
                    Vector3 goalVector = transform.InverseTransformPoint(goalPosition.position);
                    // A human carrier within 30 units of goal and facing it starts replay
                    // recording; anywhere else it stops recording.
                    if (distGoal < 30 && goalVector.z > 0)
                    {
                        ReplayManager.startRecording();
                    }
                    else
                    {
                        ReplayManager.stopRecording();
                    }
                }
            }
        }
        timeToChangeOwnerAgain -= Time.deltaTime;
        // Decays by 1 per second. With no state adding to it, a full value of 1 drops to 0 in one
        // second.
        currentAcceleration -= (1 * Time.deltaTime);
        currentAcceleration = Mathf.Clamp(currentAcceleration, 0, 1.0f);
        stamina = Mathf.Clamp(stamina, STAMINA_MIN, STAMINA_MAX);

        switch (state)
        {
            case Player_State.CELEBRATION:
                // CELEBRATION plays a clip and waits. CELEBRATION_WAITING goes back to CELEBRATION
                // when that clip ends, so celebrating loops until another state is set.
                PlayCelebrationAnimation();
                state = Player_State.CELEBRATION_WAITING;
                break;

            case Player_State.VICTORY_RUN:
                // Runs at a fixed 7.5 units per second toward the team's own keeper and stops
                // within 40 units of it.
                Vector3 PosGoalkeeper = transform.InverseTransformPoint(coreGame.goalKeeperOwn.transform.position);

                TurnControlPlayer(coreGame.goalKeeperOwn.transform.position);
                transform.position += transform.forward * 1f * Time.deltaTime * 7.5f;
                GetComponent<Animation>().Play("running");
                if (PosGoalkeeper.magnitude < 40.0f)
                {
                    state = Player_State.CELEBRATION_WAITING;
                }
                break;

            case Player_State.CELEBRATION_WAITING:

                if (GetComponent<Animation>().IsPlaying(winAnimation) == false)
                {
                    state = Player_State.CELEBRATION;
                }
                break;
            case Player_State.SAD:
                GetComponent<Animation>().Play("rest1");
                break;
            case Player_State.PREPARE_TO_KICK_OFF:
                playRestAnimation();

                if (Ball)
                    transform.LookAt(new Vector3(Ball.transform.position.x, transform.position.y, Ball.transform.position.z));
                break;
            case Player_State.KICK_OFFER:
                playRestAnimation();
                // Human kick-off starts on any button. The computer waits 3 seconds (a new
                // coroutine starts every frame until the first one completes); the flag is reset
                // when it kicks off, so the next kick-off waits again.
                if (Ball.bPassButton || Ball.bShootButton ||
                    (gameObject.tag == "OponentTeam" && isWaitFor3SecondsComplete))
                {
                    UpdateGameStatsPassValues();
                    isWaitFor3SecondsComplete = false;
                    GetComponent<Animation>().Play("pass");
                    timeToBeSelectable = 2f;
                    state = Player_State.PASSING;
                    coreGame.SetState(CoreGame.InGameState.KICK_OFF);
                }
                else if (gameObject.tag == "OponentTeam")
                {
                    StartCoroutine(WaitBeforeKickOff(3));
                }
                break;
            case Player_State.SAQUE_BANDA:
                break;

            case Player_State.SAQUE_CORNER:
                break;


            case Player_State.CHANGE_DIRECTION:
                break;

            case Player_State.CONTROLLING:
                if (this.gameObject.tag == "PlayerTeam1")
                {
                    Case_Controlling();
                }
                break;

            case Player_State.OPONENT_ATTACK:
                Case_Oponent_Attack();
                break;

            case Player_State.PICK_BALL:
                
                // Moves forward at a fixed 6 units per second. The state ends on the first frame
                // in which "entrada" is not playing; computer players go on to OPONENT_ATTACK and
                // human players to MOVE_AUTOMATIC.
                transform.position += transform.forward * Time.deltaTime * 6;
                GetComponent<Animation>().CrossFade("running");
                if (GetComponent<Animation>().IsPlaying("entrada") == false)
                {
                    state = gameObject.tag == "OponentTeam" ? Player_State.OPONENT_ATTACK : Player_State.MOVE_AUTOMATIC;
                }
                break;

            case Player_State.SHOOTING:
                // Leaves SHOOTING only when none of the shot or throw clips is still playing, then
                // restores the capsule.
                if (!GetComponent<Animation>().IsPlaying("shoot") && !GetComponent<Animation>().IsPlaying("PowerShoot") && !GetComponent<Animation>().IsPlaying("throw"))
                {
                    Ball.timeShootButtonPressed = 0;
                    state = Player_State.MOVE_AUTOMATIC;
                    GetComponent<CapsuleCollider>().height = originalCapsuleHeight;
                }
                break;

            case Player_State.PASSING:

                // After a pass, match play moves on to automatic positioning, but training returns
                // to CONTROLLING so the same player keeps the input.
                if (!GetComponent<Animation>().IsPlaying("pass"))
                {
                    if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                    {
                        state = Player_State.MOVE_AUTOMATIC;
                    }
                    else
                    {
                        state = Player_State.CONTROLLING;
                    }
                }
                break;

            case Player_State.GO_ORIGIN:
                currentAcceleration = currentAcceleration + accelerationValue * Time.deltaTime;
                SelectWalkOrPlay(currentAcceleration);

                Vector3 origin = transform.InverseTransformPoint(initialPosition);

                TurnControlPlayer(initialPosition);
                transform.position += transform.forward * 1f * Time.deltaTime * Speed * currentAcceleration;

                // Arriving within 1 unit of initialPosition ends the return and the player rests.
                if (origin.magnitude < 1.0f)
                {
                    state = Player_State.RESTING;
                }
                break;

            case Player_State.MOVE_AUTOMATIC:
                // Resetting the shadow timer here means every new STOLE_BALL period starts fresh.
                timeToWaitStole = 0;
                timeToRemove += Time.deltaTime;

                float distOrigin = (transform.position - initialPosition).magnitude;
                float distBall = (transform.position - Ball.transform.position).magnitude;

                // Outside the leash, the player runs back ignoring the ball; inside it, the player
                // shifts toward the ball.
                if (distOrigin > maxDistanceFromPosition)
                {
                    PlayerComeBack();
                }
                else
                {
                    MoveInsideLimits(distBall);
                }

                break;

            case Player_State.RESTING:
                transform.LookAt(new Vector3(Ball.GetComponent<Transform>().position.x, transform.position.y,
                                             Ball.GetComponent<Transform>().position.z));
                Reposo();
                break;

            case Player_State.ONE_STEP_BACK:
                if (!GetComponent<Animation>().IsPlaying("jump_backwards"))
                {
                    state = Player_State.MOVE_AUTOMATIC;
                }
                // Steps back at 4 units per second while "jump_backwards" plays.
                transform.position -= transform.forward * Time.deltaTime * 4.0f;
                break;

            // Computer defender chasing the ball. It hands over to attacking once a computer
            // teammate has held the ball for 0.6 s, and meanwhile shadows or approaches the ball.
            case Player_State.STOLE_BALL:
                if (Ball.owner != null && Ball.owner.tag == "OponentTeam" && gameObject.tag == "OponentTeam")
                {
                    stoleTime += Time.deltaTime * 2;
                    if (stoleTime > 1.2f)
                    {
                        state = Player_State.OPONENT_ATTACK;
                        stoleTime = 0;
                    }
                }
                // x and z are rounded, so the 1-unit arrival test below uses whole-unit positions.
                Vector3 playerPos = new Vector3(Mathf.Round(transform.position.x), transform.position.y,
                                                Mathf.Round(transform.position.z));

                dirGeneral = (goalKeeperOponent.initial_Position - transform.position).normalized;


                currentAcceleration = currentAcceleration + accelerationValue * Time.deltaTime;
                GetComponent<CapsuleCollider>().height = originalCapsuleHeight * 1f;

                Vector3 ballObjetive;
                // Go to a position near the enemy player (So we do it more realistic)
                if (Ball.owner && Ball.owner.tag == "PlayerTeam1")
                {
                    // Against a human carrier, the target is 4 units from the carrier along this
                    // defender's direction to the opponent keeper's start. The defender stands off
                    // instead of running into the carrier.
                    ballObjetive = Ball.owner.transform.position + (dirGeneral * 4f);
                }
                else if (Ball.owner && Ball.owner.tag == "GoalKeeper")
                {
                    ballObjetive = GameObject.FindGameObjectWithTag("GoalKeeper_Opponent").transform.position;
                }
                else
                {
                    ballObjetive = Ball.transform.position;
                }

                Vector3 ballPos = transform.InverseTransformPoint(Ball.transform.position);

                // After more than 3 s waiting near the target, the defender goes for the ball
                // directly.
                if (timeToWaitStole > periodTimeToWaitStole)
                {
                    ballObjetive = Ball.transform.position;
                }

                if ((ballObjetive - playerPos).magnitude > 1f)
                {
                    TurnControlPlayer(ballObjetive);
                    SelectWalkOrPlay(currentAcceleration);
                    transform.position += transform.forward * Time.deltaTime * Speed * currentAcceleration;
                }
                else
                {
                    timeToWaitStole += Time.deltaTime;
                    // Next to a human carrier, the defender stops, rests and turns toward the
                    // carrier over 0.5 s. Next to a loose ball, it keeps running at it.
                    if (Ball.owner && Ball.owner.tag == "PlayerTeam1")
                    {
                        currentAcceleration = 0;
                        GetComponent<Animation>().Play("rest1");
                        iTween.LookTo(gameObject, Ball.owner.transform.position, 0.5f);
                    }
                    if (Ball.owner == null)
                    {
                        TurnControlPlayer(ballObjetive);

                        SelectWalkOrPlay(currentAcceleration);

                        transform.position += transform.forward * Time.deltaTime * Speed * currentAcceleration;
                    }
                }
                // The ball must sit just ahead, less than 1 unit away. Each frame in that spot,
                // Random.Range(0, 3) gives 0, 1 or 2, so a tackle starts on 2, about one frame in
                // three.
                if (Ball.owner && Ball.owner != this.gameObject && Ball.owner.tag == "PlayerTeam1"
                    && ballPos.z > 0 && ballPos.z < 1 && ballPos.x > -2 && ballPos.x < 2 && ballPos.magnitude < 1)
                {
                    int randInt = Random.Range(0, 3);
                    if (randInt == 2)
                    {
                        timeToWaitStole = 0;

                        GetComponent<Animation>().Play("tackle");
                        SoundEffectManager.instance.playSkitSound();
                        state = Player_State.TACKLE;
                    }
                }

                break;
            case Player_State.TACKLE:

                if (GetComponent<Animation>().IsPlaying("tackle"))
                {
                    // The slide slows as the clip plays. Halfway through (normalizedTime 0.5) at
                    // full acceleration it moves at 5 units per second. The clamp keeps at least
                    // half that speed even from rest.
                    transform.position += transform.forward * (Time.deltaTime *
                                                               (1.0f - GetComponent<Animation>()["tackle"].normalizedTime) * 10.0f *
                                                               Mathf.Clamp(currentAcceleration, 0.5f, 1f));
                }
                else
                {
                    GetComponent<CapsuleCollider>().height = originalCapsuleHeight;

                    Reposo();
                    temporallyUnselectable = false;
                    // After the slide, human players return to positioning and computer players
                    // resume the chase.
                    state = gameObject.tag == "PlayerTeam1" ? Player_State.MOVE_AUTOMATIC : Player_State.STOLE_BALL;
                }
                break;

            case Player_State.WAITING_FOR_PASS:
                // Waiting ends after the current countdown, first 1.5 s and 3 s after each reset.
                // Meanwhile the player turns toward the ball's side at 180° per second.
                timeToFinishWaitForPass -= Time.deltaTime;
                if (timeToFinishWaitForPass < 0)
                {
                    timeToFinishWaitForPass = periodTimeToFinishWaitForPass;
                    state = Player_State.MOVE_AUTOMATIC;
                }
                Vector3 ball = transform.InverseTransformPoint(Ball.transform.position);
                transform.Rotate(ball.x > 0 ? new Vector3(0.0f, 180 * Time.deltaTime, 0.0f) : new Vector3(0.0f, -180 * Time.deltaTime, 0.0f));

                GetComponent<Animation>().Play("rest1");
                break;

            case Player_State.WALK_OUT_GROUND:
                GetComponent<Animation>().Play("walking");
                gameObject.transform.LookAt(groundEntryGatePosition.transform);
                // Walks at 0.3 × Speed. A Speed of 5.35 gives about 1.6 units per second.
                transform.position += transform.forward * Time.deltaTime * Speed * 0.2f * 1.5f;
                break;
            case Player_State.WALK_IN_GROUND:
                GetComponent<Animation>().Play("walking");
                transform.position += transform.forward * Time.deltaTime * Speed * 0.2f * 1.5f;
                break;

        }
        // Shots and passes set this to 1 or 2 s. The player stays unselectable until the countdown
        // goes below zero.
        timeToBeSelectable -= Time.deltaTime;
        if (timeToBeSelectable < 0f)
        {
            temporallyUnselectable = false;
        }
        else
        {
            temporallyUnselectable = true;
        }
    }

    Vector3 dirGeneral;
    float timeToWaitStole;

    /// <summary>
    /// Touching the ball ends any pass in flight and records lastTouched. A player that is not
    /// waiting for a pass takes possession when the ball is below 0.55 in local height. A player
    /// waiting for a pass goes back to its saved state.
    /// </summary>
    void OnCollisionStay(Collision coll)
    {
        if (coll.collider.transform.gameObject.tag == "Ball")
        {
            Ball.isPassing = false;
            Ball.passingDest = null;

            if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
            {
                coreGame.lastTouched = gameObject;
            }

            if (state == Player_State.TACKLE)
            {
                // During a tackle, the ball is shoved 1 unit forward each physics step of contact.
                Ball.transform.position += transform.forward;
            }


            Vector3 ballOrientation = transform.InverseTransformPoint(Ball.gameObject.transform.position);
            if (GetState() != Player_State.WAITING_FOR_PASS)
            {
                if (ballOrientation.y < 0.55f)
                {
                    coll.rigidbody.rotation = Quaternion.identity;
                    GameObject ball = coll.collider.transform.gameObject;
                    ball.GetComponent<Ball>().owner = this.gameObject;
                    // A computer player that gains the ball starts attacking, unless it is
                    // tackling or in CORNER_KICK.
                    if (GameModeManager.mode != GameModeManager.GameMode.TRAINING && gameObject.tag == "OponentTeam" && !GetComponent<Animation>().IsPlaying("tackle"))
                    {
                        if (state != Player_State.CORNER_KICK)
                        {
                            state = Player_State.OPONENT_ATTACK;
                        }
                    }
                }
            }
            else
            {
                // SetState(prevState) swaps the pair: state becomes the saved value, and prevState
                // becomes WAITING_FOR_PASS.
                SetState(prevState);
            }
        }

    }

    void OnCollisionEnter(Collision coll)
    {
        // A loose ball stops dead on contact. After a keeper throw, it is also snapped to nodeBall
        // and the shared flag is cleared.
        if (coll.collider.transform.gameObject.tag == "Ball" && !Ball.passingDest)
        {

            if (GoalKeeper.keeperThrow)
            {
                coll.collider.transform.position = nodeBall.position;
                GoalKeeper.keeperThrow = false;

            }

            coll.collider.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Ball.isPassing = false;
        }
        if (coll.collider.transform.gameObject.tag == "Ball" && Ball.passingDest)
        {
            coll.collider.GetComponent<Rigidbody>().velocity = Vector3.zero;
            // A ball in a pass stops on contact, and the intended receiver, which may not be this
            // player, returns to automatic positioning.
            Ball.passingDest.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
            Ball.isPassing = false;
            Ball.passingDest = null;
        }
        if ((coll.collider.tag == "Scenary") || (coll.collider.tag == "PlayerTeam1") ||
            (coll.collider.tag == "OponentTeam"))
        {
            // Pushes the player out along the flattened contact normal by the overlap plus 0.1.
            // With a radius of 0.5 and a contact 0.4 from the capsule centre, the push is 0.2, and
            // it applies only while moving.
            ContactPoint contact = coll.contacts[0];
            Vector3 rebound = new Vector3(contact.normal.x, 0, contact.normal.z);
            Vector3 player = new Vector3(transform.position.x + capsuleCollider.center.x, contact.point.y,
                                         transform.position.z + capsuleCollider.center.z);
            float playerContactDist = (contact.point - player).magnitude;

            if (currentAcceleration > 0)
            {
                transform.position += rebound * (radiusCapsule - playerContactDist + 0.1f);
            }

            // Hitting scenery stops the player and drops the ball.
            if (coll.collider.tag == "Scenary")
            {
                currentAcceleration = 0f;
            }
            if ((Ball.owner == this.gameObject) && (coll.collider.tag == "Scenary"))
            {
                Ball.owner = null;
            }
        }
    }

    /// <summary>
    /// Above 0.5 it crossfades to a run, or a sprint when the global sprint flag is on; at 0.5 or
    /// below it crossfades to a walk.
    /// </summary>
    private void SelectWalkOrPlay(float result)
    {
        if (result > 0.5f)
        {
            if (ControllerScript.sprintEnabled)
            {
                GetComponent<Animation>().CrossFade("sprint_running");
            }
            else
            {
                GetComponent<Animation>().CrossFade(stamina < 0.5f ? "running" : "running");
            }
        }
        else
        {
            GetComponent<Animation>().CrossFade("walking");
        }
    }


    /// <summary>
    /// Draws the shot power bar above the head of the human carrier while the shot button or X is
    /// held. Screen y is flipped because GUI coordinates start at the top. The width drawn is from
    /// the previous call, since the bar updates after drawing.
    /// </summary>
    void OnGUI()
    {

        if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
        {
            if (Ball && (Ball.timeShootButtonPressed > 0) && (Ball.owner == this.gameObject) && (Ball.inputPlayer == this.gameObject))
            {
                if (Ball.pressiPhoneShootButton || Input.GetKey(KeyCode.X))
                {
                    if (!coreGame.sideTrigger)
                    {
                        Vector3 BarPoint = Camera.main.WorldToScreenPoint(headTransform.position + new Vector3(0, .8f, 0));
                        GUI.DrawTexture(new Rect(BarPoint.x - 30, Screen.height - BarPoint.y, barPosition, 10f), barTexture);
                        // The bar fills at 128 pixels per second and caps at 72. A 0.5 s hold
                        // gives 64, and 0.6 s gives 76, which the cap lowers to 72.
                        barPosition = (int)(Ball.timeShootButtonPressed * 128f);
                        if (barPosition >= 72)
                        {
                            barPosition = 72;
                        }
                    }

                }
            }
        }
    }


    private void playRestAnimation()
    {
        bool aniIsPlaying = GetComponent<Animation>().IsPlaying("rest1") ||
            GetComponent<Animation>().IsPlaying("rest2") ||
            GetComponent<Animation>().IsPlaying("rest3") ||
            GetComponent<Animation>().IsPlaying("rest4") ||
            GetComponent<Animation>().IsPlaying("rest5");
        if (aniIsPlaying)
        {
        }
        else
        {
            // The integer range gives 1–4, so "rest5" is never started here, only recognised as
            // already playing.
            int ranNum = Random.Range(1, 5);
            GetComponent<Animation>().Play("rest" + ranNum);
        }

    }
    private void PlayCelebrationAnimation()
    {
        // The first celebration is random. Every later call plays "celeb_4", and winAnimation
        // names it, so the waiting check watches the clip that plays.
        string[] animClips = { "celeb_1", "celeb_2", "celeb_3", "celeb_4" };
        winAnimation = animClips[Random.Range(0, animClips.Length)];

        if (!celebCompleted)
        {
            GetComponent<Animation>().CrossFade(winAnimation);
            celebCompleted = true;
        }
        else
        {
            winAnimation = "celeb_4";
            GetComponent<Animation>().CrossFade("celeb_4");
        }
    }

    /// <summary>
    /// Started by KICK_OFFER on every waiting frame. Each coroutine sets the flag after its delay,
    /// and the first to finish lets the computer kick off.
    /// </summary>
    IEnumerator WaitBeforeKickOff(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        isWaitFor3SecondsComplete = true;
    }

    /// <summary>
    /// Any tag other than "PlayerTeam1" counts for the other team.
    /// </summary>
    private void UpdateGameStatsPassValues()
    {
        if (this.gameObject.tag == "PlayerTeam1")
        {
            GameStatsScript.ownTeamPasses++;
        }
        else
        {
            GameStatsScript.otherTeamPasses++;
        }
    }

    private void UpdateGameStatsAttackValues()
    {
        if (this.gameObject.tag == "PlayerTeam1")
        {
            GameStatsScript.ownTeamAttacks++;
        }
        else
        {
            GameStatsScript.otherTeamAttacks++;
        }
    }

    /// <summary>
    /// Immediate-mode buttons, so they work only when called from OnGUI. Each click changes Speed
    /// by 0.2 and sets both attack speeds to the new Speed.
    /// </summary>
    private void speedvarybuttons()
    {
        if (GUI.Button(new Rect(200, Screen.height - 75, Screen.width - 400, 30), "increase speed" + Speed))
        {
            Speed = Speed + 0.2f;
            playerAttackSpeed = Speed;
            opponentAttackSpeed = Speed;
        }
        if (GUI.Button(new Rect(200, Screen.height - 50, Screen.width - 400, 30), "decrase speed " + Speed))
        {
            Speed = Speed - 0.2f;
            playerAttackSpeed = Speed;
            opponentAttackSpeed = Speed;
        }
        if (GUI.Button(new Rect(200, Screen.height - 25, Screen.width - 400, 30), "Half"))
        {
        }
    }

    /// <summary>
    /// Power dash, called each frame while the carrier is in power mode. Farther than 16 units from
    /// goal, it disables the ball's collider and runs at five times the attack speed, reporting the
    /// kick button as pressed. Within 16 units, it re-enables the collider and reports the button
    /// as released.
    /// </summary>
    private void playerPower()
    {
        if(Vector3.Distance( transform.position, goalPosition.position) < 16f)
        {
            Ball.GetComponent<Collider>().enabled = true;
            GameObject.FindGameObjectWithTag("HudButtonListener").GetComponent<HudButtonListener>().kickButtonReleased();
        }
        else
        {
            Ball.GetComponent<Collider>().enabled = false;
            actualVelocityPlayer = transform.forward * playerAttackSpeed * Time.deltaTime * currentAcceleration * 5f;
            transform.position += actualVelocityPlayer;
            SelectWalkOrPlay(currentAcceleration);
            GameObject.FindGameObjectWithTag("HudButtonListener").GetComponent<HudButtonListener>().kickButtonPressed();
        }
    }

}
