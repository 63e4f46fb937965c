/*
 * Handles the mobile menu scene. Each button flashes its "Down" highlight and plays a sound. It
 * then either loads IAPScene additively, for "PowerUpMenu", or loads the scene named after the
 * button. Highlights are cleared on start and after every scene load.
 */
using UnityEngine;
using System.Collections;

public class MobileMenuUI : MonoBehaviour {
	public GameObject[] buttons;

	void Start () {
		foreach(GameObject btn in buttons){
			btn.GetComponent<UIMenuButtonEvents>().OnDown += HandleOnDown;
		}
		DeselectBtns();
	}
	
	void OnLevelWasLoaded(int level){
		// Runs on any scene load, whatever the index.
		DeselectBtns();
		
	}
	
	private void HandleOnDown(GameObject btn){
		StartCoroutine("FlashBtn", btn);
		SoundManager.PlaySoundEffect("Selection");
		if(btn.name == "PowerUpMenu"){
			Application.LoadLevelAdditive("IAPScene");
		}else{
			// Every button except "PowerUpMenu" must be named after a scene in the build.
			Application.LoadLevel(btn.name);
		}
	}
	
	IEnumerator FlashBtn(GameObject pressed){
		GameObject highlight = pressed.transform.FindChild("Down").gameObject;
		
		TweenAlpha.Begin(highlight, 0f, 1);
		yield return new WaitForSeconds(0.25f);
		TweenAlpha.Begin(highlight, 0.5f, 0);
	}
	

	private void DeselectBtns(){
		foreach(GameObject btn in buttons){
			TweenAlpha.Begin(btn.transform.FindChild("Down").gameObject, 0, 0);
		}
	} 
}
