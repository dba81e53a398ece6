/*
 * Runs an on-screen tutorial. A finger sweeps back and forth beside a rotating circle and a bomb
 * icon. Once the player touches after four seconds, or a bomb appears, those hints are hidden.
 * From then on, while gameManager reports at least one bomb in the scene, a second finger nudges
 * out and back over and over. Each animation is a coroutine that clears its own flag on entry and
 * sets it again when done, so Update restarts it without stacking copies.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour {

	public GameObject arrow;
	public GameObject circle;
	public GameObject finger;
	public GameObject finger2;
	public GameObject bombIcon;

	public bool animateFlag = true;
	private Vector3 fingerStartPos;
	private Vector3 fingerEndPos;

	private bool deactiveOnce;
	private bool showOnceFlag;

	void Start() {
		
		fingerStartPos = finger.transform.localPosition;
		fingerEndPos = new Vector3(-1.37f, 0f, -1.31f);
		finger2.GetComponent<Renderer>().enabled = false;
	
	} // Start()()

	void Update() {
		
		// Turns the circle 45 degrees per second about its y axis.
		circle.transform.Rotate(0f, Time.deltaTime * 45f, 0f);
		if(animateFlag == true) {
			StartCoroutine(animateFinger());
		}

		// deactiveAnimation sets deactiveOnce before its delay, so only one hide is started.
		if(Input.touchCount > 0 && Time.timeSinceLevelLoad >= 4f && deactiveOnce == false) {
			StartCoroutine(deactiveAnimation(0.2f));
		}

		if(gameManager.bombInSceneCount >= 1 && Input.touchCount == 0 && deactiveOnce == false && showOnceFlag == false) {
			StartCoroutine(deactiveAnimation(0f));
			StartCoroutine(showPointingFinger());
		}

		// After the hints are hidden, this restarts the pointing loop each time the previous run
		// clears showOnceFlag, for as long as a bomb remains.
		if(showOnceFlag == false && deactiveOnce == true && gameManager.bombInSceneCount >= 1) {
			StartCoroutine(showPointingFinger());
		}

	} // Update()

	IEnumerator deactiveAnimation(float _delay) {
		
		deactiveOnce = true;
		yield return new WaitForSeconds(_delay);
		arrow.GetComponent<Renderer>().enabled = false;
		circle.GetComponent<Renderer>().enabled = false;
		finger.GetComponent<Renderer>().enabled = false;
		bombIcon.SetActive(false);

	} // deactiveAnimation

	IEnumerator showPointingFinger() {
		
		showOnceFlag = true;
		finger2.GetComponent<Renderer>().enabled = true;
		// Start and end are read from the finger's current position on each run; the return leg
		// ends exactly on startPos, so repeated runs do not drift.
		Vector3 startPos = new Vector3(finger2.transform.localPosition.x, finger2.transform.localPosition.y, finger2.transform.localPosition.z);
		Vector3 endPos = new Vector3(finger2.transform.localPosition.x + 0.5f, finger2.transform.localPosition.y, finger2.transform.localPosition.z - 0.5f);

		float t = 0f;
		while( t <= 1f ){
			// Each leg lasts about half a second.
			t += Time.deltaTime * 2f;
			finger2.transform.localPosition = new Vector3(
				Mathf.SmoothStep(startPos.x, endPos.x, t),
				finger2.transform.localPosition.y, 
				Mathf.SmoothStep(startPos.z, endPos.z, t)
			);
			yield return 0;
		}

		if(finger2.transform.localPosition.x <= endPos.x) {
			
			float tt = 0f;
			while( tt <= 1f ){
				tt += Time.deltaTime * 2f;
				finger2.transform.localPosition = new Vector3(
					Mathf.SmoothStep(endPos.x, startPos.x, tt),
					finger2.transform.localPosition.y, 
					Mathf.SmoothStep(endPos.z, startPos.z, tt)
				);
				yield return 0;
			}
		
		}

		if(finger2.transform.localPosition.x >= startPos.x) {
			showOnceFlag = false;
		}

	} // showPointingFinger

	IEnumerator animateFinger() {
		
		animateFlag = false;

		float t = 0f;
		while( t <= 1f ){
			// The forward sweep takes about 3.3 seconds at this rate and the return leg about 0.7
			// seconds; the bomb icon shows only during the forward sweep.
			t += Time.deltaTime * 0.3f;
			bombIcon.GetComponent<Renderer>().enabled = true;
			finger.transform.localPosition = new Vector3(
				Mathf.SmoothStep(fingerStartPos.x, fingerEndPos.x, t),
				finger.transform.localPosition.y, 
				Mathf.SmoothStep(fingerStartPos.z, fingerEndPos.z, t)
			);
			yield return 0;
		}
		
		// SmoothStep ends the forward loop exactly on fingerEndPos.x, so this branch runs and
		// animateFlag is set again for the next loop.
		if(finger.transform.localPosition.x <= fingerEndPos.x) {
			
			float r = 0f;
			while( r <= 1f ){
				r += Time.deltaTime * 1.5f;
				bombIcon.GetComponent<Renderer>().enabled = false;
				finger.transform.localPosition = new Vector3(
					Mathf.SmoothStep(fingerEndPos.x, fingerStartPos.x, r),
					finger.transform.localPosition.y, 
					Mathf.SmoothStep(fingerEndPos.z, fingerStartPos.z, r)
				);
				yield return 0;
			}

			animateFlag = true;
		
		}

	} // animateFinger

}
