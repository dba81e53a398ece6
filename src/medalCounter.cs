using UnityEngine;


public class MedalCounter : MonoBehaviour {
	int medals;

	void Start () {
		// Counts medals for keys 0 to 29 only.
		for(int i=0;i<30;i++){
			if(PlayerPrefs.GetInt("MedalForLevel_"+i)==1){
				medals+=1;
			}
		}
		PlayerPrefs.SetInt("playerMedal",medals);
		GetComponent<TextMesh>().text=""+medals;
	}

}
