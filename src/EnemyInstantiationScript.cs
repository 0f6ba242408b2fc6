/*
 * Loads the opponent prefab named from ControllerScript.team2, renames it "Hips", parents it under
 * this object with a fixed local scale, position and world rotation, then asks this object to play
 * its idle animation.
 */
using UnityEngine;

public class EnemyInstantiationScript : MonoBehaviour {

	// Use this for initialization
	void Awake() {
		print (ControllerScript.team2);
		GameObject opponent = Object.Instantiate(Resources.Load("Prefabs/Opponents/Opponent_"+ControllerScript.team2)) as GameObject;
		print (opponent.name);
		opponent.name = "Hips";
		
		opponent.transform.parent =this.gameObject.transform;
		opponent.transform.localScale = new Vector3 (1, 1, 1);
		opponent.transform.localPosition = new Vector3 (1.0f, 0.99f, 1.0f);
		opponent.transform.eulerAngles=new Vector3(1.0f, 14.8f, -1.52f);
		this.gameObject.SendMessage("playIdleAnimation");
		
	}
}
