using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs so that it lasts between games
/// </summary>
public static class SaveData {
	// The level chosen on the menu, loaded after the character select
	public static string LevelToLoad;

	public static void SetCharacter(string character) {
		PlayerPrefs.SetString("Character", character);
	}

	public static string GetCharacter() {
		return PlayerPrefs.GetString("Character", "_CAMZEE");
	}

	/**
	 * The index (LevelData's order) of the highest open level
	*/
	public static int CheckLevel() {
		return PlayerPrefs.GetInt("Level", 0);
	}

	/**
	 * Opens the level after the one just won
	*/
	public static void NextLevel(int levelNumber) {
		if (levelNumber + 1 > CheckLevel()) {
			PlayerPrefs.SetInt("Level", levelNumber + 1);
		}
	}

	/**
	 * Keeps the best score of a level and the time of that run
	*/
	public static void SetScore(string level, int score, float time) {
		if (score > PlayerPrefs.GetInt(level + " Score", 0)) {
			PlayerPrefs.SetInt(level + " Score", score);
			PlayerPrefs.SetFloat(level + " Time", time);
		}
	}

	public static int GetPowerUps(string name) {
		return PlayerPrefs.GetInt(name, 0);
	}

	public static void RemovePowerUp(string name) {
		if (GetPowerUps(name) > 0) {
			PlayerPrefs.SetInt(name, GetPowerUps(name) - 1);
		}
	}
}
