/*
 * Relays each click to OnDown subscribers, passing this button's GameObject.
 */
using System;
using UnityEngine;

public class UIMenuButtonEvents : MonoBehaviour
{
    public event Action<GameObject> OnDown;

    void OnClick () {
		OnDown(this.gameObject);
	}
	
}
