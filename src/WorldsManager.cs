/*
 * Unlocks episodes on the world-selection screen from saved medals. Awake counts the levels whose
 * PlayerPrefs medal key is 1 and hides each lock whose requirement is met. Start then writes each
 * episode's label: its medals out of 5, or the total a locked episode needs.
 */
using UnityEngine;
using System.Collections;

public class WorldsManager : MonoBehaviour {

	/// <summary>
	/// Medal totals needed for episodes 2 to 6, paired with worldLocks[0] to [4]; the last value,
	/// -1, is always met, so worldLocks[5] is always hidden.
	/// </summary>
	public static int level_2_unlock_req = 3;
	public static int level_3_unlock_req = 6;
	public static int level_4_unlock_req = 9;
	public static int level_5_unlock_req = 12;
	public static int level_6_unlock_req = 15;
	public static int level_7_unlock_req = -1;

	private int medals;

	public GameObject[] worldLocks;
	public GameObject[] worldButtons;
	public GameObject[] medalTextLable;

	void Awake() {
		
		// Sets time to normal speed; WaitForSeconds in this scene counts scaled time and would
		// never finish at a scale of 0.
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;

		medals = 0;
		
		// Counts medals for level keys 1 through 30, the same keys as the episode counts below.
		for(int i = 1; i <= 30; i++) {
			// A missing key reads as 0, so a level with no saved value counts as no medal.
			if(PlayerPrefs.GetInt("MedalForLevel_" + i.ToString()) == 1) {
				medals++;
			}
		}

		print("We have " + medals + " medal(s) in total.");

		// Every lock is shown first. The checks below are separate ifs, so every met requirement
		// hides its own lock; for example, 7 medals hides worldLocks[0], [1] and [5].
		for(int x = 0; x < worldLocks.Length; x++) {
			worldLocks[x].SetActive(true);
		}

		if(medals >= level_2_unlock_req) {
			worldLocks[0].SetActive(false);
		} if(medals >= level_3_unlock_req) {
			worldLocks[1].SetActive(false);
		} if(medals >= level_4_unlock_req) {
			worldLocks[2].SetActive(false);
		} if(medals >= level_5_unlock_req) {
			worldLocks[3].SetActive(false);
		} if(medals >= level_6_unlock_req) {
			worldLocks[4].SetActive(false);
		} if(medals >= level_7_unlock_req) {
			worldLocks[5].SetActive(false);
		}

	} // Awake()()

	IEnumerator Start() {
		
		yield return new WaitForSeconds(0.05f);

		// Set ep1 medals readout:
		medalTextLable[0].GetComponent<TextMesh>().text = countEpisodeMedals(1) + "/5";

		if(medals >= level_2_unlock_req) {
			// Episode n's five levels start at 5(n - 1) + 1, so 6 is episode 2's first level; a
			// locked episode shows the medal total it needs instead.
			medalTextLable[1].GetComponent<TextMesh>().text = countEpisodeMedals(6) + "/5";
		} else {
			medalTextLable[1].GetComponent<TextMesh>().text = " x  " + level_2_unlock_req;
		}

		if(medals >= level_3_unlock_req) {
			medalTextLable[2].GetComponent<TextMesh>().text = countEpisodeMedals(11) + "/5";
		} else {
			medalTextLable[2].GetComponent<TextMesh>().text = " x  " + level_3_unlock_req;
		}

		if(medals >= level_4_unlock_req) {
			medalTextLable[3].GetComponent<TextMesh>().text = countEpisodeMedals(16) + "/5";
		} else {
			medalTextLable[3].GetComponent<TextMesh>().text = " x  " + level_4_unlock_req;
		}

		if(medals >= level_5_unlock_req) {
			medalTextLable[4].GetComponent<TextMesh>().text = countEpisodeMedals(21) + "/5";
		} else {
			medalTextLable[4].GetComponent<TextMesh>().text = " x  " + level_5_unlock_req;
		}

		if(medals >= level_6_unlock_req) {
			medalTextLable[5].GetComponent<TextMesh>().text = countEpisodeMedals(26) + "/5";
		} else {
			medalTextLable[5].GetComponent<TextMesh>().text = " x  " + level_6_unlock_req;
		}

	} // Start()

	string countEpisodeMedals(int _episodeLevelsStartIndex) {
	
		int i = 0;
		
		// Counts five keys from the start index, such as 11 to 15 for a start of 11, and returns
		// the count as text for the label.
		for(int e = _episodeLevelsStartIndex; e < (_episodeLevelsStartIndex + 5); e++) {
			if(PlayerPrefs.GetInt("MedalForLevel_" + e.ToString()) == 1) {
				i++;
			}
		}
		
		return i.ToString();
	
	} // countEpisodeMedals()

}
