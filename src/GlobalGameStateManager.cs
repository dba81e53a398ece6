using UnityEngine;
using System.Collections;

public class GlobalGameStateManager : MonoBehaviour {
	
	public static float totalGameTimePassed;
	
	public static float lastSaveTime;
	
	bool save = true;

	void Awake(){
				// Runs first for the game: fixes time step, and sets gravity along -z, toward the
				// water at the bottom of the board, which lies in the x-z plane.
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02f;
				Physics.gravity = new Vector3 (0, 0,-9.81f);

				// The absence of the time key marks a first run, which writes the default
				// settings.
				if (!PlayerPrefs.HasKey ("totalGameTimePassed")) {
						PlayerPrefs.SetInt ("playerMedal", 0);
						PlayerPrefs.SetInt ("soundEnabled", 1);
						PlayerPrefs.SetFloat ("totalGameTimePassed", 0);
						print ("First run initiated successfully");
				} else {
						print ("Continue old game...");
						totalGameTimePassed = PlayerPrefs.GetFloat ("totalGameTimePassed");
				}
		}
	
	void Update () {
		StartCoroutine(keepTimeTrack());
	}
	
	IEnumerator keepTimeTrack(){
		totalGameTimePassed = Time.time;
		
		if(save == true){
			save = false;
			// Same delta save as gameManager with a 1 second period; both share lastSaveTime, so
			// each adds only time the other has not.
			PlayerPrefs.SetFloat("totalGameTimePassed", totalGameTimePassed-lastSaveTime+PlayerPrefs.GetFloat("totalGameTimePassed"));
			lastSaveTime = Time.time;
			yield return new WaitForSeconds(1f);
			save = true;
			
		}
	}
	
}
