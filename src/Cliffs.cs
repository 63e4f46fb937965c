/*
 * Starting one spacer past the last cliffs entry, repeatedly casts two downward rays a spacer
 * apart from high above loft, places a random cliff prefab at the left hit and tilts it to the
 * slope between the hits. The loop ends only when the left ray hits nothing on layermask, and one
 * last cliff is then placed at the previous cliff's height.
 */
using UnityEngine;

public class Cliffs : MonoBehaviour {
	public GameObject[] cliffs;
	public GameObject loft;
	public float maxRot;
	public string[] ignoreTags;

	Vector3 lastPos;

	public LayerMask layermask; 
	public float spacer = 90;
	public float yOffset = 10;

	/**
	 * Checks if the input tag is in the ignoreTags array
	*/
	private bool CheckIgnoreTags(string t) {
		// A true result means the tag is not ignored.
		foreach (string tag in ignoreTags) {
			if (tag == t) {
				return false;
			}
		}
		return true;
	}

	// Use this for initialization
	void Start () {
		bool inBounds = true;
		Vector3 pos = cliffs[cliffs.Length-1].transform.position;
		int arrayIndex = 0;

		while (inBounds) {
			pos.x += spacer;

			RaycastHit hitLeft, hitRight;
			Vector3 leftStart = new Vector3(pos.x, loft.transform.position.y + 500, loft.transform.position.z - 1);
			Vector3 rightStart = new Vector3 (pos.x + spacer, loft.transform.position.y + 500, loft.transform.position.z);

			if (Physics.Raycast(leftStart, -Vector3.up, out hitLeft, Mathf.Infinity, layermask)) {
				if (CheckIgnoreTags(hitLeft.transform.tag)) {
					if (Physics.Raycast (rightStart, -Vector3.up, out hitRight, Mathf.Infinity, layermask) && 
					    CheckIgnoreTags(hitRight.transform.tag)) {

						// cliff
						GameObject cliff = Instantiate(cliffs[Random.Range (0,cliffs.Length)]) as GameObject;
						cliff.transform.parent = transform;
						cliff.transform.position = new Vector3(pos.x, hitLeft.point.y + yOffset, cliffs[arrayIndex].transform.position.z);
						lastPos = cliff.transform.position;

						float distance;
						if (hitLeft.distance < hitRight.distance) {
							// Both branches give hitLeft.distance minus hitRight.distance, which
							// is positive when the ground under the left ray is lower.
							distance = (hitRight.distance - hitLeft.distance) * -1;
						} else {
							distance = hitLeft.distance - hitRight.distance;
						}

						// For example, spacer 90 and a difference of 30 give atan(30/90), about
						// 18.4 degrees; maxRot 10 clamps this to 10, and maxRot 0 leaves it
						// unclamped.
						float angle = Mathf.Rad2Deg * Mathf.Atan(distance / spacer);
						if (maxRot != 0) {
							if (angle < -maxRot) {
								angle = -maxRot;
							} else if (angle > maxRot) {
								angle = maxRot;
							}
						}
						cliff.transform.RotateAround(cliff.transform.position, Vector3.forward, angle);
					}
				}
			} else {
				// last cliff
				GameObject cliff = Instantiate(cliffs[Random.Range (0,cliffs.Length)]) as GameObject;
				cliff.transform.parent = transform;
				// If no cliff was placed before this, lastPos is still the zero vector.
				cliff.transform.position = new Vector3(pos.x, lastPos.y, lastPos.z);
				inBounds = false;
			}
			arrayIndex++;
			if (arrayIndex >= cliffs.Length) {
				arrayIndex = 0;
			}
		} // end while loop
	}
	

}
