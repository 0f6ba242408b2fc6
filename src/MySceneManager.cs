/*
 * In the team selection scene, Awake instantiates the tournament menu when
 * ControllerScript.isTorunament is set, and the team selection menu otherwise; Start and Update do
 * nothing.
 */
using UnityEngine;

public class MySceneManager : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        if (Application.loadedLevelName == "TeamSelectionScene")
        {
            if (ControllerScript.isTorunament)
            {
                Instantiate(Resources.Load("Menus/TournamentMenu"));
            }
            else {
                Instantiate(Resources.Load("Menus/TeamSelectMenu"));
            }
        }

	}

    void Start()
    {
        if (ControllerScript.isTorunament)
        {
            
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
