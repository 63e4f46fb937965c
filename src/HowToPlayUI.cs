/*
 * Wires this screen's navigation buttons. Menu buttons flash and load the scene named after the
 * button object. The store and the mobile menu load additively over the current scene. Each
 * button's highlight is a child named Down, cleared on start and whenever a level loads.
 */
using UnityEngine;
using System.Collections;

public class HowToPlayUI : MonoBehaviour {
	public GameObject skooSchool;
	public GameObject mainMenu;
	public GameObject profile;
	public GameObject iap;
	
	public GameObject mobileMenu;
	
	void Start () {
		
		if(Screen.width >= 2048){
			foreach(UILabel label in GetComponentsInChildren<UILabel>()){
				label.fontSize *= 2;
			}
		}
		
		skooSchool.GetComponent<UIMenuButtonEvents>().OnDown += LoadMenu;
		mainMenu.GetComponent<UIMenuButtonEvents>().OnDown += LoadMenu;
		profile.GetComponent<UIMenuButtonEvents>().OnDown += LoadMenu;
		iap.GetComponent<UIMenuButtonEvents>().OnDown += LoadIAP;
		
		mobileMenu.GetComponent<UIMenuButtonEvents>().OnDown += ShowMobileMenu;
			
		//Switch Resource Menu in/out
		if(Screen.height < 768){
			mobileMenu.SetActive(true);
		}else{
			mobileMenu.SetActive(false);
		}
		
		DeselectBtns();
	}
	
	
	void OnLevelWasLoaded(int level){
		DeselectBtns();
	}
	
	/// <summary>
	/// The button object's name is used as the scene name to load.
	/// </summary>
	void LoadMenu(GameObject level){
		StartCoroutine("FlashBtn", level);
		Application.LoadLevel(level.name);
	}
	
	void LoadIAP(GameObject btn){
		StartCoroutine("FlashBtn", btn);
		Application.LoadLevelAdditive("IAPScene");
	}
	
	void ShowMobileMenu(GameObject btn){
		Application.LoadLevelAdditive("MobileMenuScene");
	}
	
	/// <summary>
	/// The Down highlight jumps to full alpha, holds for 0.25 seconds, then fades out over 0.5
	/// seconds.
	/// </summary>
	IEnumerator FlashBtn(GameObject pressed){
		GameObject highlight = pressed.transform.FindChild("Down").gameObject;
		
		TweenAlpha.Begin(highlight, 0f, 1);
		yield return new WaitForSeconds(0.25f);
		TweenAlpha.Begin(highlight, 0.5f, 0);
	}
	
	void DeselectBtns(){
		TweenAlpha.Begin(skooSchool.transform.Find("Down").gameObject, 0, 0);
		TweenAlpha.Begin(profile.transform.Find("Down").gameObject, 0, 0);
		TweenAlpha.Begin(mainMenu.transform.Find("Down").gameObject, 0, 0);
		TweenAlpha.Begin(iap.transform.Find("Down").gameObject, 0, 0);
	}
}
