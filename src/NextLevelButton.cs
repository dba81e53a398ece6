/*
 * Handles the end-of-level buttons. Each frame, a touch that began or a mouse press is raycast,
 * and a hit on the next, level-select or reload button grows it, waits 0.15 seconds, then loads a
 * scene. Level numbers come from the digits in the active scene's name, so scene names must
 * contain digits.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;


public class NextLevelButton : MonoBehaviour {
	string nextLvl;
	RaycastHit hitInfo;
	Ray ray;

		void Start(){
			// For scene "level_7" this gives "level_8"; it is computed once, at Start.
			nextLvl="level_"+ (convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)+1);
	}
	/// <summary>
	/// Removes every non-digit and parses the rest, so all digits join into one number:
	/// "w2_level_7" gives 27.
	/// </summary>
	int convertToInt(string stringContainingNumber){
		string numberString = Regex.Replace(stringContainingNumber, "[^0-9]", string.Empty);
		return System.Convert.ToInt32(numberString);
	}

		void Update () {
		// A new coroutine starts every frame; it returns at once unless input began this frame.
		StartCoroutine(touchManager());
		}

		IEnumerator touchManager(){

				if(Input.touches.Length>0 && Input.touches [0].phase == TouchPhase.Began){
					ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
				}else if (Input.GetMouseButtonDown(0)){
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				}else{
			yield break;
				}
				
		if(Physics.Raycast(ray,out hitInfo)){
				GameObject objectHit = hitInfo.transform.gameObject;
			switch(objectHit.name){
					case "nextLevelBtn":
						makeButtonBigger(hitInfo.transform.gameObject);
					yield return new WaitForSeconds(0.15f);
					// The last level of each group of five (5, 10, … 30) returns to world
					// selection instead of loading the next number.
					if((convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)==5) || (convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)==10)|| (convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)==15)|| (convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)==20)|| (convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)==25)|| (convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)==30)){
						UnityEngine.SceneManagement.SceneManager.LoadScene("WorldSelection");

							}else{
						UnityEngine.SceneManagement.SceneManager.LoadScene(nextLvl);
							}
			yield break;
					case "chooseLevelBtn":
						makeButtonBigger(hitInfo.transform.gameObject);
					yield return new WaitForSeconds(0.15f);

					// Levels 1–5 map to ep1 and 6–10 to ep2, and so on up to 26–30 for ep6; a
					// number of 31 or more loads nothing.
					if(convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) < 6){
				UnityEngine.SceneManagement.SceneManager.LoadScene("level_Selection_ep1");
		}
		else if(convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) >= 6 && convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) < 11){
				UnityEngine.SceneManagement.SceneManager.LoadScene("level_Selection_ep2");
		}
		else if(convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) >= 11 && convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) < 16){
				UnityEngine.SceneManagement.SceneManager.LoadScene("level_Selection_ep3");
		}
		else if(convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) >= 16 && convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) < 21){
				UnityEngine.SceneManagement.SceneManager.LoadScene("level_Selection_ep4");
		}
		else if(convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) >= 21 && convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) < 26){
				UnityEngine.SceneManagement.SceneManager.LoadScene("level_Selection_ep5");
		}
		else if(convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) >= 26 && convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) < 31){
				UnityEngine.SceneManagement.SceneManager.LoadScene("level_Selection_ep6");
							}
			yield break;
			case "reloadBtn":
						makeButtonBigger(hitInfo.transform.gameObject);
						yield return new WaitForSeconds(0.15f);
						// Reloads the active scene by name, which restarts the level.
						UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

						break;

			}
		}
	}

	/// <summary>
	/// Adds 0.25 to the x and z scale on each tap; nothing shrinks it back, since a scene load
	/// follows.
	/// </summary>
	void makeButtonBigger(GameObject _objectHit){
		_objectHit.transform.localScale+=new Vector3(0.25f,0f,0.25f);
	}
}
