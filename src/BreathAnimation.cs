/*
 * Makes a face plane breathe by widening its X scale and shortening its Z scale in a loop. It also
 * swaps the texture according to how fast the parent rigidbody moves. Start waits a second,
 * records the resting scale and position, then sets animationFlag. Update uses up the flag to
 * start animateWidth and animateHeight together. Each coroutine sets the flag again after
 * returning to rest, which starts the next breath.
 */
using UnityEngine;
using System.Collections;

public class BreathAnimation : MonoBehaviour {

    private float startingWidth;
    private float startingHeight;
    private float startingPosZ;
    public Texture2D[] attitudeTextures;
    private float xScaleRatio;
    private float zScaleRatio;
    private bool animationFlag;
    private float animationSpeed;
    private float animationSpeedBackward;

    // Use this for initialization
    IEnumerator Start()
    {
        animationFlag = false;
        // The resting scale is captured only after this wait, and no breath starts before it
        // because the flag stays false.
        yield return new WaitForSeconds(1f);
        startingWidth = this.transform.localScale.x;
        startingHeight = this.transform.localScale.z;
        startingPosZ = this.transform.localPosition.z;

        // Each breath widens X to 105% and shortens Z to 90%. The return runs at half the outward
        // rate, so at speed 1.5 the outward phase takes about 0.67 s and the return about 1.33 s.
        xScaleRatio = 1.05f;
        zScaleRatio = .90f;
        animationSpeed = 1.5f;
        animationSpeedBackward = .5f;
        animationFlag = true;
    }

    void Update()
    {
        if (animationFlag)
        {
            animationFlag = false;
            StartCoroutine(animateWidth());
            StartCoroutine(animateHeight());
        }
        // Needs a parent with a Rigidbody and at least two textures. Above 0.22 units per second
        // texture 1 is shown and below 0.005 texture 0; speeds between the two keep the current
        // texture.
        if(transform.parent.gameObject.GetComponent<Rigidbody>().velocity.magnitude > 0.22f)
        {
            GetComponent<Renderer>().material.mainTexture = attitudeTextures[1];
        }
        else if(transform.parent.gameObject.GetComponent<Rigidbody>().velocity.magnitude < 0.005f)
        {
            GetComponent<Renderer>().material.mainTexture = attitudeTextures[0];
        }
    }

    IEnumerator animateHeight()
    {
        float targetScale = startingHeight * zScaleRatio;
        float tergetPosition;

        // Z is shifted by half the lost height so that one edge stays in place. With height 2 and
        // ratio 0.9, the shift is 0.1 units, and its sign depends on whether a parent exists.
        if(!transform.parent)
            tergetPosition = startingPosZ - (1 - zScaleRatio) / 2 * startingHeight;
        else
            tergetPosition = startingPosZ + (1 - zScaleRatio) / 2 * startingHeight;

        float t = 0.0f;
        while (t <= 1.0f)
        {
            t += Time.deltaTime * animationSpeed;
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, Mathf.SmoothStep(startingHeight, targetScale, t));
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Mathf.SmoothStep(startingPosZ, tergetPosition, t));
            yield return 0;
        }

        float r = 0.0f;
        // On its last pass the loop above runs with t past 1, which SmoothStep clamps, so Z ends
        // exactly at targetScale and the return phase always runs.
        if(transform.localScale.z >= targetScale)
        {
            while (r <= 1.0f)
            {
                r += Time.deltaTime * animationSpeed * animationSpeedBackward;
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, Mathf.SmoothStep(targetScale, startingHeight, r));
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Mathf.SmoothStep(tergetPosition, startingPosZ, r));
                yield return 0;
            }
        }
        if (transform.localScale.z <= startingHeight)
        {
            yield return new WaitForSeconds(.3f);
            // After a 0.3 s rest the flag is raised, and Update starts the next breath.
            animationFlag = true;
        }
    }

    /// <summary>
    /// Widens X with the same timing as animateHeight, but does not move the object.
    /// </summary>
    IEnumerator animateWidth()
    {
        float targetScale = startingWidth * xScaleRatio;

        float t = 0.0f;
        while (t <= 1.0f)
        {
            t += Time.deltaTime * animationSpeed;
            transform.localScale = new Vector3(Mathf.SmoothStep(startingWidth, targetScale, t), transform.localScale.y, transform.localScale.z);
            yield return 0;
        }

        float r = 0.0f;
        if (transform.localScale.x >= targetScale)
        {
            while (r <= 1.0f)
            {
                r += Time.deltaTime * animationSpeed * animationSpeedBackward;
                transform.localScale = new Vector3(Mathf.SmoothStep(targetScale, startingWidth, r), transform.localScale.y, transform.localScale.z);
                yield return 0;
            }
        }
        if(transform.localScale.x <= startingWidth)
        {
            yield return new WaitForSeconds(.3f);
            animationFlag = true;
        }
    }
}
