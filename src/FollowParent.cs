/*
 * Keeps this object at targetToFollow's position plus offset, updated every frame.
 */
using UnityEngine;

public class FollowParent : MonoBehaviour
{
    public GameObject targetToFollow;
    public Vector3 offset = new Vector3(0, 0, 0);

    void Update ()
    {
        transform.position = targetToFollow.transform.position + offset;
	}
}
