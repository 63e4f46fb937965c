/*
 * While the camera is near, nudges a MegaWalkLoft's crossalpha each frame toward 0.29 if the
 * player glows, else toward 0.2.
 */
using UnityEngine;

public class Ramp : MonoBehaviour {

	MegaWalkLoft mega;
	Player player;
	public float enableDistance = 100;

	void Start() {
		mega = GetComponent<MegaWalkLoft>();
		player = FindObjectOfType<Player>();
	}
	
	void Update() {
		if(Mathf.Abs(Camera.main.transform.position.x - transform.position.x) < enableDistance) {
			if(player.glow) {
				MoveRampOut();
			}
			else {
				MoveRampIn();
			}
		}
	}
	
	void MoveRampIn() {
		// Steps of 0.0025 cover the 0.2 to 0.29 span in 36 frames.
		if(mega.crossalpha > 0.2f) {
			mega.crossalpha -= 0.0025f;
		}
	}
	
	void MoveRampOut() {
		if(mega.crossalpha < 0.29f) {
			mega.crossalpha += 0.0025f;
		}
	}
}
