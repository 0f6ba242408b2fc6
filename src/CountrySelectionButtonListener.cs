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

        Debug.Log("--->>>> "+LevelSelectionManager.instance.selectedOponentCountry);

        ControllerScript.LoadGamePlayScene();
    }
	
	
	
}
