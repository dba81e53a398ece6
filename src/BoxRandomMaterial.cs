/*
 * Gives the object one material picked at random from boxMaterials when it wakes.
 */
using UnityEngine;

public class BoxRandomMaterial : MonoBehaviour {

    public Material[] boxMaterials;

    void Awake()
    {
        GetComponent<Renderer>().material = boxMaterials[Random.Range(0, boxMaterials.Length)];
   } 
}
