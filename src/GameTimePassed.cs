/*
 * Shows the stored total playtime on this object's TextMesh as hours : minutes : seconds. It
 * refreshes at most once per second, because reactive sets the update flag again one second later.
 */
using UnityEngine;
using System.Collections;

public class GameTimePassed : MonoBehaviour {
	float _restSeconds;
	float roundedRestSeconds;
	float seconds;
	float minutes;
	float hours;
	string finalTimeOut;
	bool update = true;

	// Update is called once per frame
	void Update () {



		if(update == true){
			update = false;
			StartCoroutine(reactive());
		
			_restSeconds = PlayerPrefs.GetFloat("totalGameTimePassed");
		
			roundedRestSeconds = Mathf.FloorToInt(_restSeconds);
			// E.g. 3725 stored seconds give 5 seconds, 2 minutes and 1 hour, shown as "01 : 02 :
			// 05".
			seconds = Mathf.FloorToInt(roundedRestSeconds%60);
			minutes = Mathf.FloorToInt((roundedRestSeconds/60)%60);
			hours = Mathf.FloorToInt(roundedRestSeconds/3600);

			finalTimeOut = string.Format("{0:00} : {1:00} : {2:00}", hours, minutes, seconds);

			GetComponent<TextMesh>().text=finalTimeOut;
		}

	}

	IEnumerator reactive(){
				yield return new WaitForSeconds(1f);
		update = true;
	}
}
