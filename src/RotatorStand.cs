using UnityEngine;

/// <summary>
/// Puts the object's rigidbody to sleep at start.
/// </summary>
public class RotatorStand : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        GetComponent<Rigidbody>().Sleep();
    }
	
}
