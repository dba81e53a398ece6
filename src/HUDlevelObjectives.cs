/*
 * At start, fills a TextMesh. Mode 1 shows the level number taken from the active scene name, and
 * mode 2 shows gameManager's bomb count for the medal.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;
using System;

public class HUDlevelObjectives : MonoBehaviour 
{
	public int iconIndex = 1; //1 Level Name 2 Level MEDAL Bombs

	// Use this for initialization
	void Start () 
	{
		switch (iconIndex) 
		{
			case 1:
			// The digits decide whether one or two characters follow the six-character prefix. For
			// example, "level_12" gives 12, so Substring(6, 2) reads "12".
			if(convertToInt(SceneManager.GetActiveScene().name) < 10)
			{
				GetComponent<TextMesh>().text = SceneManager.GetActiveScene().name.Substring(6, 1);
			}
			else
			{
				GetComponent<TextMesh>().text = SceneManager.GetActiveScene().name.Substring(6, 2);
			}
			
			break;
			
			case 2:
			GetComponent<TextMesh>().text = gameManager.thisLevelBombsForMedal.ToString();
			break;
		}
	}

	int convertToInt(string stringContainingNumber) //Converts String to Integer to grab Level number
	{
		// Every non-digit is removed, so all digits in the name join into one number.
		string value = Regex.Replace(stringContainingNumber, "[^0-9]", string.Empty);
		return Convert.ToInt32(value);
	}
}
