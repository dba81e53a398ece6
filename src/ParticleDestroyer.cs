/*
 * Destroys its game object five seconds after Start.
 */
using UnityEngine;

public class ParticleDestroyer : MonoBehaviour {
	int destroyTime = 5;
	void Start(){
		Destroy(gameObject, destroyTime);
	}
}
