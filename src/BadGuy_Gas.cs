/*
 * Pushes an enemy toward +Z with a constant force every physics step. When it leaves X within ±10
 * or Z within ±6, the enemy is counted as destroyed and removed.
 */
using UnityEngine;

public class BadGuy_Gas : MonoBehaviour {

    public float gasPower = 5f;

    void Update()
    {
        if (transform.position.z < -6.0f || transform.position.x > 10f || transform.position.x < -10f || transform.position.z > 6.0f)
        {
            gameManager.destroyedEnemy++;
            Destroy(gameObject);
        }
    }

    void FixedUpdate ()
    {
        GetComponent<Rigidbody>().AddForce(0, 0, gasPower, ForceMode.Force);
	}
}
