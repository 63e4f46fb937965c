/*
 * Runs two independent camera-distance loops for a monkey. Every second it plays its animation and
 * enables its collider while within 150 units on x, and stops both when farther away. Every 2 to 4
 * seconds it plays a monkey sound while within 50 units.
 */
using UnityEngine;
using System.Collections;

public class Monkey : MonoBehaviour {

	Collider monkeyCollider;

	// Use this for initialization
	void Start () {
		monkeyCollider = GetComponentInChildren<Collider>();
		monkeyCollider.enabled = false;
		animation.Stop();
		StartCoroutine(CheckPosition());
		StartCoroutine(PlaySound());
	}

	private IEnumerator CheckPosition() {
		while (true) {
			if (Mathf.Abs (Camera.main.transform.position.x - transform.position.x) < 150)  {
				animation.Play ();
				monkeyCollider.enabled = true;
			} else {
				animation.Stop();
				monkeyCollider.enabled = false;
			}

			yield return new WaitForSeconds(1f);
		}
	}

	private IEnumerator PlaySound() {
		while (true) {

			if (Mathf.Abs (Camera.main.transform.position.x - transform.position.x) < 50)  {
				SoundManager.PlaySoundEffect("Monkey");
			}

			yield return new WaitForSeconds(2f + Random.Range (0f, 2f));
		}
	}
}
