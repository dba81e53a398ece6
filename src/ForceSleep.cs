/*
 * Puts the object's rigidbody to sleep at start when startSleep is set.
 */
using UnityEngine;

public class ForceSleep : MonoBehaviour {
    public bool startSleep = true;

    // Use this for initialization
    void Start () {
        if (startSleep)
        {
            GetComponent<Rigidbody>().Sleep();
        }
    }
    
}
