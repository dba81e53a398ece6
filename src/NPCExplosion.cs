/*
 * Plays an explosion sprite sheet. Each Update picks a frame from the time since Start times
 * framesPerSecond, modulo tileX*tileY, and sets the texture scale and offset. On the last frame it
 * hides the renderer and destroys the object half a second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class NPCExplosion : MonoBehaviour 
{
	public int tileX;
    public int tileY;
	private int index;
	private Vector2 size;
	private float uIndex;
    private float vIndex;
	private Vector2 offset;
	public float framesPerSecond = 20f;
	private float startTime;

	void Start () 
	{
		GetComponent<Renderer>().enabled = true;
		startTime = Time.time;
	}

	void Update () 
	{
		// The frame comes from the time since spawn, so playback starts on the first frame. tileX
		// and tileY must both be above zero.
		index = (int)((Time.time - startTime) * framesPerSecond);
		index = index%(tileX*tileY);

		size = new Vector2 (1f/tileX, 1f/tileY);
		
		uIndex = index % tileX;
		vIndex = index / tileX;

		offset = new Vector2 (uIndex*size.x, 1 - size.y - vIndex*size.y);
		
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", offset);
		GetComponent<Renderer>().material.SetTextureScale ("_MainTex", size);
		
		if(index == (tileX*tileY)-1)
		{
			StartCoroutine(destroyWithDelay());
		}
	}
	
	IEnumerator destroyWithDelay()
	{
		GetComponent<Renderer>().enabled = false;
		yield return new WaitForSeconds(.5f);
		Destroy(this.gameObject);
	}
}
