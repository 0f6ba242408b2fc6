using UnityEngine;

/// <summary>
/// Each country button carries the team name as its object name, which is stored as the chosen
/// opponent before the match scene loads.
/// </summary>
public class CountrySelectionButtonListener : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnClick()
    {
        LevelSelectionManager.instance.selectedOponentCountry = gameObject.name;
        // The match names its opponent from team2, which counts from 1 in map mode.
        ControllerScript.team2 = System.Array.IndexOf(ControllerScript.clubTeamName, gameObject.name) + 1;

        Debug.Log("--->>>> "+LevelSelectionManager.instance.selectedOponentCountry);

        ControllerScript.LoadGamePlayScene();
    }
	
	
	
}
