/*
 * Wakes a monster once its rigidbody moves faster than 0.2 units per second. From then on it hides
 * childTexture's renderer every frame and walks along X at speed, in the direction of the sign of
 * its X scale.
 */
using UnityEngine;

public class BigMouthScareManager : MonoBehaviour {

    public GameObject childTexture;

    public float speed = 2f;
    private bool wakeFlag;
    // Use this for initialization
    void Start ()
    {
        wakeFlag = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
	    // wakeFlag latches, so the monster keeps walking even after its body slows down.
	    if(GetComponent<Rigidbody>().velocity.magnitude > 0.2f || wakeFlag)
        {
            wakeFlag = true;
            wakeUp();
        }
	}

    void wakeUp()
    {
        childTexture.GetComponent<Renderer>().enabled = false;
        transform.position += new Vector3(Time.deltaTime * speed * Mathf.Sign(transform.localScale.x), 0, 0);
    }
}
