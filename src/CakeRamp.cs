/*
 * Pushes a ramp out once the camera is within enableDistance and the player glows, stopping its
 * MegaWalkLoft first.
 */
using UnityEngine;

public class CakeRamp : MonoBehaviour {

	MegaWalkLoft mega;
	Player player;
	public float enableDistance = 100;
		
	void Start ()
	{
		player = (Player) FindObjectOfType(typeof(Player));
		mega = GetComponent<MegaWalkLoft> ();
	}
	
	void Update () {
		if (Mathf.Abs (Camera.main.transform.position.x - transform.position.x) < enableDistance && player.glow) {
			mega.enabled = false;
			MoveRampOut();
		}
	}

	/// <summary>
	/// Destroying the Rigidbody lets MoveRampOut add a fresh one the next time the ramp is pushed
	/// out.
	/// </summary>
	public void ResetObject() {
		if (rigidbody) {
			Destroy (rigidbody);
		}
		mega.enabled = true;
	}

	void MoveRampOut() {
		// The ramp slides 0.4 along local z each frame until it passes -397, then gets one
		// Rigidbody and a forward kick.
		if (transform.localPosition.z < -397) {
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + 0.4f);
		}
		if (transform.localPosition.z > -397 && !rigidbody) {
			gameObject.AddComponent<Rigidbody>();
			rigidbody.AddForce(Vector3.forward * 50f, ForceMode.Impulse);
		}
	}

}
