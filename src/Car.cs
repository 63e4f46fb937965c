/*
 * Animates a car along its MegaWalkLoft only while the camera is within 200 units on x, rechecked
 * every second, and toggles its collider to match. Start freezes the animation and records the
 * starting alpha so that ResetObject can return the car to it.
 */
using UnityEngine;
using System.Collections;

public class Car : MonoBehaviour {
	private Collider carCollider;
	private bool inRange;
	private float origAlpha;
	private MegaWalkLoft mega;
	public float enableDistance = 100;
	
	void Start () {
		mega = GetComponent<MegaWalkLoft> ();
		mega.animate = false;
		origAlpha = mega.alpha;
		carCollider = GetComponent<Collider> ();
		if (carCollider) {
			carCollider.enabled = false;
		}
		StartCoroutine(CheckPosition());
	}
	
	/**
	 * Resets the collectable
	*/
	public void ResetObject(string s) {
		mega.animate = false;
		mega.alpha = origAlpha;
	}

	private IEnumerator CheckPosition() {
		while (true) {
			if (Mathf.Abs (Camera.main.transform.position.x - transform.position.x) < 200)  {
				inRange = true;
				if (carCollider) {
					carCollider.enabled = true;
				}
			} else {
				inRange = false;
				if (carCollider) {
					carCollider.enabled = false;
				}
			}
			
			yield return new WaitForSeconds(1f);
		}
	}

	void Update () {
		if (inRange) {
			mega.animate = true;
		} else {
			mega.animate = false;
		}
	}
}
