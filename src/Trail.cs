/*
 * Attaches a trail object while this collider touches Ground and detaches it on leaving, so
 * finished trails stay in the world; detached ones are kept in deadTrails until pruning or
 * RemoveAllTrails destroys them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trail : MonoBehaviour {
	
	public bool enableTrail = false;
	public GameObject trail;
	List<GameObject> activeTrails;
	List<GameObject> deadTrails;

	// Use this for initialization
	void Start () {
		activeTrails = new List<GameObject>();
		deadTrails = new List<GameObject>();
	}
	
	void OnTriggerEnter(Collider c) {
		if(c.tag == "Ground") {
			StartTrail();
		}
	}
	
	void OnTriggerExit(Collider c) {
		if(c.tag == "Ground") {
			StopTrail();
		}
	}
	
	public void StartTrail() {
		// At most one active trail exists; repeated Ground entries while one runs add nothing.
		if(enableTrail && activeTrails.Count == 0) {
			GameObject t = Instantiate(trail, Vector3.zero, Quaternion.identity) as GameObject;
			t.transform.parent = transform;
			t.transform.localPosition = Vector3.zero;
			activeTrails.Add(t);
			
			// Keep only a certain amount
			if(deadTrails.Count > 5) {
				for(int i = 0; i < deadTrails.Count - 5; i++) {
					Destroy(deadTrails[i]);
					deadTrails.RemoveAt(i);
				}
			}
		}
	}
	
	public void StopTrail() {
		if(enableTrail && activeTrails.Count > 0) {
			deadTrails.Add(activeTrails[activeTrails.Count - 1]);
			// Unparenting leaves the trail where it was drawn instead of following the object.
			activeTrails[activeTrails.Count - 1].transform.parent = null;
			activeTrails.RemoveAt(activeTrails.Count - 1);
		}
	}
	
	public void RemoveAllTrails() {
		if(enableTrail) {
			foreach(GameObject t in deadTrails) {
				Destroy(t);
			}
			foreach(GameObject t in activeTrails) {
				Destroy(t);
			}
			// Fresh lists replace the old ones, whose entries now refer to destroyed objects.
			activeTrails = new List<GameObject>();
			deadTrails = new List<GameObject>();
		}
	}
}
