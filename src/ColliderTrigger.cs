using UnityEngine;

public class ColliderTrigger : MonoBehaviour {
		
	void Start () {
		switch (gameObject.tag) {
			case "RocketBoost":
				animation.Play();
				break;
		}
	}

	/**
	 * Resets the collectable to its original state
	*/
	public void ResetObject(string s) {
		switch (gameObject.tag) {
			case "RocketBoost":
				renderer.enabled = true;
				collider.enabled = true;
				break;
		}
	}

	/**
	 * Listens to collissions with the collectable
	*/
	private void OnTriggerEnter (Collider trigger) {
		if(trigger.gameObject.tag == "Player") {
			switch (gameObject.tag) {
				case "RocketBoost":
					// send message to the root of the player object
					trigger.transform.parent.SendMessage(gameObject.tag);
					renderer.enabled = false;
					collider.enabled = false;
				break;

				case "DeadArea":
					trigger.transform.parent.SendMessage("HandleCharacterDead");
	                break;

				case "Finish":
					trigger.transform.parent.SendMessage("HandleLevelFinished");
					break;

				}
		}
	}
	

}
