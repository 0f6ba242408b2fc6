/*
 * Debug keys that work while the static testing flag is set: A hides both goalkeepers, S shows
 * them again, and D sets the match clock.
 */
using UnityEngine;

public class Testing : MonoBehaviour {

    private GameObject goalkeeper;
    private GameObject oppnonentGoalkeeper;
    public CoreGame coreGame;
    public static bool testing = true;
    // Use this for initialization
    void Start () {
        // Both keepers are found once here because FindGameObjectWithTag skips inactive objects,
        // so after A they could not be found again for S.
        goalkeeper = GameObject.FindGameObjectWithTag("GoalKeeper");
        oppnonentGoalkeeper = GameObject.FindGameObjectWithTag("GoalKeeper_Opponent");
    }
	
	// Update is called once per frame
	void Update () {
        if(testing){
            // GetKeyUp fires once on release, so holding a key doesn't repeat the action.
            if(Input.GetKeyUp(KeyCode.A)){
                goalkeeper.SetActive(false);
                oppnonentGoalkeeper.SetActive(false);
            }
            if(Input.GetKeyUp(KeyCode.S)){
                goalkeeper.SetActive(true);
                oppnonentGoalkeeper.SetActive(true);
            }
            if(Input.GetKeyUp(KeyCode.D)){
                Debug.Log(" d press : ");
                // 45 * 60 gives 2700.
                coreGame.scorerTime.timeMatch = 45 * 60;    // test for penalty shot-out
            }
            if(Input.GetKeyUp(KeyCode.F)){
                Debug.Log(" d press : ");
            }
        }
	}
}
