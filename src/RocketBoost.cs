/*
 * Spins a pickup's first child while the camera is near; on touching a Player-tagged collider it
 * sends that collider's parent a message named by this object's tag and hides itself until
 * ResetObject restores it.
 */
using UnityEngine;

public class RocketBoost : MonoBehaviour {

	Transform child;
	float enableDistance = 100;

	void Start() {
		child = transform.GetChild(0);
		// Random.Range with ints picks a start offset of 0 to 179 degrees.
		child.eulerAngles = new Vector3(child.eulerAngles.x, child.eulerAngles.y + Random.Range(0, 180), child.eulerAngles.z);
	}
	
	public void ResetObject(string s) {
		child.renderer.enabled = true;
		collider.enabled = true;
	}
	
	void OnTriggerEnter(Collider trigger) {
		if(trigger.gameObject.tag == "Player") {
			trigger.transform.parent.SendMessage(gameObject.tag);
			child.renderer.enabled = false;
			collider.enabled = false;
		}
	}
	
	void Update() {
		if(Mathf.Abs(Camera.main.transform.position.x - transform.position.x) < enableDistance) {
			child.eulerAngles = new Vector3(child.eulerAngles.x, child.eulerAngles.y + 1.5f, child.eulerAngles.z);
		}
	}
}
