/*
 * Sends a goal's keeper back to its starting spot when a keeper or the ball leaves this trigger
 * zone. FixedUpdate keeps the keeper's start point in the keeper's local space, so OnTriggerExit
 * can tell how far the keeper has strayed.
 */
using UnityEngine;

public class Area : MonoBehaviour
{
    public GoalKeeper goalkeeper;
    Ball ball;
    CoreGame coreGame;
    
    Vector3 RelativeWaypointPosition;
    
    void Start() {
        coreGame = (CoreGame) FindObjectOfType(typeof(CoreGame));
        ball = (Ball) FindObjectOfType(typeof(Ball));
    }

    void FixedUpdate()
    {
        // Magnitude is the keeper's distance from initial_Position in its local units, refreshed
        // each physics step for the ball check below.
        RelativeWaypointPosition = goalkeeper.transform.InverseTransformPoint(goalkeeper.GetComponent<GoalKeeper>().initial_Position);
    }

    void OnTriggerExit(Collider coll)
    {        
        if((coll.gameObject.tag == "GoalKeeper" || coll.gameObject.tag == "GoalKeeper_Opponent") ){
            if(!coreGame.CheckIfGKisFlying(goalkeeper)){
                coll.gameObject.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.GO_ORIGIN_GOALKEEPER);
            }
        }
        
        if(coll.gameObject.tag == "Ball"){
            // The keeper is recalled only if it doesn't hold the ball, is over 1 unit from its
            // start, and play is running; at 0.8 units it stays.
            if(ball.owner != goalkeeper && RelativeWaypointPosition.magnitude > 1.0f && coreGame.GetState() == CoreGame.InGameState.PLAYING)
            {
                goalkeeper.SetState(GoalKeeper.GoalKeeper_State.GO_ORIGIN_GOALKEEPER);
            }
        }
    }
}
