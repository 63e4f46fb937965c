/*
 * Snake that hisses every 1 to 2 s while the camera is within 50 units on x. When a Player-tagged
 * collider enters its trigger, it turns, attacks, keeps looking at that collider and sends
 * HandleCharacterDead to its parent. ResetObject restores the stored rotation, reverses facing as
 * Start does and restarts the sound loop.
 */
using UnityEngine;
using System.Collections;

public class Snake : MonoBehaviour {
	
	MegaWalkLoft mega;
	Transform player;
	bool attacking = false;
	Quaternion origRot;

	void Start() {
		mega = GetComponent<MegaWalkLoft>();
		mega.enabled = false;
		origRot = transform.rotation;
		// Facing is reversed at start; ResetObject repeats this after restoring origRot so both
		// poses match.
		transform.forward = -transform.forward;
		animation["Attack"].speed = 3;
		StartCoroutine("PlaySound");
	}
	
	public void ResetObject() {
		animation.CrossFade("Default");
		transform.rotation = origRot;
		transform.forward = -transform.forward;
		attacking = false;
		StopCoroutine("PlaySound");
		StartCoroutine("PlaySound");
	}
	
	void Update() {
		if(attacking) {
			transform.LookAt(player);
		}
	}
	
	void OnTriggerEnter(Collider trigger) {
		if(trigger.gameObject.tag == "Player") {
			transform.forward = -transform.forward;
			animation.CrossFade("Attack");
			player = trigger.transform;
			attacking = true;
			trigger.transform.parent.SendMessage("HandleCharacterDead");
			SoundManager.PlaySoundEffect("Snake");
			StopCoroutine("PlaySound");
		}
	}
	
	IEnumerator PlaySound() {
		while(true) {
			if(Mathf.Abs(Camera.main.transform.position.x - transform.position.x) < 50) {
				SoundManager.PlaySoundEffect("Snake");
			}
			yield return new WaitForSeconds(1f + Random.Range(0, 1f));
		}
	}
}
