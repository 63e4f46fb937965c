using UnityEngine;

/// <summary>
/// Helpers shared by the scripts
/// </summary>
public static class Functions {

	/**
	 * The first object of that name at any depth below root, null if none
	*/
	public static GameObject FindGameObject(GameObject root, string name) {
		foreach (Transform child in root.transform) {
			if (child.name == name) {
				return child.gameObject;
			}
			GameObject found = FindGameObject(child.gameObject, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	/**
	 * Sends the message to every object with that tag and to its children
	*/
	public static void BroadcastToChildrenByTag(string tag, string message) {
		foreach (GameObject o in GameObject.FindGameObjectsWithTag(tag)) {
			o.BroadcastMessage(message, tag);
		}
	}
}
