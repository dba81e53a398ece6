/*
 * When the mouse is released over an object whose name contains "__button_", it plays the click
 * sound, enlarges the button, waits 0.4 seconds, then loads "level_" plus the digits in the name.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;
using System;

public class LevelButtonManager : MonoBehaviour 
{
	public AudioClip clickSfx;
	RaycastHit hitInfo;
	Ray ray;

	void Update () 
	{
		// A new coroutine starts every frame; it ends at once unless the mouse was released during
		// that frame.
		StartCoroutine(tapManager());
	}

	IEnumerator tapManager ()
	{
		if(Input.GetMouseButtonUp(0))
		{			
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast( ray, out hitInfo))
			{
				string objectHitName = hitInfo.transform.gameObject.name;	
				
				if (objectHitName.Contains("__button_")) 
				{
					playSfx(clickSfx);
					makeButtonBigger(hitInfo.transform.gameObject);
					yield return new WaitForSeconds(0.4f);
					// For example, a hit on "__button_7" loads "level_7", since every digit in the
					// name joins into the number.
					SceneManager.LoadScene("level_" + convertToInt(objectHitName));
				}
			}
		}
	}
	
	int convertToInt (string stringContainingNumber)
	{
		string value = Regex.Replace(stringContainingNumber, "[^0-9]", string.Empty);
		return Convert.ToInt32( value );
	}

	void makeButtonBigger (GameObject _objectHit)
	{
		_objectHit.transform.localScale += new Vector3 (0.4f, 0, 0.4f);
	}

	void playSfx (AudioClip _sfx)
	{
		GetComponent<AudioSource>().clip = _sfx;
		// Play is called only when the source is idle.
		if (!GetComponent<AudioSource>().isPlaying) 
		{
			GetComponent<AudioSource>().Play();
		}
	}
}
