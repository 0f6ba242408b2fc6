using UnityEngine;

/// <summary>
/// Achievements and the player level, kept in PlayerPrefs. The match raises the level through
/// SavePlayerLevel once enough achievements are unlocked.
/// </summary>
public class AchievementManager {

	public static int getTotalNumberOfAchievementsUnlocked(){
		return PlayerPrefs.GetInt ("achievementsUnlocked", 0);
	}

	//* the level starts at 1
	public static int getPlayerLevel(){
		return PlayerPrefs.GetInt ("playerLevel", 1);
	}

	public static void SavePlayerLevel(int level){
		PlayerPrefs.SetInt ("playerLevel", level);
		PlayerPrefs.Save ();
	}
}
