/*
 * Runs the character select scene, where three characters play an idle loop with random tricks
 * until one is picked. Start fills the character list, wires the three select buttons to
 * HandleSelect and launches the RandomTrick coroutine. A press runs SelectCharacter, which stops
 * the tricks, saves the choice, aims the main camera at the chosen character and sets moveChar.
 * Update then slides that character along z, while the wheels spin every frame. After three
 * seconds the scene named in SaveData.LevelToLoad is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterSelectUI : MonoBehaviour{
	public GameObject camzee;
	public GameObject candee;
	public GameObject skoo;
	
	public GameObject[] wheels;
	
	public UIWidget selectCamzee;
	public UIWidget selectCandee;
	public UIWidget selectSkoo;
	
	public GameObject[] labels;
	
	public GameObject curtain;
	
	/// <summary>
	/// Holds camzee, candee and skoo in that order, so indices 0 to 2 map to them.
	/// </summary>
	private List<GameObject> chars;
	
	private GameObject selectedChar;
	private bool moveChar;
	
	void Start(){
		
		chars = new List<GameObject>();
		chars.Add(camzee);
		chars.Add(candee);
		chars.Add(skoo);
		
		//Fade in from black
		curtain.GetComponent<UISprite>().enabled = true;
		
		//Start character default anims
		foreach(GameObject character in chars){
			// Each character gets its own speed between 0.8 and 1.2, so the three loops drift out
			// of step.
			character.animation["Scoot"].speed = Random.Range(0.8f, 1.2f);
			character.animation.Play("Scoot");
		}

		
		selectCamzee.gameObject.GetComponent<UIMenuButtonEvents>().OnDown += HandleSelect;
		selectCandee.gameObject.GetComponent<UIMenuButtonEvents>().OnDown += HandleSelect;
		selectSkoo.gameObject.GetComponent<UIMenuButtonEvents>().OnDown += HandleSelect;
		
		// Started by name so that StopCoroutine("RandomTrick") in SelectCharacter can stop it,
		// since Unity's string form only stops coroutines started by string.
		StartCoroutine("RandomTrick");
	}
	
	IEnumerator RandomTrick(){
		while(true){
			yield return new WaitForSeconds(1);
			string anim = "Scoot";
			// The integer overload excludes the upper bound, so this yields 0 to 3 and one of the
			// four tricks is always chosen.
			switch(Random.Range(0,4)){
				case 0: anim = "HardBrake"; break;
				case 1: anim = "FlyJump"; break;
				case 2: anim = "FastScoot"; break;
				case 3: anim = "Jump"; break;
			}
			
			
			GameObject character = chars[Random.Range(0,3)];
			
			character.animation.CrossFade(anim);
			// Waits out the full trick clip before blending back, so at most one trick plays at a
			// time.
			yield return new WaitForSeconds(character.animation[anim].length);
			character.animation.CrossFade("Scoot");
		}
	}
	
	void HandleSelect(GameObject character){
		// The name of the GameObject passed by OnDown is what SelectCharacter matches against
		// "_CAMZEE", "_CANDEE" and "_SKOO".
		StartCoroutine(SelectCharacter(character.name));
	}
	
	IEnumerator SelectCharacter(string character){

		StopCoroutine("RandomTrick");
		
		SaveData.SetCharacter(character);
		
		// Default used when the name matches none of the switch cases, so some character always
		// moves.
		selectedChar = camzee;
			
		// Hiding all three buttons means the selection runs once.
		selectCamzee.gameObject.SetActive(false);
		selectCandee.gameObject.SetActive(false);
		selectSkoo.gameObject.SetActive(false);
		
		foreach(GameObject label in labels){
			TweenAlpha.Begin(label, 0.5f, 0);
		}
					
		switch(character){
			case "_CAMZEE":
				selectedChar = camzee;
				SoundManager.PlaySoundEffect("Select Character 01");
				break;
			case "_CANDEE":
				selectedChar = candee;
				SoundManager.PlaySoundEffect("Select Character 02");
				break;
			case "_SKOO":
				selectedChar = skoo;
				SoundManager.PlaySoundEffect("Select Character 03");
				break;
		}
		
		foreach(GameObject c in chars){
			c.animation.CrossFade("Scoot");
		}
			
		// The camera follows the child named "Bip001 Head" of the chosen character.
		Camera.main.GetComponent<SmoothLookAt>().target = Functions.FindGameObject(selectedChar, "Bip001 Head").transform;
		
		
		selectedChar.animation.CrossFade("Dance");
		
		moveChar = true;
		
		// Total delay before loading is 2.5 s here plus 0.5 s for the curtain, or 3 s.
		yield return new WaitForSeconds(2.5f);

		
		TweenAlpha.Begin(curtain, 0.5f, 1);
		StartCoroutine(SoundManager.FadeOutMusic());
		
		yield return new WaitForSeconds(0.5f);
		SoundManager.StopMusic();
		Application.LoadLevel(SaveData.LevelToLoad);
	}
	
	void OnLevelWasLoaded(int level){
		// Fades the curtain to transparent over 0.5 s after a scene load.
		TweenAlpha.Begin(curtain, 0.5f, 0);
	}
	
	
	void Update () {
		//rotate wheels
		foreach(GameObject wheel in wheels){
			// Adds 5 degrees per frame, so the spin rate follows the frame rate.
			wheel.transform.localEulerAngles = new Vector3(wheel.transform.localEulerAngles.x, 
															wheel.transform.localEulerAngles.y, 
															wheel.transform.localEulerAngles.z + 5);
		}
		
		if(moveChar){
			// Moves 10 units per frame until z reaches -1000. For example, starting at z 0 it
			// stops after 100 frames.
			if(selectedChar.transform.position.z > -1000){
				selectedChar.transform.position = new Vector3(selectedChar.transform.position.x, 
																selectedChar.transform.position.y,
																selectedChar.transform.position.z - 10);
			}
		}
	}	
}
