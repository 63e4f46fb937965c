using System;
using UnityEngine;
using System.Collections;

public class CollisionDetect : MonoBehaviour 
{
    private int collideCount;
	public event Action CharacterDead;
	
	// Use this for initialization
	void Start ()
	{
	
	}

    /**
     * Listens for collision with ground, if two collisions are registered the 
     * character is considered dead.
     */
    void OnCollisionEnter (Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            collideCount++;
            this.StopCoroutine("ResetCount");
            this.StartCoroutine("ResetCount");
            if (collideCount > 1)
            {
                collideCount = 0;
                this.CharacterDead();
            }
        }
    }

    /**
     * Resets the collision counter after one second if the character is still in mid-air
     */
    IEnumerator ResetCount()
    {
        yield return new WaitForSeconds(1f);
        collideCount = 0;
    }
}
