/*
 * Swaps the material texture by this rigidbody's speed: texture 1 above 0.22, texture 0 below
 * 0.005, and the last choice between them.
 */
using UnityEngine;

public class ScareTextureManager : MonoBehaviour {

    public Texture2D[] attitudeTextures;

    // Update is called once per frame
    void Update ()
    {
        if (GetComponent<Rigidbody>().velocity.magnitude > 0.22f)
        {
            GetComponent<Renderer>().material.mainTexture = attitudeTextures[1];
        }
        else if(GetComponent<Rigidbody>().velocity.magnitude < 0.005f)
        {
            GetComponent<Renderer>().material.mainTexture = attitudeTextures[0];
        }
    }
}
