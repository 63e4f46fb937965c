using System;
using UnityEngine;

/// <summary>
/// Tells when its wheel touches or leaves the ground
/// </summary>
public class Wheel : MonoBehaviour {
	public event Action<string> WheelOnGround;
	public event Action<string> WheelOffGround;

	private WheelCollider wheelCollider;
	private bool onGround;

	void Start () {
		wheelCollider = GetComponent<WheelCollider>();
	}

	void FixedUpdate () {
		if (wheelCollider.isGrounded != onGround) {
			onGround = wheelCollider.isGrounded;
			if (onGround) {
				WheelOnGround(name);
			} else {
				WheelOffGround(name);
			}
		}
	}
}
