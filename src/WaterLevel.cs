/*
 * Replaces any "dropable" object touching this trigger with a splash, offset up to 0.6 along z.
 */
using UnityEngine;

public class WaterLevel : MonoBehaviour {

	public GameObject waterSplash;

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "dropable"){
			Instantiate(waterSplash,other.gameObject.transform.position+new Vector3(0,0,Random.Range(-0.6f,0.6f)),Quaternion.Euler(0,180,0));
			Destroy(other.gameObject);
		}
	}

}
