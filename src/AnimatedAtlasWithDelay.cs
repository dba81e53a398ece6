/*
 * Plays a sprite-sheet animation that stops after each pass through the sheet. At the last tile it
 * shows the first tile and pauses for a random delay before playing again. Update runs animate
 * while doAnimCycle is set. animate clears the flag at the end of a pass, and reactiveAnim sets it
 * again after the delay.
 */
using UnityEngine;
using System.Collections;

public class AnimatedAtlasWithDelay : MonoBehaviour
{
    public int framesPerSecond = 10;
    public int uvAnimationTileX;
    public int uvAnimationTileY;
    private float animationCycleDelay;
    private int totalTiles;
    int index;
    Vector2 size;
    float uIndex;
    float vIndex;
    Vector2 offset;
    private bool doAnimCycle = true;
    private float passStart;

    void Start()
    {
        // The int overload of Random.Range excludes its upper bound, so the delay is 2, 3, 4 or 5
        // seconds, fixed for the object's lifetime.
        animationCycleDelay = Random.Range(2, 6);
        totalTiles = uvAnimationTileX * uvAnimationTileY;
        passStart = Time.time;
    }

    void Update()
    {
        if (doAnimCycle)
        {
            animate();
        }
    }

    void animate()
    {
        // Calculate index
        index = (int)((Time.time - passStart) * framesPerSecond);
        index = index % (uvAnimationTileX * uvAnimationTileY);

        // Size of every tile
        size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);

        // split into horizontal and vertical index
        uIndex = index % uvAnimationTileX;
        vIndex = index / uvAnimationTileX;

        // Construct offset
        offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);

        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);

        // The tile comes from the time since the pass began, so each pass plays every tile.
        if (index >= totalTiles - 1)
        {
            // During the pause the top-left tile is shown, using the tile scale set above.
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, 1.0f - size.y));
            doAnimCycle = false;
            StartCoroutine(reactiveAnim());
        }
    }

    IEnumerator reactiveAnim()
    {
        yield return new WaitForSeconds(animationCycleDelay);
        passStart = Time.time;
        doAnimCycle = true;
    }
}
