// Stand-in for the SmartLevelsMap asset's LevelsMap: the stars won on each completed map level,
// kept in PlayerPrefs, and read back by level number.
using UnityEngine;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
	public static class LevelsMap
	{
		static string Key(int number)
		{
			return "LevelsMap.Level" + number + ".Stars";
		}

		// Marks the level completed; a level keeps the most stars it was ever completed with.
		public static void CompleteLevel(int number, int stars)
		{
			if (!IsLevelCompleted(number) || stars > GetStars(number)) PlayerPrefs.SetInt(Key(number), stars);
		}

		// Stars of a completed level; 0 when it is not completed.
		static int GetStars(int number)
		{
			return PlayerPrefs.GetInt(Key(number), 0);
		}

		public static bool IsLevelCompleted(int number)
		{
			return PlayerPrefs.HasKey(Key(number));
		}
	}
}
