/*
 * Slides its object left by 0.1 units every physics step and destroys it once x drops below
 * distanceForSelfDestroy.
 */
using UnityEngine;

public class DMMoveObject : MonoBehaviour 
{
	public float distanceForSelfDestroy = -20f;
	
	
	private void FixedUpdate()
	{
        gameObject.transform.position = new Vector3(transform.position.x - 0.1f, transform.position.y, transform.position.z);
        if (gameObject.transform.position.x < distanceForSelfDestroy)
        {
            Destroy(gameObject);
        }
    }
}
