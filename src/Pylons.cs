/*
 * Spawns copies of pylons[0] under this object, giving each one's MegaWalkLoft an alpha that steps
 * from offset/spacer toward 1 and skipping any alpha inside an ignoreAreas (x, y) range.
 */
using UnityEngine;

public class Pylons : MonoBehaviour {
	
	public GameObject[] pylons;
	public float spacer;
	public float offset;
	public int number;
	public Vector2[] ignoreAreas;

	void Start() {
		float alpha = offset * (1.0f / spacer);
		while(alpha < 1.0f) {
			bool ignored = false;
			if(number == 0) {
				alpha += 1.0f / spacer;
			}
			else {
				// Random step between 0.1 and 2/number: number 4 gives 0.1 to 0.5.
				alpha += Random.Range(0.1f, 1.0f / number * 2);
			}
			foreach(Vector2 v in ignoreAreas) {
				if(alpha > v.x && alpha < v.y) {
					ignored = true;
				}
			}
			if(!ignored) {
				GameObject bit = Instantiate(pylons[0]) as GameObject;
				bit.transform.parent = transform;
				MegaWalkLoft mega = bit.GetComponent<MegaWalkLoft>();
				mega.alpha = alpha;
			}
		}
    }
}
