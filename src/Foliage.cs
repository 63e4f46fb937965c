/*
 * Spawns numTrees random tree prefabs under this object and spreads their MegaWalkLoft alpha
 * values along the range, each drawn from a sliding window, with optional random crossalpha,
 * rotation, scale and offset.
 */
using UnityEngine;

public class Foliage : MonoBehaviour {
	public bool randomZ;
	public bool randomZFar;
	public int randomRotate;
	public float randomScale;
	public float randomOffset;
	public Vector2 treeIgnoreArea;
	public float numTrees;
	public GameObject[] trees;

	float treeOffset;

	float minSpace = 0.01f;

	void Start () {
		float minAlpha = 1 / numTrees;
		float alpha = 1 / numTrees * 2;
		for (int i = 0; i < numTrees; i++) {
			GameObject tree = Instantiate(trees[Random.Range(0, trees.Length)]) as GameObject;
			tree.transform.parent = transform;
			MegaWalkLoft mega = tree.GetComponent<MegaWalkLoft>();
			mega.alpha = Random.Range (minAlpha, alpha);
			if (randomZ) {
				int index = Random.Range(0,2);
				if (!randomZFar) {
					index = 1;
				}
				switch(index) {
					case 0:
						mega.crossalpha = Random.Range(0.09f,0.18f);
					break;
					case 1:
						mega.crossalpha = Random.Range(0.24f,0.38f);
					break;
				}
			}
			if (randomRotate != 0) {
				mega.rotate = new Vector3(mega.rotate.x, mega.rotate.y + Random.Range(-randomRotate, randomRotate), mega.rotate.z);
			}
			if (randomScale != 0) {
				tree.transform.localScale = tree.transform.localScale * (1 + Random.Range (-randomScale, randomScale));
			}
			if (randomOffset != 0) {
				mega.offset = mega.offset * (1 + Random.Range(-randomOffset, randomOffset));
			}
			minAlpha = mega.alpha + minSpace;
			// A next minimum that falls inside treeIgnoreArea jumps past it, and the skipped width
			// is added to later upper bounds.
			if (treeIgnoreArea.x != 0 && minAlpha < treeIgnoreArea.y && minAlpha > treeIgnoreArea.x) {
				minAlpha = treeIgnoreArea.y;
				treeOffset = treeIgnoreArea.y - treeIgnoreArea.x;
			}
			alpha = (i+1) * (1 / numTrees) + treeOffset;
			// Every numTrees/4 trees the minimum drops back to i/numTrees; with 8 trees this
			// happens at i 0, 2, 4 and 6, so the second tree draws from 0 up to 0.125.
			if (i % (numTrees / 4) == 0) {
				minAlpha = i * (1/numTrees);		
			}
		}
	}
	

}
