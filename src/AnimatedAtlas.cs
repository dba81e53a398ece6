/*
 * Plays a sprite-sheet animation by setting the material's main texture offset and scale to one
 * tile of a grid every frame, choosing the tile from elapsed game time.
 */
using UnityEngine;
 
public class AnimatedAtlas : MonoBehaviour
{
	public float framesPerSecond = 10.0f;	
	public int uvAnimationTileX;
	public int uvAnimationTileY;
    int index;
    Vector2 size;
    float uIndex;
    float vIndex;
    Vector2 offset;

    void Update () 
	{
		// Calculate index
	    index = (int)(Time.time * framesPerSecond);
		// Wraps the frame counter to the tile count; with a 4x2 sheet, frame 11 becomes tile 3.
		index = index % (uvAnimationTileX * uvAnimationTileY);
	
		// Size of every tile
	    size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);

		// split into horizontal and vertical index
		uIndex = index % uvAnimationTileX;
		vIndex = index / uvAnimationTileX;
 
		// Construct offset
		offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex * size.y);
 
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", offset);
		GetComponent<Renderer>().material.SetTextureScale  ("_MainTex", size);
	}
}
