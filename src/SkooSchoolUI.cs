using UnityEngine;

/// <summary>
/// Skoo School: its screens, one shown at a time, and the difficulty chosen on the first
/// </summary>
public class SkooSchoolUI : MonoBehaviour {
	public GameObject[] screens;
	public string difficulty;

	private int screen;

	void Start () {
		GetComponentInChildren<DifficultyUI>().ChangeDifficulty += HandleChangeDifficulty;
		NextScreen(0);
	}

	void HandleChangeDifficulty(string d) {
		difficulty = d;
	}

	/**
	 * Shows that screen, or with -1 the one after the current
	*/
	public void NextScreen(int next) {
		screen = next == -1 ? screen + 1 : next;
		for (int i = 0; i < screens.Length; i++) {
			screens[i].SetActive(i == screen);
		}
	}
}
