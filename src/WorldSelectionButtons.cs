/*
 * Turns a released click or touch on one of six episode buttons into loading that episode's
 * level-selection scene. Start blocks input for half a second after the scene opens. After that,
 * Update starts touchManager every frame. On a release, touchManager raycasts from the main camera
 * through the pointer. Unless the level strip is snapping, it then flattens the hit button, plays
 * the click sound and loads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class WorldSelectionButtons : MonoBehaviour {

	public AudioClip clickSfx;
	private bool firstTouchDelayFlag;

	private RaycastHit hitInfo;
	private Ray ray;

	IEnumerator Start () {

		firstTouchDelayFlag = false;
		yield return new WaitForSeconds(0.5f);
		firstTouchDelayFlag = true;
		
	} //  Start()
	
	void Update () {

		if(firstTouchDelayFlag == true) {
			// A new coroutine starts every frame, but it ends at once unless the button was
			// released that frame.
			StartCoroutine(touchManager());
		}
		
	} // Update()

	IEnumerator touchManager() {
        if (Input.GetMouseButtonUp(0)) {

            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hitInfo)) {

                string objectHitName = hitInfo.transform.gameObject.name;

                // The short wait lets MainMover handle the same release first. A drag release
                // starts a snap that sets MainMover.sliding, and a snap lasts about a third of a
                // second, so the flag is still set when checked here and ending a drag does not
                // count as a tap.
                yield return new WaitForSeconds(0.1f);

                if (MainMover.sliding == false && objectHitName != null) {
                    switch (objectHitName) {
                        case "ep_1_button":
                            // Flattening the button's y scale shows it as pressed, and the
                            // 0.4-second wait gives the click sound time to play before the scene
                            // changes; the other cases do the same for their own scene.
                            hitInfo.transform.gameObject.transform.localScale = new Vector3(6.6f, 0.01f, 6.6f);
                            playSfx(clickSfx);
                            yield return new WaitForSeconds(0.4f);
                            SceneManager.LoadScene("level_Selection_ep1");
                            break;

                        case "ep_2_button":
                            hitInfo.transform.gameObject.transform.localScale = new Vector3(6.6f, 0.01f, 6.6f);
                            playSfx(clickSfx);
                            yield return new WaitForSeconds(0.4f);
                            SceneManager.LoadScene("level_Selection_ep2");
                            break;

                        case "ep_3_button":
                            hitInfo.transform.gameObject.transform.localScale = new Vector3(6.6f, 0.01f, 6.6f);
                            playSfx(clickSfx);
                            yield return new WaitForSeconds(0.4f);
                            SceneManager.LoadScene("level_Selection_ep3");
                            break;

                        case "ep_4_button":
                            hitInfo.transform.gameObject.transform.localScale = new Vector3(6.6f, 0.01f, 6.6f);
                            playSfx(clickSfx);
                            yield return new WaitForSeconds(0.4f);
                            SceneManager.LoadScene("level_Selection_ep4");
                            break;

                        case "ep_5_button":
                            hitInfo.transform.gameObject.transform.localScale = new Vector3(6.6f, 0.01f, 6.6f);
                            playSfx(clickSfx);
                            yield return new WaitForSeconds(0.4f);
                            SceneManager.LoadScene("level_Selection_ep5");
                            break;

                        case "ep_6_button":
                            hitInfo.transform.gameObject.transform.localScale = new Vector3(6.6f, 0.01f, 6.6f);
                            playSfx(clickSfx);
                            yield return new WaitForSeconds(0.4f);
                            SceneManager.LoadScene("level_Selection_ep6");
                            break;
                    }
                }
            }
        }
    }

	void playSfx(AudioClip _sfx) {

		// Needs an AudioSource on this object; Play is skipped while the source is already
		// playing, so quick repeated taps do not restart the sound.
		GetComponent<AudioSource>().clip = _sfx;
		if(!GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().Play();
		}
	
	} // playSfx()
}
