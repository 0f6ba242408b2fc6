using UnityEngine;

/// <summary>
/// A trigger behind one goal line (cornerTrigger1/2, tagged "Corner_own" or "Corner_opponent" by
/// the end's defenders). When the ball goes out over it in play, CoreGame's CORNER case decides
/// from lastTouched between a corner, taken from the corner spot (a child of this trigger) nearer
/// the ball, and a goal kick by this end's keeper from point_goalkick.
/// </summary>
public class Corner_Script : MonoBehaviour {

	public GameObject area;
	public GameObject goalKeeper;
	public Transform point_goalkick;

	CoreGame coreGame;

	void Start () {
		coreGame = FindObjectOfType (typeof(CoreGame)) as CoreGame;
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Ball" && coreGame.GetState () == CoreGame.InGameState.PLAYING && !coreGame.isGoalScored) {
			Transform nearest = transform.GetChild (0);
			for (int i = 1; i < transform.childCount; i++) {
				if (Vector3.Distance (transform.GetChild (i).position, other.transform.position) < Vector3.Distance (nearest.position, other.transform.position)) {
					nearest = transform.GetChild (i);
				}
			}
			coreGame.cornerTrigger = gameObject;
			coreGame.cornerSource = nearest;
			coreGame.areaCorner = area;
			coreGame.goalKeeper = goalKeeper;
			coreGame.goal_kick = point_goalkick;
			coreGame.SetState (CoreGame.InGameState.CORNER);
		}
	}
}
