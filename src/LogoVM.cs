/*
 * Waits seven seconds after the object starts, then loads the scene at build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LogoVM : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(ChangeScene());
    }

    IEnumerator ChangeScene()
    {
        yield return new WaitForSeconds(7);
        Application.LoadLevel(1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
