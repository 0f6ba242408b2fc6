using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The match ball (tag "Ball"). Each frame it reads the keys and the HUD's button flags, hands
/// control to the local player who has the ball or is nearest to it, keeps an owned ball at the
/// owner's feet and sends the two nearest opponents after it. Ownership itself changes on contact
/// (Player.OnCollisionStay) and in the kick events that release it.
/// </summary>
public class Ball : MonoBehaviour {

	public GameObject owner;
	public GameObject lastBallOwner;
	public GameObject inputPlayer;
	public GameObject controlPlayer;
	public GameObject playerPressing;
	public Rigidbody BallRigidbody;

	public float fHorizontal;
	public float fVertical;
	public float timeShootButtonPressed;

	public bool bPassButton;
	public bool bShootButton;
	public bool pressiPhonePassButton;
	public bool pressiPhoneShootButton;
	public bool pressiPhoneShootButtonEnded;
	public bool isPassing;
	public Transform passingDest;

	CoreGame coreGame;
	CoreTraining coreTraining;
	List<Player> players = new List<Player> ();
	List<Player> opponents = new List<Player> ();

	void Awake () {
		BallRigidbody = GetComponent<Rigidbody> ();
	}

	void Start () {
		coreGame = FindObjectOfType (typeof(CoreGame)) as CoreGame;
		coreTraining = FindObjectOfType (typeof(CoreTraining)) as CoreTraining;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag ("PlayerTeam1")) {
			players.Add (go.GetComponent<Player> ());
		}
		foreach (GameObject go in GameObject.FindGameObjectsWithTag ("OponentTeam")) {
			opponents.Add (go.GetComponent<Player> ());
		}
	}

	void Update () {
		// Arrow keys steer like the joystick; Z passes (once per press), X held is the kick button.
		fHorizontal = (Input.GetKey (KeyCode.RightArrow) ? 1f : 0f) - (Input.GetKey (KeyCode.LeftArrow) ? 1f : 0f);
		fVertical = (Input.GetKey (KeyCode.UpArrow) ? 1f : 0f) - (Input.GetKey (KeyCode.DownArrow) ? 1f : 0f);
		bPassButton = pressiPhonePassButton || Input.GetKeyDown (KeyCode.Z);

		bool shootHeld = pressiPhoneShootButton || Input.GetKey (KeyCode.X);
		if (shootHeld) {
			// A new press starts the power count and remembers who pressed.
			if (!bShootButton) {
				timeShootButtonPressed = 0;
				playerPressing = inputPlayer;
			}
			timeShootButtonPressed += Time.deltaTime;
		}
		bShootButton = shootHeld;
		if (Input.GetKeyUp (KeyCode.X)) {
			pressiPhoneShootButtonEnded = true;
		}

		if (owner != null) {
			lastBallOwner = owner;
		}

		bool playing = coreGame != null ? coreGame.GetState () == CoreGame.InGameState.PLAYING && !coreGame.isGoalScored
			: coreTraining != null && coreTraining.GetState () == CoreTraining.InGameState.PLAYING;
		if (playing) {
			ChooseInputPlayer ();
			SendOpponents ();
		}
	}

	/// <summary>
	/// The local owner keeps control; during a pass to a mate the receiver has it; otherwise the
	/// nearest selectable local player takes over once he is clearly nearer than the current one.
	/// </summary>
	void ChooseInputPlayer () {
		GameObject candidate = null;
		if (owner != null && owner.tag == "PlayerTeam1") {
			candidate = owner;
		} else if (isPassing && passingDest != null && passingDest.tag == "PlayerTeam1") {
			candidate = passingDest.gameObject;
		} else {
			float best = 1000f;
			foreach (Player p in players) {
				float d = Vector3.Distance (p.transform.position, transform.position);
				if (p.gameObject.activeInHierarchy && !p.temporallyUnselectable && d < best) {
					best = d;
					candidate = p.gameObject;
				}
			}
			if (inputPlayer != null && candidate != null && inputPlayer.tag == "PlayerTeam1" && !inputPlayer.GetComponent<Player> ().temporallyUnselectable
				&& Vector3.Distance (inputPlayer.transform.position, transform.position) < best + 1.5f) {
				candidate = inputPlayer;
			}
		}
		if (candidate == null) {
			return;
		}
		inputPlayer = candidate;
		controlPlayer = candidate;

		foreach (Player p in players) {
			Player.Player_State st = p.GetState ();
			if (p.gameObject == inputPlayer) {
				if (st == Player.Player_State.MOVE_AUTOMATIC || st == Player.Player_State.RESTING ||
					st == Player.Player_State.GO_ORIGIN || st == Player.Player_State.PREPARE_TO_KICK_OFF) {
					p.SetState (Player.Player_State.CONTROLLING);
				}
			} else if (st == Player.Player_State.RESTING) {
				// Set pieces leave everyone resting; play releases them.
				p.SetState (Player.Player_State.MOVE_AUTOMATIC);
			}
		}
	}

	/// <summary>
	/// While the opponents do not have the ball, their two nearest players chase it and the rest
	/// keep their places. With the ball, they attack on their own (Player).
	/// </summary>
	void SendOpponents () {
		if (owner != null && (owner.tag == "OponentTeam" || owner.tag == "GoalKeeper_Opponent")) {
			return;
		}
		opponents.Sort ((a, b) => Vector3.Distance (a.transform.position, transform.position).CompareTo (Vector3.Distance (b.transform.position, transform.position)));
		for (int i = 0; i < opponents.Count; i++) {
			Player p = opponents [i];
			Player.Player_State st = p.GetState ();
			bool free = st == Player.Player_State.MOVE_AUTOMATIC || st == Player.Player_State.RESTING || st == Player.Player_State.OPONENT_ATTACK;
			if (i < 2 && free) {
				p.SetState (Player.Player_State.STOLE_BALL);
			} else if (i >= 2 && (free || st == Player.Player_State.STOLE_BALL) && st != Player.Player_State.MOVE_AUTOMATIC) {
				p.SetState (Player.Player_State.MOVE_AUTOMATIC);
			}
		}
	}

	void LateUpdate () {
		// An owned ball sits at the owner's feet; a goalkeeper holds it himself.
		if (owner != null && owner.GetComponent<Player> () != null) {
			transform.position = owner.GetComponent<Player> ().nodeBall.position;
			BallRigidbody.velocity = Vector3.zero;
		}
	}

	void OnTriggerEnter (Collider other) {
		// Over a touchline: a throw-in from where the ball left (CoreGame's THROW_IN).
		if (other.tag == "SideTrigger" && coreGame != null && coreGame.GetState () == CoreGame.InGameState.PLAYING && !coreGame.isGoalScored) {
			coreGame.positionSide = transform.position;
			coreGame.sideTrigger = true;
			coreGame.SetState (CoreGame.InGameState.THROW_IN);
		}
	}
}
