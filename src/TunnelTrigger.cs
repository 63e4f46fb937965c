/*
 * Calls Triggered whenever any collider enters this trigger.
 */
using System;
using UnityEngine;

public class TunnelTrigger : MonoBehaviour {
    public Action Triggered;
	
	void OnTriggerEnter(){
		Triggered();
	}
}
