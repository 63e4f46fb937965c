/*
 * Spawns red, blue and gold band objects under this transform when the scene starts and places
 * each one on a MegaWalkLoft path. Red and blue areas are filled evenly, and gold bands are placed
 * one per entry. The three collected handlers add fixed scores of 50, 200 and 2500 to gameUI.
 */
using UnityEngine;

public class BandController : MonoBehaviour {
	public GameUI gameUI;
	public GameObject redBand;
	public GameObject blueBand;
	public GameObject goldBand;
	public Vector3[] redAreas;
	public Vector3[] blueAreas;
	public Vector2[] goldPositions;
	public float spaceBetweenBands;

	void Start () {
		foreach (Vector3 area in redAreas) {
			// Each area is (start alpha, end alpha, offset). With (10, 30, 2) and spacing 5, four
			// bands get alpha 10, 15, 20 and 25, and each offset is raised by 2. An end below the
			// start yields no bands.
			int numBands = (int)((area.y - area.x) / spaceBetweenBands);
			float alpha = 0f;
			for (int j = 0; j < numBands; j++) {
				GameObject band = Instantiate(redBand) as GameObject;
				band.transform.parent = transform;
				MegaWalkLoft mega = band.GetComponent<MegaWalkLoft>();
				mega.alpha = area.x + alpha;
				mega.offset += area.z;
				alpha += spaceBetweenBands;
			}
		}
		foreach (Vector3 area in blueAreas) {
			int numBands = (int)((area.y - area.x) / spaceBetweenBands);
			float alpha = 0f;
			for (int j = 0; j < numBands; j++) {
				GameObject band = Instantiate(blueBand) as GameObject;
				band.transform.parent = transform;
				MegaWalkLoft mega = band.GetComponent<MegaWalkLoft>();
				mega.alpha = area.x + alpha;
				mega.offset += area.z;
				alpha += spaceBetweenBands;
			}
		}
		foreach (Vector2 pos in goldPositions) {
			GameObject band = Instantiate(goldBand) as GameObject;
			band.transform.parent = transform;
			MegaWalkLoft mega = band.GetComponent<MegaWalkLoft>();
			mega.alpha = pos.x;
			mega.offset += pos.y;
		}
	}

	// called by megawalkloft when CBand is collected
	void RedBandCollected() {
		Debug.Log ("red band");
		gameUI.AddToScore(50);
	}
	
	// called by megawalkloft when BBand is collected
	void BlueBandCollected () {
		Debug.Log ("blue band");
		gameUI.AddToScore(200);
	}

	// called by megawalkloft when GBand is collected
	void GoldBandCollected () {
		Debug.Log ("gold band");
		gameUI.AddToScore(2500);
	}
}
