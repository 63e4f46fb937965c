/*
 * Relays each press and release to OnDown subscribers as a bool.
 */
using System;
using UnityEngine;

public class UIButtonEvents : MonoBehaviour
{
    public event Action<bool> OnDown;

    void OnPress (bool isDown) {
		OnDown(isDown);
	}
	
}
