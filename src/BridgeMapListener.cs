using UnityEngine;
using Assets.Plugins.SmartLevelsMap.Scripts;

/// <summary>
/// Bridge between the levels map and the menus: currentLevelNumber is the furthest map level the
/// player has unlocked, as the header shows it.
/// </summary>
public class BridgeMapListener : MonoBehaviour {

	public static int currentLevelNumber = 1;

	//* a level unlocks when the one before it is completed, so the furthest unlocked level follows
	//* the completed run from level 1
	public static void CheckUnlockedLevel(){
		int level = 1;
		while (LevelsMap.IsLevelCompleted (level)) {
			level++;
		}
		currentLevelNumber = level;
	}
}
