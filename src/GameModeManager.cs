using UnityEngine;
using System.Collections;

/// <summary>
/// The mode being played, and the state of a tournament in progress (the opponents drawn and the
/// match reached). Statics live for the whole app run, so menus and the match scene share them.
/// </summary>
public class GameModeManager {

	public enum GameMode {
		NONE,
		QUICK_MATCH,
		DAILY_CHALLENGE,
		MAP,
		TRAINING,
		TOURNAMENT,
		SUDDEN_DEATH,
		WORLDCUP,
		WCKNOCKOUTS,
		QUARTERFINAL,
		LEAGUE
	}
	public static GameMode mode;

	//* match reached, from 0; the bracket reveals opponents up to it
	public static int tournamentMatchNumber = 0;
	//* quarter final, semi final and final
	public static int tournamentTotalMatches = 3;
	//* opponents' short names, one per match, drawn once per tournament
	public static ArrayList tornamentPlayingTeams = new ArrayList ();

	//* title of a match by how far it is from the final
	public static string tournamentMatchTitle(int matchNumber){
		int matchesLeft = tournamentTotalMatches - matchNumber;
		if (matchesLeft == 1) {
			return "Final";
		} else if (matchesLeft == 2) {
			return "Semi Final";
		} else if (matchesLeft == 3) {
			return "Quarter Final";
		}
		return "Round " + (matchNumber + 1);
	}

	//* opponents get stronger each round: 60% in the first match up to 100% in the final
	public static string tournamentTeamsSkillLevelPercentage(int matchNumber){
		int skill = 100;
		if (tournamentTotalMatches > 1) {
			skill = 60 + (40 * matchNumber) / (tournamentTotalMatches - 1);
		}
		return "" + skill + "%";
	}

	//* draws a different opponent for every match from the top teams, never the player's own team
	public static void tournamentRandomTeamSelection(){
		string[] topTeams = ControllerScript.getArrayOfTopInternationalTeams;
		tornamentPlayingTeams.Clear ();
		while (tornamentPlayingTeams.Count < tournamentTotalMatches) {
			string randomTeam = topTeams[Random.Range (0, topTeams.Length)];
			if (!tornamentPlayingTeams.Contains (randomTeam) && randomTeam != ControllerScript.team1Name) {
				tornamentPlayingTeams.Add (randomTeam);
			}
		}
	}

	//* the team number ControllerScript.getTeamNameInt names as the current match's drawn opponent,
	//* whether the mode counts team numbers from 0 or from 1
	public static int tournamentOpponentNumber(){
		int number = 0;
		while (ControllerScript.getTeamNameInt (number) != (string)tornamentPlayingTeams[tournamentMatchNumber]) {
			number++;
		}
		return number;
	}

	public static void tournamentQuitAndResetStaticVariables(){
		tournamentMatchNumber = 0;
		tornamentPlayingTeams.Clear ();
	}
}
