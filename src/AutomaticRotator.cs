/*
 * Spins the pivot object around the world Y axis at rotateSpeed degrees per second, in a direction
 * chosen once at start.
 */
using UnityEngine;

public class AutomaticRotator : MonoBehaviour {

    public GameObject pivot;
    public float rotateSpeed = 90;
    public bool rotateClockwise = true;
    float dir;

    // Use this for initialization
    void Start ()
    {
        if (rotateClockwise)
        {
            dir = 1;
        }
        else
        {
            dir = -1;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // With speed 90 and a 0.02 s frame, each frame turns 1.8 degrees, negated when dir is -1.
        pivot.transform.Rotate(0F, Time.deltaTime * rotateSpeed * dir, 0F, Space.World);
    }
}
