using UnityEngine;


public class MedalCounter : MonoBehaviour {
	int medals;

	void Start () {
		// Counts medals for keys 1 to 30, one for each level.
		for(int i=1;i<=30;i++){
			if(PlayerPrefs.GetInt("MedalForLevel_"+i)==1){
				medals+=1;
			}
		}
		PlayerPrefs.SetInt("playerMedal",medals);
		GetComponent<TextMesh>().text=""+medals;
	}

}
