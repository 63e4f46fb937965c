// Stand-in for MegaFiers' MegaWalkLoft (Chris West): places its object on a straight loft,
// 1000 long along +x and 100 wide along z, measured from its parent.
using UnityEngine;

public class MegaWalkLoft : MonoBehaviour {
	const float Length = 1000, Width = 100, Speed = 0.01f;
	public float alpha, crossalpha, offset;
	public Vector3 rotate;
	public bool animate;

	void Update() {
		if (animate) alpha += Speed * Time.deltaTime;
		transform.localPosition = new Vector3(alpha * Length, offset, crossalpha * Width);
		transform.localEulerAngles = rotate;
	}
}
