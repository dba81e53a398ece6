/*
 * Plays a splash from a sprite sheet. Each frame it moves the material's texture offset across a
 * tileX by tileY grid, starting at a random time offset so splashes don't play in step. On the
 * last frame it hides the renderer and destroys the object half a second later.
 */
using UnityEngine;
using System.Collections;

public class WaterSplash : MonoBehaviour 
{
	private float randomValue;
	private int index;
	private Vector2 size;
	private float uIndex;
	private float vIndex;
	private Vector2 offset;
	
	public int tileX = 6;
	public int tileY = 2;
	public float framesPerSecond = 12f;
	
	void Start () 
	{
		transform.rotation = Quaternion.Euler(0,180,0);
		
		GetComponent<Renderer>().enabled = true;
		randomValue = Random.Range (0.01f, 5.01f);
	}

	void Update () 
	{			
		index = (int)((Time.time+randomValue) * framesPerSecond);
		index = index%(tileX*tileY);

		size = new Vector2 (1f/tileX, 1f/tileY);
		
		uIndex = index % tileX;
		vIndex = index / tileX;
		
		// Rows are counted down from the top. For example, frame 7 of a 6x2 sheet gives u 1 and v
		// 1, so the offset is (1/6, 1 - 0.5 - 0.5 = 0).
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
