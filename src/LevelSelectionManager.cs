using UnityEngine;

/// <summary>
/// Map scene singleton: the map the player picked and the opponent chosen on it.
/// </summary>
public class LevelSelectionManager : MonoBehaviour {

	public static LevelSelectionManager instance;

	public int selectedMapNumber;
	public string selectedOponentCountry;
	//* teams playing on each map
	int teamsPerContinent = 4;

	void Awake () {
		instance = this;
	}

	//* the teams of a map: consecutive club teams, four per map, wrapping round after the last team
	public string[] teamsForContinent(int continentNumber){
		string[] allTeams = ControllerScript.getArrayOfClubTeams ();
		string[] teams = new string[teamsPerContinent];
		for (int i = 0; i < teams.Length; i++) {
			teams[i] = allTeams[(continentNumber * teamsPerContinent + i) % allTeams.Length];
		}
		return teams;
	}
}
