/*
 * Drives a good-guy piece, whose texture follows its speed. Leaving the board or touching the
 * water adds one to gameManager.destroyedGoodguy, which ends the level in gameManager.Update, and
 * the piece is replaced by an effect.
 */
using UnityEngine;


public class GoodguyAI : MonoBehaviour {

	public bool startSleep;
	public Texture2D[] attitudeTextures;
	public GameObject deathSfxObj;
	public GameObject waterSplash;

	void Awake () {
	if(startSleep){GetComponent<Rigidbody>().Sleep();}
			GetComponent<Renderer>().material.mainTexture = attitudeTextures[0];
	}

	void Start () {
		GetComponent<Rigidbody>().sleepThreshold=0.005f;
	}
	
	void Update () {
		if(transform.position.z < -6 || transform.position.x > 10 || transform.position.x < -10){
			gameManager.destroyedGoodguy+=1;
			Instantiate(deathSfxObj,transform.position,transform.rotation);
			Destroy(gameObject);
		}

	// Between the speeds 0.005 and 0.22 the current texture is kept, so it doesn't flicker around
	// a single threshold.
	if(GetComponent<Rigidbody>().velocity.magnitude>0.22f){
			GetComponent<Renderer>().material.mainTexture = attitudeTextures[1];
	}else if(GetComponent<Rigidbody>().velocity.magnitude<0.005f){
			GetComponent<Renderer>().material.mainTexture = attitudeTextures[0];
		}
	}


	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "waterLevel"){
			print("dropped in water");
			gameManager.destroyedGoodguy+=1;
			Instantiate(waterSplash,transform.position,transform.rotation);
			Destroy(gameObject);
		}
	}

}
