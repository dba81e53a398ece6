/*
 * Fades in the scene at start. It raises a plane to Y 20 at full opacity and lowers its alpha by
 * 0.9 per second, so after about 1.1 s the plane destroys itself.
 */
using UnityEngine;

public class StartFaderPlane : MonoBehaviour
{
    // Use this for initialization
    void Awake ()
    {
        GetComponent<Renderer>().material.color = new Vector4(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, 1f);
        transform.position = new Vector3(transform.position.x, 20, transform.position.z);
    }


    // Update is called once per frame
    void Update ()
    {
        // Alpha drops by frame time, so it can pass below zero; the next test catches that in the
        // same frame.
        if(GetComponent<Renderer>().material.color.a > 0)
        {
            GetComponent<Renderer>().material.color -= new Color(0, 0, 0, Time.deltaTime * 0.9f);
        }
        if (GetComponent<Renderer>().material.color.a <= 0)
        {
            Destroy(gameObject);
        }
    }
}
