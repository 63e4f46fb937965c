/*
 * Drives the main menu. Start wires nine level buttons to LoadLevel, three menu buttons to
 * LoadMenu and an IAP button to LoadIAP. It shows the mobile menu only on short screens, marks
 * levels locked or unlocked from SaveData.CheckLevel and starts the menu music. Picking a level
 * stores its name in SaveData.LevelToLoad, fades to black and opens CharSelectScene, which later
 * loads that level. A button's name doubles as the scene it opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuUI : MonoBehaviour {
	public GameObject quirksville1;
	public GameObject quirksville2;
	public GameObject quirksville3;
	
	public GameObject mazona1;
	public GameObject mazona2;
	public GameObject mazona3;
	
	public GameObject sweetMetropolis1;
	public GameObject sweetMetropolis2;
	public GameObject sweetMetropolis3;
	
	public GameObject skooSchool;
	public GameObject profile;
	public GameObject howToPlay;
	public GameObject iap;
	
	public GameObject curtain;
	
	public GameObject mobileMenu;
	
	/// <summary>
	/// Order matters: CheckUnlockedLevels treats each index here as a level number, with
	/// quirksville first and sweetMetropolis last.
	/// </summary>
	private List<GameObject> levels;
	
	void Start(){
		AndroidPaymentManager.init();
		//Set buttons
		skooSchool.GetComponent<UIMenuButtonEvents>().OnDown += LoadMenu;
		profile.GetComponent<UIMenuButtonEvents>().OnDown += LoadMenu;
		howToPlay.GetComponent<UIMenuButtonEvents>().OnDown += LoadMenu;
		iap.GetComponent<UIMenuButtonEvents>().OnDown += LoadIAP;

		mobileMenu.GetComponent<UIMenuButtonEvents>().OnDown += ShowMobileMenu;
		
		//Switch Resource Menu in/out
		if(Screen.height < 768){
			mobileMenu.SetActive(true);
		}else{
			mobileMenu.SetActive(false);
		}
		
		//Fade in from black
		curtain.GetComponent<UISprite>().enabled = true;
		TweenAlpha.Begin(curtain, 0.5f, 0);
		
		levels = new List<GameObject>();
		levels.Add(quirksville1);
		levels.Add(quirksville2);
		levels.Add(quirksville3);
		
		levels.Add(mazona1);
		levels.Add(mazona2);
		levels.Add(mazona3);
		
		levels.Add(sweetMetropolis1);
		levels.Add(sweetMetropolis2);
		levels.Add(sweetMetropolis3);
		
		foreach(GameObject level in levels){
			level.GetComponent<UIMenuButtonEvents>().OnDown += LoadLevel;
		}
		
		CheckUnlockedLevels();
		SoundManager.PlayMusic("Menu Music");
		
		DeselectBtns();
	}
	

	void OnLevelWasLoaded(int level){
		// Build index 0 is treated as the menu scene: music restarts, the curtain fades out and
		// highlights are cleared.
		if(level == 0){
			SoundManager.PlayMusic("Menu Music");
			TweenAlpha.Begin(curtain, 0.5f, 0);
			DeselectBtns();
		}
	}
	
	private void CheckUnlockedLevels(){
		int levelNum = SaveData.CheckLevel();
		
		for(int i = 0; i < levels.Count; i++){
			// Levels up to and including levelNum are open. For example, levelNum 2 opens the
			// three quirksville buttons, -1 opens none and 8 or more opens all nine.
			if(i <= levelNum){
				levels[i].transform.Find("Number").gameObject.SetActive(true);
				levels[i].transform.Find("Lock").gameObject.SetActive(false);
				levels[i].GetComponent<Collider>().enabled = true;
			}else{
				levels[i].transform.Find("Lock").gameObject.SetActive(true);
				levels[i].transform.Find("Number").gameObject.SetActive(false);
				// A locked level also has its collider turned off, not just its icon swapped.
				levels[i].GetComponent<Collider>().enabled = false;
			}
		}
	}
	
	void LoadMenu(GameObject level){
		StartCoroutine("FlashBtn", level);
		// The scene is named after the pressed button.
		Application.LoadLevel(level.name);
	}
	
	void LoadIAP(GameObject btn){
		StartCoroutine("FlashBtn", btn);
		// Loads additively, so the menu stays loaded under the IAP scene.
		Application.LoadLevelAdditive("IAPScene");
	}
	
	void LoadLevel(GameObject level){
		SoundManager.PlaySoundEffect("Select Character 02");

		//Load Character Selection screen
		SaveData.LevelToLoad = level.name;
		StartCoroutine("LoadCharScreen");
	}
	
	void ShowMobileMenu(GameObject btn){
		Application.LoadLevelAdditive("MobileMenuScene");
	}
	
	IEnumerator LoadCharScreen(){
		// Fades the curtain to opaque over 0.5 s, then waits the same time before switching
		// scenes.
		TweenAlpha.Begin(curtain, 0.5f, 1);
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("CharSelectScene");
	}
	
	IEnumerator FlashBtn(GameObject pressed){
		GameObject highlight = pressed.transform.FindChild("Down").gameObject;
		
		// The "Down" child snaps to full alpha, holds for 0.25 s, then fades out over 0.5 s.
		TweenAlpha.Begin(highlight, 0f, 1);
		yield return new WaitForSeconds(0.25f);
		TweenAlpha.Begin(highlight, 0.5f, 0);
	}
	
	private void DeselectBtns(){
		// A duration of 0 clears each highlight at once.
		TweenAlpha.Begin(skooSchool.transform.Find("Down").gameObject, 0, 0);
		TweenAlpha.Begin(profile.transform.Find("Down").gameObject, 0, 0);
		TweenAlpha.Begin(howToPlay.transform.Find("Down").gameObject, 0, 0);
		TweenAlpha.Begin(iap.transform.Find("Down").gameObject, 0, 0);
	}
}
