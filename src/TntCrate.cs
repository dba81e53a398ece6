/*
 * A crate that explodes once its speed has exceeded 0.1, or when T is released. After explodeDelay
 * it gives every rigidbody within _radius an explosion impulse, spawns explosionFX and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class TntCrate : MonoBehaviour {

	public GameObject explosionFX;
	public float tntPower = 30f;
	public float explodeDelay = 0.05f;
	public float _radius = 3f;
	bool hasExploded;
	private bool isFixed = true;

	Vector3 explosionPos;
	Collider[] colliders;
	float drawLineInterval;

	void Start(){
		drawLineInterval = 2f;
	}

	void Update () {
		if(gameObject.GetComponent<Rigidbody>().velocity.magnitude > 0.1f){isFixed = false;}
		// && binds before ||, so releasing T starts a new explosion coroutine even after
		// hasExploded is set.
		if(hasExploded == false && isFixed == false || Input.GetKeyUp(KeyCode.T)){ 
			StartCoroutine(explosionRoutine());
		}
	}

	IEnumerator explosionRoutine(){
		// hasExploded is set before the delay, so a knock starts one coroutine only.
		hasExploded=true;
		yield return new WaitForSeconds(explodeDelay);
		explosionPos = transform.position;
		colliders = Physics.OverlapSphere(explosionPos,_radius);
		Instantiate(explosionFX,transform.position,transform.rotation);

		foreach(Collider col in colliders){	
			if(col){
				// The upwards modifier of 2 makes pushed bodies lift as well as slide.
				if(col.GetComponent<Rigidbody>())col.GetComponent<Rigidbody>().AddExplosionForce(tntPower,explosionPos,_radius,2f,ForceMode.Impulse);
				Debug.DrawLine(explosionPos,col.transform.position,Color.green,drawLineInterval);
			}
		}
		Destroy(gameObject);
	}
}
