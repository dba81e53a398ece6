/*
 * Runs the main menu. Awake restores normal time, and each mouse release raycasts into the scene.
 * Button_1 plays the tap sound, waits 0.4 seconds and loads WorldSelection; Button_2 plays the tap
 * and quits.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour 
{
	public AudioClip tap;
	RaycastHit hitInfo;
	Ray ray;
	
	void Awake()
	{
		// Restores time in case the menu is reached from a paused level.
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02F;
	}

	void Update () 
	{
		StartCoroutine(touchManager());
	}
	
	IEnumerator touchManager ()
	{
		if(Input.GetMouseButtonUp(0))
		{			
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast( ray, out hitInfo))
			{
				string objectHitName = hitInfo.transform.gameObject.name;	
				
				switch (objectHitName) 
				{
				case "Button_1": //Levels
					playSfx(tap);
					yield return new WaitForSeconds(0.4f);
					SceneManager.LoadScene("WorldSelection"); 
					break;
					
				case "Button_2": //Quit
					playSfx(tap);
					// Quit follows the sound immediately, so the tap may be cut short;
					// Application.Quit does nothing in the editor.
					Application.Quit();
					break;		
				}
			}
		}
	}

	void playSfx (AudioClip _sfx)
	{
		GetComponent<AudioSource>().clip = _sfx;
		if (!GetComponent<AudioSource>().isPlaying) 
		{
			GetComponent<AudioSource>().Play();
		}
	}
}
