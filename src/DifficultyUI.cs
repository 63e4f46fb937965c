/*
 * Handles the difficulty screen, with three difficulty buttons and a menu button. A difficulty
 * press plays a sound and raises ChangeDifficulty with the last word of the button's name. It then
 * calls NextScreen(-1) on the SkooSchoolUI of its parent.
 */
using System;
using UnityEngine;

public class DifficultyUI : MonoBehaviour {
	public GameObject easyBtn;
	public GameObject mediumBtn;
	public GameObject hardBtn;
	
	public GameObject menuBtn;
	
	public event Action<string> ChangeDifficulty;
	
	void Start () {
		easyBtn.GetComponent<UIMenuButtonEvents>().OnDown += HandleBtnPress;
		mediumBtn.GetComponent<UIMenuButtonEvents>().OnDown += HandleBtnPress;
		hardBtn.GetComponent<UIMenuButtonEvents>().OnDown += HandleBtnPress;
		
		menuBtn.GetComponent<UIMenuButtonEvents>().OnDown += ReturnToMenu;
	}
	
	void HandleBtnPress(GameObject btn){
		SoundManager.PlaySoundEffect("Selection");
		// The difficulty comes from the button name. For example, "Btn Hard" splits into ["Btn",
		// "Hard"] and "Hard" is sent.
		string[] difficulty = btn.name.Split(' ');
		// At least one handler must be attached before a press reaches here.
		ChangeDifficulty(difficulty[difficulty.Length - 1]);
		transform.parent.GetComponent<SkooSchoolUI>().NextScreen(-1);
	}
	
	void ReturnToMenu(GameObject btn){
		Application.LoadLevel("MenuScene");
	}
}
