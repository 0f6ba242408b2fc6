using UnityEngine;

public class EnemyInstantiationScript : MonoBehaviour {

	// Use this for initialization
	void Awake() {
		print (ControllerScript.team2);
		GameObject gameObject = Object.Instantiate(Resources.Load("Prefabs/Opponents/Opponent_"+ControllerScript.team2)) as GameObject;
		print (gameObject.name);
		gameObject.name = "Hips";
		
		gameObject.transform.parent =this.gameObject.transform;
		gameObject.transform.localScale = new Vector3 (1, 1, 1);
		gameObject.transform.localPosition = new Vector3 (1.0f, 0.99f, 1.0f);
		gameObject.transform.eulerAngles=new Vector3(1.0f, 14.8f, -1.52f);
		// Sent after the child is attached, so the child's scripts can receive the message too.
		this.gameObject.SendMessage("playIdleAnimation");
		
	}
}
