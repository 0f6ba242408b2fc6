using UnityEngine;

/// <summary>
/// A goalkeeper: tag "GoalKeeper" guards the local goal, "GoalKeeper_Opponent" the other one.
/// While play runs he keeps between the ball and the goal centre, dives at a shot heading for his
/// goal, comes out for a loose ball or a dribbler near him, saves on contact, holds the ball and
/// throws it to the nearest mate. Otherwise he stands for the goal kicks CoreGame runs and walks
/// home when sent. The Animator has the states idle, walk, shoot, throw, catch, stops_left and
/// stops_right, the float "walk" (1 while walking) and a bool for each one-shot clip, set while it
/// plays and cleared when it ends.
/// </summary>
public class GoalKeeper : MonoBehaviour {

	public enum GoalKeeper_State {
		RESTING,
		GO_ORIGIN_GOALKEEPER,
		GOAL_KICK,
		STOPPING,
		HOLDING_BALL,
		THROWING
	}

	public Vector3 initial_Position;
	public Vector3 rest_Position;
	public Goal goal;
	/// <summary>
	/// Set while a thrown ball is in the air; the player who first touches it takes it at his feet.
	/// </summary>
	public static bool keeperThrow;

	public Animator animator;
	public AnimatorStateInfo animationState;
	public string currentAnimation = "idle";

	float speed = 3f;
	float diveSpeed = 6f;

	GoalKeeper_State state = GoalKeeper_State.RESTING;
	Ball ball;
	CoreGame coreGame;
	Vector3 target;
	float stateTime;
	float reactionTime;
	bool chasing;
	GameObject mate;

	void Awake () {
		animator = GetComponent<Animator> ();
	}

	void Start () {
		ball = FindObjectOfType (typeof(Ball)) as Ball;
		coreGame = FindObjectOfType (typeof(CoreGame)) as CoreGame;
	}

	public void SetState (GoalKeeper_State _state) {
		state = _state;
		stateTime = 0;
		if (state != GoalKeeper_State.GO_ORIGIN_GOALKEEPER) {
			animator.SetFloat ("walk", 0f);
		}
	}

	public void startNewAnimation (string name, float normalizedTime) {
		currentAnimation = name;
		animator.Play (name, 0, normalizedTime);
		animationState = animator.GetCurrentAnimatorStateInfo (0);
	}

	public void playAnimation (string name) {
		animator.SetBool (name, true);
		startNewAnimation (name, 0f);
	}

	/// <summary>
	/// Stops the walk at once. A one-shot clip plays out and Update clears its flag at its end.
	/// </summary>
	public void stopAnimation (string name) {
		if (name == "walk") {
			animator.SetFloat ("walk", 0f);
			startNewAnimation ("idle", 0f);
		}
	}

	void Update () {
		animationState = animator.GetCurrentAnimatorStateInfo (0);
		if (currentAnimation != "idle" && currentAnimation != "walk" && animationState.IsName (currentAnimation) && animationState.normalizedTime >= 1f) {
			animator.SetBool (currentAnimation, false);
			startNewAnimation ("idle", 0f);
		}
		stateTime += Time.deltaTime;

		Vector3 into = coreGame.center.position - rest_Position;
		into.y = 0;
		into.Normalize ();
		Vector3 side = Vector3.Cross (Vector3.up, into);
		bool playing = coreGame.GetState () == CoreGame.InGameState.PLAYING && !coreGame.isGoalScored;
		// Arms stretched in a dive reach further.
		GetComponent<CapsuleCollider> ().radius = state == GoalKeeper_State.STOPPING && !chasing ? 1.1f : 0.5f;

		switch (state) {
		case GoalKeeper_State.RESTING:
			if (playing) {
				Guard (into, side);
			}
			break;
		case GoalKeeper_State.GO_ORIGIN_GOALKEEPER:
			if (MoveTo (initial_Position, speed)) {
				transform.rotation = Quaternion.LookRotation (into);
				SetState (GoalKeeper_State.RESTING);
			}
			break;
		case GoalKeeper_State.STOPPING:
			if (!playing || stateTime > 1.5f || (chasing && ball.owner != null && ball.owner.tag == MateTag ())) {
				SetState (GoalKeeper_State.GO_ORIGIN_GOALKEEPER);
			} else if (stateTime > reactionTime) {
				if (chasing) {
					target = ball.transform.position;
				}
				MoveTo (target, chasing ? speed * 1.8f : diveSpeed);
			}
			break;
		case GoalKeeper_State.HOLDING_BALL:
			if (ball.owner != gameObject) {
				SetState (GoalKeeper_State.GO_ORIGIN_GOALKEEPER);
			} else if (stateTime > 1.5f && playing) {
				mate = NearestMate ();
				if (mate != null) {
					transform.LookAt (new Vector3 (mate.transform.position.x, transform.position.y, mate.transform.position.z));
					playAnimation ("throw");
					SetState (GoalKeeper_State.THROWING);
				}
			}
			break;
		case GoalKeeper_State.THROWING:
			if (ball.owner == gameObject && animationState.IsName ("throw") && animationState.normalizedTime >= 0.5f) {
				Throw ();
			}
			if (!animator.GetBool ("throw")) {
				SetState (GoalKeeper_State.GO_ORIGIN_GOALKEEPER);
			}
			break;
		}
	}

	void LateUpdate () {
		if (ball != null && ball.owner == gameObject) {
			ball.transform.position = transform.position + transform.forward * 0.4f + Vector3.up * 1.1f;
			ball.BallRigidbody.velocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Dives at a shot that will cross the goal line near the goal, comes out for a slow loose ball
	/// or an opponent dribbling close by in front of goal, and otherwise keeps to the line between
	/// the ball and the goal centre.
	/// </summary>
	void Guard (Vector3 into, Vector3 side) {
		Vector3 rel = ball.transform.position - rest_Position;
		float bx = Vector3.Dot (rel, side);
		float bz = Vector3.Dot (rel, into);
		Vector3 vel = ball.BallRigidbody.velocity;
		float vx = Vector3.Dot (vel, side);
		float vz = Vector3.Dot (vel, into);
		float distance = Vector3.Distance (ball.transform.position, transform.position);

		if (ball.owner == null && vz < -5f && bz > -0.5f && bz < 30f && Mathf.Abs (bx + vx * (bz / -vz)) < 6f) {
			float cross = bx + vx * (bz / -vz);
			target = rest_Position + side * Mathf.Clamp (cross, -3.5f, 3.5f);
			chasing = false;
			reactionTime = Random.Range (0.15f, 0.35f);
			playAnimation (cross > 0 ? "stops_right" : "stops_left");
			SetState (GoalKeeper_State.STOPPING);
		} else if (bz < 14f && Mathf.Abs (bx) < 14f && (ball.owner == null ? vel.magnitude < 8f : ball.owner.tag != MateTag () && ball.owner.GetComponent<Player> () != null && distance < 6f)) {
			chasing = true;
			reactionTime = 0.2f;
			SetState (GoalKeeper_State.STOPPING);
		} else {
			MoveTo (rest_Position + side * Mathf.Clamp (bx * 0.2f, -2.5f, 2.5f), speed);
			transform.LookAt (new Vector3 (ball.transform.position.x, transform.position.y, ball.transform.position.z));
		}
	}

	bool MoveTo (Vector3 point, float moveSpeed) {
		Vector3 d = point - transform.position;
		d.y = 0;
		if (d.magnitude < 0.15f) {
			animator.SetFloat ("walk", 0f);
			return true;
		}
		transform.position += d.normalized * Mathf.Min (moveSpeed * Time.deltaTime, d.magnitude);
		if (state == GoalKeeper_State.GO_ORIGIN_GOALKEEPER) {
			transform.LookAt (new Vector3 (point.x, transform.position.y, point.z));
			if (currentAnimation != "walk") {
				startNewAnimation ("walk", 0f);
			}
		}
		animator.SetFloat ("walk", 1f);
		return false;
	}

	/// <summary>
	/// A slow ball or a dribbled one is caught; a faster shot is parried away from the goal, and
	/// the faster it is the likelier it beats him.
	/// </summary>
	void OnCollisionEnter (Collision coll) {
		if (coll.collider.tag != "Ball" || coreGame.GetState () != CoreGame.InGameState.PLAYING || coreGame.isGoalScored ||
			state == GoalKeeper_State.GOAL_KICK || state == GoalKeeper_State.HOLDING_BALL || state == GoalKeeper_State.THROWING ||
			(ball.owner != null && ball.owner.tag == MateTag ())) {
			return;
		}
		float ballSpeed = ball.BallRigidbody.velocity.magnitude;
		if (ball.owner == null && Random.value > Mathf.Clamp01 (1.3f - ballSpeed / 30f)) {
			return;
		}
		SoundEffectManager.instance.goodSaveSound ();
		if (ball.owner != null || ballSpeed < 12f) {
			ball.owner = gameObject;
			ball.isPassing = false;
			ball.passingDest = null;
			playAnimation ("catch");
			SetState (GoalKeeper_State.HOLDING_BALL);
		} else {
			Vector3 into = coreGame.center.position - rest_Position;
			into.y = 0;
			ball.BallRigidbody.velocity = into.normalized * 8f + transform.right * Random.Range (-6f, 6f) + Vector3.up * 4f;
			SetState (GoalKeeper_State.GO_ORIGIN_GOALKEEPER);
		}
	}

	void Throw () {
		ball.owner = null;
		keeperThrow = true;
		Vector3 to = mate.transform.position - transform.position;
		to.y = 0;
		ball.BallRigidbody.velocity = to.normalized * Mathf.Clamp (to.magnitude * 1.2f, 8f, 18f) + Vector3.up * 2f;
		SoundEffectManager.instance.playKickSound ();
	}

	string MateTag () {
		return gameObject.tag == "GoalKeeper" ? "PlayerTeam1" : "OponentTeam";
	}

	GameObject NearestMate () {
		GameObject nearest = null;
		float best = 1000f;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag (MateTag ())) {
			float d = Vector3.Distance (go.transform.position, transform.position);
			if (d < best) {
				best = d;
				nearest = go;
			}
		}
		return nearest;
	}
}
