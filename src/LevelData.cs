/*
 * Static lookup of level order, medal score thresholds and per-level multiplier times, keyed by
 * scene name. Each getter rebuilds its collection on every call before reading from it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class holding level data
/// </summary>
public class LevelData : MonoBehaviour {
	private static List<string> levelOrder;
	/// <summary>
	/// The score thresholds are public and static, so any code can change them for all callers.
	/// </summary>
	public static int goldScoreThreshold = 15000;
	public static int silverScoreThreshold = 10000;
	public static int bronzeScoreThreshold = 5000;
	private static Dictionary<string, int> silverTimes;
	private static Dictionary<string, int> goldTimes;

	public LevelData () {
	}

	/**
	 * Matches the level name to its order in the level list
	*/
	public static int GetLevelNumber (string level) {
		levelOrder = new List<string> ();
		
		levelOrder.Add ("UrbanScene1");
		levelOrder.Add ("UrbanScene2");
		levelOrder.Add ("UrbanScene3");
		levelOrder.Add ("JungleScene1");
		levelOrder.Add ("JungleScene2");
		levelOrder.Add ("JungleScene3");
		levelOrder.Add ("SweetScene1");
		levelOrder.Add ("SweetScene2");
		levelOrder.Add ("SweetScene3");

		// Returns the zero-based position, so JungleScene1 gives 3 and an unlisted name gives -1.
		return levelOrder.IndexOf (level);
	}

	/**
	 * Get the multiplier time for gold per level
	*/
	public static int GetGoldMultiplierTime (string level) {
		// Building a fresh dictionary on each call keeps the repeated Add calls from throwing on
		// duplicate keys.
		goldTimes = new Dictionary<string, int> ();
		goldTimes.Add ("UrbanScene1", 35);
		goldTimes.Add ("UrbanScene2", 35);
		goldTimes.Add ("UrbanScene3", 35);
		goldTimes.Add ("JungleScene1", 35);
		goldTimes.Add ("JungleScene2", 35);
		goldTimes.Add ("JungleScene3", 35);
		goldTimes.Add ("SweetScene1", 35);
		goldTimes.Add ("SweetScene2", 35);
		goldTimes.Add ("SweetScene3", 35);

		// The indexer throws KeyNotFoundException for an unlisted name, and every listed level
		// gives 35.
		return goldTimes [level];
	}

	/**
	 * Get the multiplier time for silver per level
	*/
	public static int GetSilverMultiplierTime (string level) {
		silverTimes = new Dictionary<string, int> ();
		silverTimes.Add ("UrbanScene1", 42);
		silverTimes.Add ("UrbanScene2", 42);
		silverTimes.Add ("UrbanScene3", 42);
		silverTimes.Add ("JungleScene1", 48);
		silverTimes.Add ("JungleScene2", 48);
		silverTimes.Add ("JungleScene3", 48);
		silverTimes.Add ("SweetScene1", 42);
		silverTimes.Add ("SweetScene2", 42);
		silverTimes.Add ("SweetScene3", 42);
		
		// Jungle levels give 48 and the others give 42. Unknown names throw KeyNotFoundException.
		return silverTimes [level];
	}
}
