/*
 * Walks a monster along X, reversing whenever it enters a trigger tagged dirChanger, and mirrors
 * its X scale to face its direction.
 */
using UnityEngine;

public class MonsterMovement : MonoBehaviour
{
    public float speed = 1.25f;
    public int dir = 1;
    float startingScale;

    // Use this for initialization
    void Start ()
    {
        startingScale = this.transform.localScale.x;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // A dir of 1 moves toward -X; at speed 1.25 and 60 fps, each frame moves about 0.021
        // units.
        transform.position += new Vector3(Time.deltaTime * speed * dir * -1, 0, 0);
        if (dir == -1)
        {
            // The scale is set from the stored starting value rather than negated, so repeated
            // frames never flip it back.
            transform.localScale = new Vector3(-startingScale, transform.localScale.y, transform.localScale.z);
        }
        else
        {
            transform.localScale = new Vector3(startingScale, transform.localScale.y, transform.localScale.z);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "dirChanger")
        {
            dir = -dir;
        }
    }
}
