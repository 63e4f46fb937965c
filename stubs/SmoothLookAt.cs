// Stand-in for Unity Standard Assets' SmoothLookAt camera script: turns the camera towards its target.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour {
	public Transform target;

	void LateUpdate() {
		if (target) transform.LookAt(target);
	}
}
