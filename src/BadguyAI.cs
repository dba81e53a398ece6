/*
 * Removes an enemy and counts it in gameManager.destroyedEnemy. This happens when it leaves past Z
 * -6 or X ±10, spawning ouchSfxObj, or when it enters a trigger tagged waterLevel, spawning
 * waterSplash.
 */
using UnityEngine;

public class BadguyAI : MonoBehaviour {
    public bool startSleep = false;
    public GameObject pechSfxObj;
    public GameObject ouchSfxObj;
    public GameObject deathSfxObj;
    public GameObject waterSplash;

    void Awake ()
    {
        if (startSleep)
        {
            GetComponent<Rigidbody>().Sleep();
        }
    }

    void Start()
    {
        // Sets the mass-normalised energy below which the rigidbody may fall asleep.
        GetComponent<Rigidbody>().sleepThreshold = .005f;
    }


    void Update()
    {      
        // Only the near Z edge is checked; leaving toward +Z does not remove the enemy here.
        if (transform.position.z < -6.0f || transform.position.x > 10f || transform.position.x < -10f)
        {
            gameManager.destroyedEnemy++;
            Instantiate(ouchSfxObj, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "waterLevel")
        {
            print("dropped in water");
            gameManager.destroyedEnemy++;
            Instantiate(waterSplash, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
