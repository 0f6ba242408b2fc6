/*
 * Lets the player pick one of three formations before a match, shown with a label and four marker
 * objects. CoreGame.configState holds the shared choice: Start resets it to 3-4-3, and the up and
 * down buttons step it through a cycle. After each change, ChangeState updates the label and the
 * public static lineup names. It then tweens each marker to that formation's local position over
 * one second.
 */
using UnityEngine;

public class PlayerConfigurationManager : MonoBehaviour {

    /// <summary>
    /// Must hold at least four objects, because ChangeState moves indices 0 to 3.
    /// </summary>
    public GameObject[] movingPlayer;
    /// <summary>
    /// The names of the position sets for the chosen formation. They are static, so they outlive
    /// this menu.
    /// </summary>
    public static string ownteamLineUp;
    public static string opponentTeamLineUp;
    public UILabel state; 
    
	// Use this for initialization
	void Start () {
        // Every visit starts from 3-4-3, whatever was chosen before.
        CoreGame.configState = CoreGame.player_config.C3_4_3;
        ChangeState();
	}

    void ChangeState()
    {
        switch (CoreGame.configState)
        {
            case CoreGame.player_config.C3_4_3:
                state.text = "3-4-3";
                ownteamLineUp = "Set1PlayerTeamPositions";
                opponentTeamLineUp = "Set1OppnentTeamPositions";

              
                // The tweens ignore the time scale and use local coordinates, so they animate even
                // while time is paused.
                iTween.MoveTo(movingPlayer[0], iTween.Hash("x", 210, "y", -146, "z", 0, "Time", 1f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce"));
                iTween.MoveTo(movingPlayer[1], iTween.Hash("x", 373, "y", -146, "z", 0, "Time", 1f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce"));
                iTween.MoveTo(movingPlayer[2], iTween.Hash("x", 373, "y", -88.2f, "z", 0, "Time", 1f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce"));
                iTween.MoveTo(movingPlayer[3], iTween.Hash("x", 213, "y", -88.2f, "z", 0, "Time", 1f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce"));

                break;
            
            case CoreGame.player_config.C4_1_5:
                state.text = "4-1-5";
                ownteamLineUp = "Set2PlayerTeamPositions";
                opponentTeamLineUp = "Set2OppnentTeamPositions";

                iTween.MoveTo(movingPlayer[0], iTween.Hash("x", 286, "y", -117, "z", 0, "Time", 1f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce"));
                iTween.MoveTo(movingPlayer[1], iTween.Hash("x", 350, "y", -200, "z", 0, "Time", 1f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce"));
                iTween.MoveTo(movingPlayer[2], iTween.Hash("x", 252, "y", -22, "z", 0, "Time", 1f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce"));
                iTween.MoveTo(movingPlayer[3], iTween.Hash("x", 185, "y", -33, "z", 0, "Time", 1f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce"));

                break;

            case CoreGame.player_config.C4_3_3:
                state.text = "4-3-3";
                ownteamLineUp = "Set3PlayerTeamPositions";
                opponentTeamLineUp = "Set3OppnentTeamPositions";

                iTween.MoveTo(movingPlayer[0], iTween.Hash("x", 210, "y", -146, "z", 0, "Time", 1f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce"));
                iTween.MoveTo(movingPlayer[1], iTween.Hash("x", 350, "y", -200, "z", 0, "Time", 1f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce"));
                iTween.MoveTo(movingPlayer[2], iTween.Hash("x", 373, "y", -88.2f, "z", 0, "Time", 1f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce"));
                iTween.MoveTo(movingPlayer[3], iTween.Hash("x", 213, "y", -88.2f, "z", 0, "Time", 1f, "ignoretimescale", true, "isLocal", true, "EaseType", "easeOutBounce"));

                break;
        }
    }
    
    /// <summary>
    /// Cycles forward: 3-4-3, then 4-1-5, then 4-3-3, then back to 3-4-3.
    /// </summary>
    public void upButton()
    {
        //C3_4_3 C4_1_5 C4_3_3
        if (CoreGame.configState == CoreGame.player_config.C3_4_3)
        {
            CoreGame.configState = CoreGame.player_config.C4_1_5;
        }
        else if (CoreGame.configState == CoreGame.player_config.C4_1_5)
        {
            CoreGame.configState = CoreGame.player_config.C4_3_3;
        }
        else if (CoreGame.configState == CoreGame.player_config.C4_3_3)
        {
            CoreGame.configState = CoreGame.player_config.C3_4_3;
        }
        ChangeState();
    }
    /// <summary>
    /// Steps through the same cycle in reverse, so pressing up and then down returns to the same
    /// formation.
    /// </summary>
    public void downButton()
    {
        if (CoreGame.configState == CoreGame.player_config.C3_4_3)
        {
            CoreGame.configState = CoreGame.player_config.C4_3_3;
        }
        else if (CoreGame.configState == CoreGame.player_config.C4_1_5)
        {
            CoreGame.configState = CoreGame.player_config.C3_4_3;
        }
        else if (CoreGame.configState == CoreGame.player_config.C4_3_3)
        {
            CoreGame.configState = CoreGame.player_config.C4_1_5;
        }
        ChangeState();
    }

    /// <summary>
    /// CoreGame.configState and the lineup names remain set when the gameplay scene loads.
    /// </summary>
    public void startMatchButtonClicked()
    {
        ControllerScript.LoadGamePlayScene();
        Destroy(transform.root.gameObject);
    }
    public void backButtonClicked()
    {
        Instantiate(Resources.Load("SubMenus/VersusMenu3d"));
        Destroy(transform.root.gameObject);
    }
}
