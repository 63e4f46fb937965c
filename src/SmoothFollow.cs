using UnityEngine;

/// <summary>
/// The level camera: follows the rider at a far offset, or a near one for the finish
/// </summary>
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public Vector3 defaultOffset = new Vector3(0, 8, -40);
	public Vector3 closeOffset = new Vector3(0, 3, -12);
	public float damping = 5;

	private Vector3 offset;

	void Start () {
		SetOffset("default");
	}

	public void SetOffset(string type) {
		// Any type but "close" gives the default offset.
		if (type == "close") {
			offset = closeOffset;
		} else {
			offset = defaultOffset;
		}
	}

	void LateUpdate () {
		if (target) {
			// The factor is damping times the frame time: at 5 and 0.02 s the camera covers a
			// tenth of the gap each frame.
			transform.position = Vector3.Lerp(transform.position, target.position + offset, damping * Time.deltaTime);
			transform.LookAt(target);
		}
	}
}
