/*
 * Moves the object along an ellipse around its start position, with semi-axes a on x and b on z,
 * turning it along the path; a coroutine checks once a second whether the main camera is within
 * 150 units on x and only then animates and moves it.
 */
using UnityEngine;
using System.Collections;

public class Parrot : MonoBehaviour {
	public float a;
	public float b;
	public float speed;
	float x;
	float z;
	float alpha;	
	float posX;
	float posZ;
	float rotY;
	
	private bool inRange;
	
	// Use this for initialization
	void Start () {
		animation.Stop ();
		x = transform.position.x;
		z = transform.position.z;
		// Integer Random.Range excludes its max, so a and b shift by -5 to 4.
		a = a + Random.Range (-5, 5);
		b = b + Random.Range (-5, 5);
		speed = (speed + Random.Range (-0.4f, 0.4f)) / 1000;
		animation["Fly"].speed = Random.Range (0.8f, 1.5f);
		StartCoroutine (CheckPosition ());
		
	}
	
	private IEnumerator CheckPosition() {
		while (true) {
			if (Mathf.Abs (Camera.main.transform.position.x - transform.position.x) < 150)  {
				animation.Play ();
				inRange = true;
			} else {
				animation.Stop ();
				inRange = false;
			}
			
			yield return new WaitForSeconds(1f);
		}
	}
	
	void Update () {
		if (inRange) {
			alpha += 10;
			posX = a * Mathf.Cos(alpha * speed);
			posZ = b * Mathf.Sin(alpha * speed);
			
			if (posZ > 0)
			{
				rotY = Mathf.Rad2Deg * Mathf.Atan(posX / posZ);
			}
			else
			{
				rotY = 180 + Mathf.Rad2Deg * Mathf.Atan(posX / posZ);
			}
			// A negative speed runs the ellipse backwards, so the heading is turned round.
			if (speed < 0)
			{
				rotY = rotY - 180;
			}
			
			transform.position = new Vector3(x + posX, transform.position.y, z + posZ);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, rotY, transform.eulerAngles.z);
		}
	}
}
