/*
 * Turns a MegaWalkLoft's rotate.z, or the object's own local z angle when there is none, by 0.2
 * per frame while the camera is within range.
 */
using UnityEngine;
using System.Collections;

public class Rotate : MonoBehaviour {
	
	MegaWalkLoft mega;
	bool inRange;
	public float enableDistance = 200;
	
	// Use this for initialization
	void Start () {
		mega = GetComponent<MegaWalkLoft>();
		StartCoroutine(CheckPosition());
	}
	
	IEnumerator CheckPosition() {
		while(true) {
			if(Mathf.Abs(Camera.main.transform.position.x - transform.position.x) < enableDistance) {
				inRange = true;
			}
			else {
				inRange = false;
			}
			// Rechecking once a second, inRange may lag camera movement by up to a second.
			yield return new WaitForSeconds(1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(inRange) {
			if(mega != null) {
				mega.rotate.z += 0.2f;
			}
			else {
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z + 0.2f);
			}
		}
	}
}
