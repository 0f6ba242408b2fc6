/*
 * Holds match statistics as static counters that every caller shares without an instance.
 * resetStatsData zeroes all the counters but leaves bombExposeTime untouched.
 */
using UnityEngine;

public class GameStatsScript {

	public static int ownTeamGoals;
	public static int otherTeamGoals;
	public static int ownTeamAttacks;
	public static int otherTeamAttacks;
	public static int ownTeamCorner;
	public static int otherTeamCorner;
	public static int ownTeamPasses;
	public static int otherTeamPasses;
	public static int totalOwnPlayerDeaths;
	public static int totalOpponentDeaths;
	/// <summary>
	/// resetStatsData does not reset this, so it keeps 2.0 unless some caller assigns it.
	/// </summary>
	public static float bombExposeTime = 2.0f;
	


	public static void resetStatsData(){
		ownTeamGoals=0;
		otherTeamGoals=0;
		ownTeamAttacks = 0;
		otherTeamAttacks = 0;
		ownTeamCorner =0;
		otherTeamCorner =0;
		ownTeamPasses = 0;
		otherTeamPasses=0;
		
		totalOpponentDeaths =0;
		totalOwnPlayerDeaths = 0;
	}


}
