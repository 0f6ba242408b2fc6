using UnityEngine;

public class ScoreHUD : MonoBehaviour {
CoreGame inGame;
// Use this for initialization
void Start () {
	inGame = FindObjectOfType(typeof(CoreGame)) as CoreGame;
}

// Update is called once per frame
void LateUpdate () {
	// Rebuilt each LateUpdate, after any Update this frame has changed the score.
	gameObject.GetComponent<UILabel> ().text = inGame.score_local + " - " + inGame.score_visiting;
}
}
