/*
 * Moves a spawned creature across the screen from a random side, at a random speed and size. Its
 * GameObject name picks extra motion: sprite-sheet frames for candy, fly and crow, a spin for
 * alien, and a sine bob along z for fly and crow. Start makes every random choice once. Update
 * moves and animates the creature, and destroys it beyond 12 units from centre on x.
 */
using UnityEngine;

public class NPCAnimator : MonoBehaviour 
{
	private float startPositionX;
	private float startPositionZ;
	private float speed;
	private float scale;
	private bool fullSinMove;
	public int tileX;
	public int tileY;
	private int index;
	private Vector2 size;
	private float uIndex;
	private float vIndex;
	private Vector2 offset;
	public float framesPerSecond = 16f;
	

	
	void Start () 
	{
		//INITIAL POSITIONS
		if(Random.value > 0.5f) //50% chanche of spawning on one side or the other
		{
			// A creature starting at +11 moves left and one at -11 moves right; the left-side one
			// is mirrored by negating x scale.
			startPositionX = 11;
		}
		else
		{
			startPositionX = -11;
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}
		transform.position = new Vector3(startPositionX, transform.position.y, transform.position.z);
		// Base z for the bob, between 0.2 and 4.2; it is applied only in the fly and crow
		// branches.
		startPositionZ = Random.Range(0.2f, 4.2f);
		
		if(Random.value > 0.5f )
		{
			fullSinMove = true;
		}
		else
		{
			fullSinMove = false;
		}
		scale = Random.Range(0.5f, 1.0f);
		// Forces y scale to 1 and keeps the sign set by the mirror step on x.
		transform.localScale = new Vector3(transform.localScale.x * scale, 1, transform.localScale.z * scale);
		speed = Random.Range(0.5f, 2.3f);
	}
	
	void Update ()
	{
		if(startPositionX > 0)
		{
			transform.position -= new Vector3(Time.deltaTime * speed, 0, 0);
		}
		else
		{
			transform.position += new Vector3(Time.deltaTime * speed, 0, 0);
		}
		
		//CUSTOM ANIMATIONS
		if(gameObject.name == "NPC-Candy")
		{
			// The sheet size is set by name before each Animate call.
			tileX = 6;
			tileY = 3;
			Animate();
		}
		
		if(gameObject.name == "NPC-Alien")
		{
			transform.Rotate(0, -45 * Time.deltaTime, 0);
		}
		
		if(gameObject.name == "NPC-Fly")
		{
			tileX = 2;
			tileY = 1;
			Animate();
			if(fullSinMove)
			{
				// The full sine swings z between base - 1 and base + 1, while the Abs version
				// stays between base and base + 1, bouncing at base.
				transform.position  = new Vector3 (transform.position.x, transform.position.y, (Mathf.Sin(Time.time*2) + startPositionZ )); 
			}
			else
			{
				transform.position  = new Vector3 (transform.position.x, transform.position.y, (Mathf.Abs(Mathf.Sin(Time.time*2)) + startPositionZ )); 
			} 
		}
		
		if(gameObject.name == "NPC-Crow")
		{
			tileX = 2;
			tileY = 4;
			Animate();
			
			if(fullSinMove)
			{
				transform.position  = new Vector3 (transform.position.x, transform.position.y, (Mathf.Sin(Time.time*2) + startPositionZ )); 
			}
			else
			{
				transform.position  = new Vector3 (transform.position.x, transform.position.y, (Mathf.Abs(Mathf.Sin(Time.time*2)) + startPositionZ )); 
			}
		}
		
		// Starting at ±11, a creature crosses about 23 units before removal; at the minimum speed
		// of 0.5 that takes 46 seconds.
		if(transform.position.x > 12 || transform.position.x < -12)
		{
			Destroy(gameObject);
		}
	}
	
	void Animate ()
	{
		// Uses Time.time with no offset, so every creature of one type shows the same frame. For
		// example, on the 2x4 crow sheet at 16 fps and time 0.35: index 5, u 1, v 2, offset (0.5,
		// 0.25).
		index = (int)((Time.time) * framesPerSecond);
		index = index%(tileX*tileY);
		
		size = new Vector2 (1f/tileX, 1f/tileY);
		
		uIndex = index % tileX;
		vIndex = index / tileX;
		
		offset = new Vector2 (uIndex*size.x, 1 - size.y - vIndex*size.y);
		
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", offset);
		GetComponent<Renderer>().material.SetTextureScale ("_MainTex", size);
	}
}
