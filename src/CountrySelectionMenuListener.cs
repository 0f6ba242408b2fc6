/*
 * Fills the country buttons under countryButtonsParent from LevelSelectionManager's team list for
 * the selected map. Each kept button's sprites and name become a team code, and surplus buttons
 * are removed; back returns to map selection.
 */
using UnityEngine;

public class CountrySelectionMenuListener : MonoBehaviour {

	public GameObject countryButtonsParent;

	// Use this for initialization
	void Start () {

        
		string[] listOfTeams = LevelSelectionManager.instance.teamsForContinent (LevelSelectionManager.instance.selectedMapNumber);
		//set country flags
		for (int i=0; i < countryButtonsParent.transform.childCount; i++) {

			// Unity's Destroy waits until the frame ends, so childCount and the GetChild indices
			// stay stable during this loop.
			if(i<listOfTeams.Length)
			{
                Debug.Log(listOfTeams[i]);
				countryButtonsParent.transform.GetChild(i).gameObject.GetComponent<UISprite>().spriteName = listOfTeams[i];
				//normal sprite
				countryButtonsParent.transform.GetChild(i).gameObject.GetComponent<UIButton>().normalSprite = listOfTeams[i];
				//hover sprite
				countryButtonsParent.transform.GetChild(i).gameObject.GetComponent<UIButton>().hoverSprite = listOfTeams[i];
				//pressed sprite
				countryButtonsParent.transform.GetChild(i).gameObject.GetComponent<UIButton>().pressedSprite = listOfTeams[i];
				// CountrySelectionButtonListener looks this name up in clubTeamName to set team2.
				countryButtonsParent.transform.GetChild(i).gameObject.name = listOfTeams[i];
			}

			else
			{
				Destroy(countryButtonsParent.transform.GetChild(i).gameObject);
			}
		}
	}

	public void backButtonClicked(){
		Instantiate (Resources.Load ("Menus/MapSelectionMenu"));
		Destroy (transform.root.gameObject);
	}

	public void countryFlagButtonClicked(GameObject countryFlag){
	}
}
