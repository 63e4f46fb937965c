/*
 * Holds child rigid bodies kinematic at their start positions until the main camera is within 50
 * units on x, then after delay lets them fall; ResetObject restores them and rearms the trigger.
 */
using UnityEngine;
using System.Collections;

public class Boulders : MonoBehaviour {
	public float delay;
	Rigidbody[] boulders;
	Vector3[] boulderPositions;

	private bool isActive;

	// Use this for initialization
	void Start () {
		boulders = GetComponentsInChildren<Rigidbody> ();
		boulderPositions = new Vector3[boulders.Length];
		for (int i = 0; i < boulders.Length; i++) {
			boulderPositions[i] = boulders[i].transform.position;
		}
	}

	public void ResetObject(string s) {
		for (int i = 0; i < boulders.Length; i++) {
			boulders[i].transform.position = boulderPositions[i];
			boulders[i].isKinematic = true;
		}
		StopCoroutine("WakeUp");
		isActive = false;
	}

	void FixedUpdate () {
		if (Mathf.Abs (Camera.main.transform.position.x - transform.position.x) < 50 && !isActive) {
			isActive = true;
			StartCoroutine("WakeUp");
		}
	}

	IEnumerator WakeUp() {
		yield return new WaitForSeconds(delay);
		foreach (Rigidbody boulder in boulders) {
			boulder.isKinematic = false;
			boulder.WakeUp();
			// Integer Random.Range(0,2) yields 0 or 1, so each boulder gets either no push or a
			// downward force equal to gravity's magnitude.
			boulder.AddForce(-Vector3.up * (Random.Range (0,2) * Physics.gravity.magnitude));
		}
		isActive = true;
	}
}
