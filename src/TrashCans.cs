/*
 * Spawns up to number trashcans as loft children, each at a random alpha within its own 1/number
 * slot.
 */
using UnityEngine;

public class TrashCans : MonoBehaviour {
	
	public GameObject trashcan;
	float pos = 0;
	int count = 0;
	public float number = 5;

	// Use this for initialization
	void Start () {
		while(count < number && pos < 1) {
			float np = pos + 1 / number;
			pos += Random.Range(0.01f, 1 / number);
			GameObject bit = Instantiate(trashcan) as GameObject;
			bit.transform.parent = transform;
			MegaWalkLoft mega = bit.GetComponent<MegaWalkLoft>();
			mega.alpha = pos;
			// Jumping to np starts the next slot; with number 5 the first can lands in 0.01 to
			// 0.2.
			pos = np;
			count++;
		}
	}
}
