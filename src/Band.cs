/*
 * Collectable that spins while the camera is near and adds its score when the player touches it.
 * Start gives the child a random yaw and starts a once-per-second range check. Update rotates the
 * child only while that check last found the camera within enableDistance on x. Collecting hides
 * the child and disables the collider until ResetObject turns both back on.
 */
using UnityEngine;
using System.Collections;

public class Band : MonoBehaviour {
	public int scoreAmount;
	private GameUI gameUI;
	private Transform child;
	private bool inRange;
	private float enableDistance = 100;



	// Use this for initialization
	void Start () {
		gameUI = (GameUI)FindObjectOfType(typeof(GameUI));
		child = transform.GetChild(0);
		child.eulerAngles = new Vector3(child.eulerAngles.x, child.eulerAngles.y + Random.Range (0,180), child.eulerAngles.z);
		StartCoroutine(CheckPosition());
	}

	/**
	 * Resets the collectable
	*/
	public void ResetObject(string s) {
		child.renderer.enabled = true;
		collider.enabled = true;
		inRange = false;
	}
	
	/**
	 * Checks if player has entered the trigger collider of the collectable
	*/
	private void OnTriggerEnter (Collider trigger) {
		// use player collider layer to check collision
		if(trigger.gameObject.GetComponent<Wheel>( ) == null && trigger.gameObject.layer == 11) {
			child.renderer.enabled = false;
			collider.enabled = false;
			gameUI.AddToScore(scoreAmount);
			// A scoreAmount of 2500 plays the gold sound, while 2000 or less, such as 50, plays
			// the band sound.
			if (scoreAmount > 2000) {
				SoundManager.PlaySoundEffect("Collect-Gold");
			} else {
				SoundManager.PlaySoundEffect("Collect-Band1");
			}
		}
	}

	private IEnumerator CheckPosition() {
		while (true) {
			if (Mathf.Abs (Camera.main.transform.position.x - transform.position.x) < enableDistance)  {
				inRange = true;
			} else {
				inRange = false;
			}

			yield return new WaitForSeconds(1f);
		}
	}


	void Update () {
		if (inRange) {
			child.eulerAngles = new Vector3(child.eulerAngles.x, child.eulerAngles.y + 1.5f, child.eulerAngles.z);
		}
	}


}
