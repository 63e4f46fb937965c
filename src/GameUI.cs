/*
 * Drives the in-level HUD. It turns on-screen button presses, and arrow keys in the editor, into
 * flags and calls on the Player. It also runs the level clock and the score readout, and shows the
 * wipeout and level-finished overlays. The Player is assigned from outside. Outside code must also
 * call ResetTimer, StartTimer, AddToScore and StopTimer; LevelFinished then turns the stored score
 * and time into a multiplier, a medal and saved progress. A full-screen curtain sprite fades for
 * scene changes, and the power-up buttons follow counts held by SaveData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GA;
using GA.API;

public class GameUI : MonoBehaviour {
	[HideInInspector]
	public Player player;
	public UILabel scoreReadout, timeReadout;
	public UIWidget accelerate, brake, leanFore, leanBack, jump;
	
	public List<GameObject> powerUps;
		
	public GameObject curtain;
	public GameObject wipeout;
	public GameObject buttons;
	public UIWidget restart, returnToMenu;
	
	public GameObject levelFinished;
	
	public UILabel finalScore1;
	public UILabel finalScore2;
	public GameObject bronzeMedal;
	public GameObject silverMedal;
	public GameObject goldMedal;
	public GameObject finishLabel;
	public GameObject tryAgainLabel;
	
	public UILabel levelNum;
	private float time;
	private float prevTime;
	
	/// <summary>
	/// Set to 1 by StartTimer and back to 0 by StopTimer; Jump ignores presses unless it is 1.
	/// </summary>
	private int state;
	// 0 - standby, 1 - start
	private int score;
	/// <summary>
	/// Holds bronze, silver and gold in that order, built in Start so LevelFinished can hide all
	/// three before showing one.
	/// </summary>
	private List<GameObject> medals;

	// Use this for initialization
	void Start () {
		// On screens 2048 pixels wide or more, every child label's font size is doubled.
		if(Screen.width >= 2048){
			foreach(UILabel label in GetComponentsInChildren<UILabel>()){
				label.fontSize *= 2;
			}
		}
		//Fade in from black
		curtain.GetComponent<UISprite>().enabled = true;
		

		// Each UIButtonEvents reports both press and release through OnDown with a bool, so one
		// handler covers the whole hold.
		accelerate.GetComponent<UIButtonEvents>().OnDown += Accelerate;
		brake.GetComponent<UIButtonEvents>().OnDown += Brake;
		leanFore.GetComponent<UIButtonEvents>().OnDown += LeanFore;
		leanBack.GetComponent<UIButtonEvents>().OnDown += LeanBack;
		jump.GetComponent<UIButtonEvents>().OnDown += Jump;
		
		restart.GetComponent<UIButtonEvents>().OnDown += HandleRestart;
		returnToMenu.GetComponent<UIButtonEvents>().OnDown += HandleReturnToMenu;
		
		medals = new List<GameObject>();
		medals.Add(bronzeMedal);
		medals.Add(silverMedal);
		medals.Add(goldMedal);
			
		// Power-up buttons use UIMenuButtonEvents, which passes the pressed GameObject;
		// HandlePowerUp switches on its name.
		foreach(GameObject powerup in powerUps){
			powerup.GetComponent<UIMenuButtonEvents>().OnDown += HandlePowerUp;
		}
		
		// Both overlays are hidden and power-up counts are drawn. The curtain, enabled above so
		// the level opens black, then fades out.
		Wipeout(false);
		LevelFinished(false);
		CheckPowerUps();
		FadeToBlack(false);
		
		// Only the scene name's final character is kept as the level number; for a scene named
		// JungleScene2 the label reads 2.
		levelNum.text = Application.loadedLevelName.Remove(0,Application.loadedLevelName.Length-1);
	}
	
	public void Wipeout(bool show){
		GA.API.Design.NewEvent("Wipeout", Application.loadedLevel);
		wipeout.SetActive(show);
		buttons.SetActive(show);
	}
	
	/// <summary>
	/// Returns true only when show is true and the multiplied score exceeds the bronze threshold. A
	/// hide call just deactivates the panel and buttons and returns false.
	/// </summary>
	public bool LevelFinished(bool show){
		levelFinished.SetActive(show);
		buttons.SetActive(show);
		
		
		bool levelWon = false;
		string levelName = Application.loadedLevelName;
		
		if(show){
			int multiplier = 1;
			//Check time
			if(time < LevelData.GetGoldMultiplierTime(levelName)){
				multiplier = 3;
			}else if(time < LevelData.GetSilverMultiplierTime(levelName)){
				multiplier = 2;
			}
			
			//Hide all labels
			tryAgainLabel.SetActive(false);
			finishLabel.SetActive(false);
			foreach(GameObject medal in medals){
				medal.SetActive(false);
			}
			//Check score
			int totalScore = score * multiplier;
			if(totalScore > LevelData.goldScoreThreshold){
				goldMedal.SetActive(true);
				levelWon = true;
			}else if(totalScore > LevelData.silverScoreThreshold){
				silverMedal.SetActive(true);
				levelWon = true;
			}else if(totalScore > LevelData.bronzeScoreThreshold){
				bronzeMedal.SetActive(true);
				levelWon = true;
			}
			
			if(levelWon){
				//Analytics
				GA.API.Design.NewEvent("Level Completed", totalScore);
				
				// Progress advances only on a win, using the level number LevelData derives from
				// the scene name.
				SaveData.NextLevel(LevelData.GetLevelNumber(levelName));
				finishLabel.SetActive(true);
			}else{
				//Analytics
				GA.API.Design.NewEvent("Level Failed", totalScore);
				
				tryAgainLabel.SetActive(true);
			}
			
			finalScore1.text = "YOU SCORED " + score + " x " + multiplier + " = ";
			finalScore2.text = totalScore.ToString();
			
		
			// Score and time are saved whether or not a medal was earned.
			SaveData.SetScore(levelName, totalScore, time);
			
		}

		if(levelWon){
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Fading to black takes 0.5 seconds. Fading out takes 1.5 seconds, and DisableFade deactivates
	/// the curtain after 2 seconds, once the tween is done, so it stops covering the UI.
	/// </summary>
	public void FadeToBlack(bool black){
		if(black){
			curtain.SetActive(true);
			TweenAlpha.Begin(curtain, 0.5f, 1);
		}else{
			TweenAlpha.Begin(curtain, 1.5f, 0);
			StartCoroutine("DisableFade");
		}
	}
	
	IEnumerator DisableFade(){
		yield return new WaitForSeconds(2);
		curtain.SetActive(false);
	}
	
	public void StartMusic(){
		// Drops the final character of the scene name to get the theme tag; a tag matching no case
		// starts no music.
		string levelTag = Application.loadedLevelName.Remove(Application.loadedLevelName.Length-1, 1);
		switch(levelTag){
			case "JungleScene":
				SoundManager.PlayMusic("Jungle Music", true);
				break;
			case "UrbanScene":
				SoundManager.PlayMusic("Quirksville Music", true);
				break;
			case "SweetScene":
				SoundManager.PlayMusic("Sweet Music", true);
				break;
		}
	}
	
	void HandleRestart(bool isDown){
		if(isDown){
			wipeout.SetActive(false);
			levelFinished.SetActive(false);
			buttons.SetActive(false);
			// Overlays are hidden before RestartLevel, and the music fade runs as a coroutine on
			// this object.
			player.RestartLevel();
			
			//Analytics
			GA.API.Design.NewEvent("Restart Level", Application.loadedLevel);
			
			
			StartCoroutine(SoundManager.FadeOutMusic());
		}
	}
	
	void HandleReturnToMenu(bool isDown){
		if(isDown){
			//Analytics
			GA.API.Design.NewEvent("Return to Menu", Application.loadedLevel);

			wipeout.SetActive(false);
			levelFinished.SetActive(false);
			buttons.SetActive(false);
			SoundManager.StopAllSoundEffects();
			// A delay of 0 starts the curtain fade at once; other callers of ReturnToMenu can pass
			// a longer delay.
			StartCoroutine(ReturnToMenu(0));
		}
	}
	
	/// <summary>
	/// Waits the given delay, then fades the curtain to opaque over 0.8 seconds. It waits that long
	/// again so the menu scene loads behind full black.
	/// </summary>
	public IEnumerator ReturnToMenu(float delay){
		yield return new WaitForSeconds(delay);	
		
		curtain.SetActive(true);
		TweenAlpha.Begin(curtain, 0.8f, 1);
		
		yield return new WaitForSeconds(0.8f);
		Application.LoadLevel("MenuScene");
	}
		
	/// <summary>
	/// Each drive and lean handler copies the held state into the Player's matching flag and shows
	/// the button's pressed sprite only while held.
	/// </summary>
	void Accelerate(bool isDown){
		player.accelerate = isDown;
		accelerate.GetComponentInChildren<UISprite>().enabled = isDown;
	}
	
	void Brake(bool isDown){
		player.brake = isDown;
		brake.GetComponentInChildren<UISprite>().enabled = isDown;
	}
	
	void LeanFore(bool isDown){
		player.leanForward = isDown;
		leanFore.GetComponentInChildren<UISprite>().enabled = isDown;
	}
	
	void LeanBack(bool isDown){
		player.leanBack = isDown;
		leanBack.GetComponentInChildren<UISprite>().enabled = isDown;
	}
	
	void Jump(bool isDown){
		// A jump fires once on press and only while the clock runs; the pressed sprite still
		// follows the button in standby.
		if(state == 1 && isDown){
			player.Jump();
		}
		jump.GetComponentInChildren<UISprite>().enabled = isDown;
	}
		
	/// <summary>
	/// A stored power-up is spent only when the Player method reports success. An unmatched name
	/// spends nothing, and the button counts are redrawn in every case.
	/// </summary>
	void HandlePowerUp(GameObject powerup){
		bool success;
		
		switch(powerup.name){
		case "_Rocket":
			success = player.RocketBoost();
			if(success){
				SaveData.RemovePowerUp("_Rocket");
			}
			break;
		case "_Glow":
			success = player.Glow();
			if(success){
				SaveData.RemovePowerUp("_Glow");
			}
			break;
		case "_Life":
			success = player.Life();
			if(success){
				SaveData.RemovePowerUp("_Life");
			}
			break;
		}
		
		CheckPowerUps();
	}
	
	private void CheckPowerUps(){
		foreach(GameObject powerup in powerUps){
			// Buttons with no stored count are hidden; the others show the count on their child
			// label.
			int amount = SaveData.GetPowerUps(powerup.gameObject.name);
			if(amount > 0){
				powerup.SetActive(true);
				powerup.GetComponentInChildren<UILabel>().text = amount.ToString();
			}else{
				powerup.SetActive(false);
			}
		}
	}
	
	public void ResetTimer(){
		time = 0;
		score = 0;
	}
	
	public void StartTimer(){
		state = 1;
		// prevTime anchors the first StopWatch tick, so time counts from the moment the clock
		// starts.
		prevTime = Time.time;
		// Started by name so StopTimer can stop it with StopCoroutine using the same name, which
		// only stops coroutines started that way.
		StartCoroutine("StopWatch");		
	}
	
	public void StopTimer(){
		state = 0;
		StopCoroutine("StopWatch");
	}
	
	public void AddToScore(int add){
		score += add;
	}
	
	IEnumerator StopWatch(){
		while(true){
			// Adds the real time elapsed since the last tick rather than a fixed 0.1, so the clock
			// stays right when a wait overshoots; ticks 0.12 seconds apart add 0.12.
			time += Time.time - prevTime;
			prevTime = Time.time;

			// The readouts refresh only here, so ResetTimer's zeroes show on the next tick.
			timeReadout.text = time.ToString("F1");
			scoreReadout.text = score.ToString();
			
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	void Update(){
	
		// On Android the Escape key loads the menu directly, with no curtain fade.
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKey(KeyCode.Escape)){
				Application.LoadLevel("MenuScene");
			}
		}
	
	
		// In the editor, arrow keys stand in for the touch buttons, B holds boost and G toggles
		// glow.
		if((Application.platform == RuntimePlatform.WindowsEditor) 
			|| (Application.platform == RuntimePlatform.OSXEditor)){
			if(Input.GetKeyDown(KeyCode.UpArrow)){
				Accelerate(true);
			}
			
			// Releasing Up also jumps while the clock runs.
			if(Input.GetKeyUp(KeyCode.UpArrow)){
				Accelerate(false);
				if(state == 1){
					player.Jump();
				}
			}
			
			if(Input.GetKeyDown(KeyCode.DownArrow)){
				Brake(true);
			}
			
			if(Input.GetKeyUp(KeyCode.DownArrow)){
				Brake(false);
			}
			
			if(Input.GetKeyDown(KeyCode.RightArrow)){
				LeanFore(true);
			}
			
			if(Input.GetKeyUp(KeyCode.RightArrow)){
				LeanFore(false);
			}
			
			if(Input.GetKeyDown(KeyCode.LeftArrow)){
				LeanBack(true);
			}
			
			if(Input.GetKeyUp(KeyCode.LeftArrow)){
				LeanBack(false);
			}
			
			if(Input.GetKeyDown(KeyCode.B)){
				player.boost = true;
			}
			
			if(Input.GetKeyUp(KeyCode.B)){
				player.boost = false;
			}
			
			if(Input.GetKeyDown(KeyCode.G)){
				//Toggle Glow
				player.glow = !player.glow;
			}
		}
	}
}
