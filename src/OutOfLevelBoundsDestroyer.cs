/*
 * Destroys its object once z drops below -6 or x goes beyond ±10.
 */
using UnityEngine;


public class OutOfLevelBoundsDestroyer : MonoBehaviour {

	void Update () {
		if(transform.position.z < -6 || transform.position.x > 10 || transform.position.x < -10){
			Destroy(gameObject);
		}
	}
}
