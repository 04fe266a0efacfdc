/*
 * Keeps each level's best score and best stars in PlayerPrefs under keys suffixed with the level
 * number; Save writes pending changes to disk.
 */
using UnityEngine;

public static class StorageManager {

	public static readonly LevelStorage Levels = new LevelStorage();

	public class LevelStorage {

		// Keeps the best stars and the best score of each level.
		public void SetLeveleCompleted(int stars, int score, int level, out bool isNewRecord){
			// A missing key reads as 0, so a first score of 0 is no record.
			isNewRecord = score > PlayerPrefs.GetInt("LevelScore" + level);
			if (isNewRecord)
				PlayerPrefs.SetInt("LevelScore" + level, score);
			if (stars > PlayerPrefs.GetInt("LevelStars" + level))
				PlayerPrefs.SetInt("LevelStars" + level, stars);
		}

		public void Save(){
			PlayerPrefs.Save();
		}
	}
}
