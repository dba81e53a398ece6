/*
 * Plays one random clip from a chosen list when the object starts, then destroys the object once
 * the clip's length has passed. A single roll in Awake decides: pech if under 0.5, otherwise ouch
 * if under 0.4, otherwise death if under 0.95. If nothing plays, the object stays.
 */
using UnityEngine;
using System.Collections;

public class SfxManager : MonoBehaviour 
{
	public bool playPech = true;
	public bool playOuch;
	public bool playDeath;
	public AudioClip[] pechSfx;
	public AudioClip[] ouchSfx;
	public AudioClip[] deathSfx;
	private AudioClip currentSfx;
	private float chanceOfPlay;
	
	
	void Awake ()
	{
		chanceOfPlay = Random.value;
	}

	void Start ()
	{
		if(playPech && chanceOfPlay < 0.5f)
		{
			currentSfx = pechSfx[Random.Range(0, pechSfx.Length)];
			StartCoroutine(playAndDestroy());
		}
		else if (playOuch && chanceOfPlay < 0.4f)
		{
			currentSfx = ouchSfx[Random.Range(0, ouchSfx.Length)];
			StartCoroutine(playAndDestroy());
		}
		else if (playDeath && chanceOfPlay < 0.95f)
		{
			currentSfx = deathSfx[Random.Range(0, deathSfx.Length)];
			StartCoroutine(playAndDestroy());
		}
	}
	
	IEnumerator playAndDestroy ()
	{
		GetComponent<AudioSource>().clip = currentSfx;
		if (!GetComponent<AudioSource>().isPlaying) 
		{
			GetComponent<AudioSource>().Play();
		}
		
		// Waits in scaled time, so the object is not destroyed while timeScale is 0.
		yield return new WaitForSeconds(currentSfx.length);
		Destroy(this.gameObject);
	}
}
