/*
 * Scrolls a horizontal level-selection strip by mouse or touch drags and snaps it to one of seven
 * stops spaced 9 units apart, from x = 0 to x = -54. LateUpdate measures the pointer's movement
 * each frame. Update applies that movement while the button is held. On release, slideManager
 * picks an offset from the drag distance and starts slideToSafePos, which eases the strip to a
 * stop and then calls checkPlacement to allow dragging again. The public static sliding flag stays
 * true for the whole snap, so other scripts can ignore taps meanwhile, and each frame the strip's
 * x decides where the bulb sits and what the title reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMover : MonoBehaviour {
	
	private float touchDeltaPosition;

	/// <summary>
	/// canSlide stops drag movement while a snap runs; sliding says the same thing to other
	/// scripts.
	/// </summary>
	private bool canSlide;
	public static bool sliding;
	public float scrollSpeedModifier = 0.5f;

	private float deltaSlide;
	private float slideSpeed = 3f;

	/// <summary>
	/// previousX holds the stop the strip last settled on and is the reference for both drag
	/// distance and direction; jumpOffset holds the snap distance chosen on release.
	/// </summary>
	private float previousX;
	private int jumpOffset;

	public GameObject bulb;
	public GameObject levelTitle;
	public float[] bulbPositions;

	/// <summary>
	/// Pointer movement in screen pixels while the button is held, computed in LateUpdate, so
	/// slideManager always reads the previous frame's value.
	/// </summary>
	private Vector3 mouseDelta = Vector3.zero;
    private Vector3 mouseLastPos = Vector3.zero;

	void Awake() {
		
		transform.position = new Vector3(0f, transform.position.y, transform.position.z);

		canSlide = true;
		sliding = false;
		
		// Keeps the screen from dimming while this menu is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The first stop, x = 0, is the reference for the first drag.
		previousX = transform.position.x;
		jumpOffset = 2;

	} // Awake()()

	void Update() {
		
		slideManager();
		updateBulbPosition();

		// Keeps the strip between the first and last stops, 0 and -54.
		if(transform.position.x > 0f) {
			transform.position = new Vector3(0f, transform.position.y, transform.position.z);
		}

		if(transform.position.x < -54f) {
			transform.position = new Vector3(-54f, transform.position.y, transform.position.z);
		}

	} // Update()

	void LateUpdate() {

		calculateMouseDelta();

	} // LateUpdate

	void calculateMouseDelta() {

        // The press frame only records a start point, so the first delta of a press is measured
        // from where the press began.
        if (Input.GetMouseButtonDown(0)) {
            mouseLastPos = Input.mousePosition;
        } else if (Input.GetMouseButton(0)) {
            mouseDelta = Input.mousePosition - mouseLastPos;
            mouseLastPos = Input.mousePosition;
        }

    } // calculateMouseDelta

	void updateBulbPosition() {

		// The cast truncates toward zero, so a case matches while x is less than one unit past its
		// stop on the negative side (-9.7 becomes -9); positions between stops leave the bulb and
		// title unchanged. bulbPositions needs seven entries.
		switch((int)transform.position.x) {
		
		case 0:
			bulb.transform.position = new Vector3(bulbPositions[0], bulb.transform.position.y, bulb.transform.position.z);
			levelTitle.GetComponent<TextMesh>().text = "Level 1";
			break;
		
		case -9:
			bulb.transform.position = new Vector3(bulbPositions[1], bulb.transform.position.y, bulb.transform.position.z);
			levelTitle.GetComponent<TextMesh>().text = "Level 2";
			break;

		case -18:
			bulb.transform.position = new Vector3(bulbPositions[2], bulb.transform.position.y, bulb.transform.position.z);
			levelTitle.GetComponent<TextMesh>().text = "Level 3";
			break;

		case -27:
			bulb.transform.position = new Vector3(bulbPositions[3], bulb.transform.position.y, bulb.transform.position.z);
			levelTitle.GetComponent<TextMesh>().text = "Level 4";
			break;

		case -36:
			bulb.transform.position = new Vector3(bulbPositions[4], bulb.transform.position.y, bulb.transform.position.z);
			levelTitle.GetComponent<TextMesh>().text = "Level 5";
			break;

		case -45:
			bulb.transform.position = new Vector3(bulbPositions[5], bulb.transform.position.y, bulb.transform.position.z);
			levelTitle.GetComponent<TextMesh>().text = "Level 6";
			break;

		case -54:
			bulb.transform.position = new Vector3(bulbPositions[6], bulb.transform.position.y, bulb.transform.position.z);
			levelTitle.GetComponent<TextMesh>().text = "Coming Soon...";
			break;

		} // switch()

	} // updateBulbPosition

	void slideManager() {

		// The strip moves only when the last pointer delta is at least 5 pixels either way, so
		// small jitter does not scroll it, and the speed scales with scrollSpeedModifier and frame
		// time.
		if(Input.GetMouseButton(0) && canSlide == true) {
			
			if(mouseDelta.x >= 5f || mouseDelta.x <= -5f) {
				
				touchDeltaPosition = mouseDelta.x;
				transform.position += new Vector3(touchDeltaPosition * scrollSpeedModifier * Time.deltaTime, 0f, 0f);
			
			}
		}

		if (Input.GetMouseButtonUp(0)) {

			// A release on a whole-number x starts no snap. Otherwise the drag distance from
			// previousX picks jumpOffset from the bands below, which do not overlap. A distance of
			// exactly 0 matches none and keeps the last offset.
			if(transform.position.x != Mathf.Ceil(transform.position.x) && sliding == false) {
				
				canSlide = false;
				sliding = true;

				// The band chosen by the drag distance decides how far the snap travels so it
				// lands on the next stop. For example, a drag of 2.5 from 0 ends at -2.5; the band
				// sets 6, and Floor(-2.5 - 6) = -9.
				if(Mathf.Abs(transform.position.x - previousX) > 0f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 1f) {
						jumpOffset = 8;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 1f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 2f) {
						jumpOffset = 7;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 2f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 3f) {
						jumpOffset = 6;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 3f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 4f) {
						jumpOffset = 5;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 4f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 5f) {
						jumpOffset = 4;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 5f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 6f) {
						jumpOffset = 3;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 6f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 7f) {
						jumpOffset = 2;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 7f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 8f) {
						jumpOffset = 1;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 8f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 9f) {
						jumpOffset = 0;
					}
				}

				// Distances from 9 to 18 repeat the 8-to-0 sequence. As long as previousX is on a
				// stop, the target is the first stop past the release point in the drag direction,
				// so a drag of 9.5 left from 0 lands on -18.
				if(Mathf.Abs(transform.position.x - previousX) > 9f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 10f) {
						jumpOffset = 8;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 10f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 11f) {
						jumpOffset = 7;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 11f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 12f) {
						jumpOffset = 6;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 12f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 13f) {
						jumpOffset = 5;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 13f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 14f) {
						jumpOffset = 4;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 14f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 15f) {
						jumpOffset = 3;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 15f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 16f) {
						jumpOffset = 2;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 16f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 17f) {
						jumpOffset = 1;
					}
				}

				if(Mathf.Abs(transform.position.x - previousX) > 17f) {
					if(Mathf.Abs(transform.position.x - previousX) <= 18f) {
						jumpOffset = 0;

					}
				}

				// Longer drags follow the same pattern, which repeats every 9 units.
				if(Mathf.Abs(transform.position.x - previousX) > 18f) {
					// For example, a distance of 19.5 gives Ceil 20, 20 % 9 = 2 and 9 - 2 = 7, the
					// same value as the 19-to-20 band; the outer % 9 turns an exact multiple of 9
					// into 0 instead of 9.
					jumpOffset = (9 - (int)Mathf.Ceil(Mathf.Abs(transform.position.x - previousX)) % 9) % 9;
				}

				// Moving below previousX passes direction 1, which rounds the target down; moving
				// above it passes -1, which rounds up. For example, from previousX -9 a release at
				// -6.5 is 2.5 away, gets offset 6, and Ceil(-6.5 + 6) = 0.
				if(transform.position.x < previousX) {
					StartCoroutine(slideToSafePos(transform.position.x, 1, jumpOffset));
				} else {
					StartCoroutine(slideToSafePos(transform.position.x, -1, jumpOffset));
				}

			}

		}

	} // slideManager()

	IEnumerator slideToSafePos(float _myPos, int _dir, int _jumpOffset) {
		
		// t grows by three times the frame time, so a snap takes about a third of a second.
		// SmoothStep clamps t at 1, so the last step lands exactly on the target and the equality
		// check after the loop holds.
		float t = 0f;

		if(_dir == -1) {

			while( t <= 1f ){
				t += Time.deltaTime * slideSpeed;
				this.transform.position = new Vector3(
					Mathf.SmoothStep(_myPos, Mathf.Ceil(_myPos + _jumpOffset), t),
					this.transform.position.y, 
					this.transform.position.z
				);
				yield return 0;
			}

			if(this.transform.position.x == Mathf.Ceil(_myPos + _jumpOffset)) {
				
				touchDeltaPosition = 0f;
				
				// Recording the stop as previousX makes the next drag measure from it;
				// checkPlacement then clears the canSlide and sliding flags set on release.
				previousX = this.transform.position.x;

				checkPlacement(this.transform.position.x);

				yield break;
		
			}

		} else {

			while( t <= 1f ){
				t += Time.deltaTime * slideSpeed;
				this.transform.position = new Vector3(
					Mathf.SmoothStep(_myPos, Mathf.Floor(_myPos - _jumpOffset), t),
					this.transform.position.y, 
					this.transform.position.z
				);
				yield return 0;
			}

			if(this.transform.position.x == Mathf.Floor(_myPos - _jumpOffset)) {
				
				touchDeltaPosition = 0f;
				
				previousX = this.transform.position.x;

				checkPlacement(this.transform.position.x);

				yield break;
		
			}

		}

	} // slideToSafePos

	void checkPlacement(float _pos) {

		// The check uses the transform's current x. A multiple of 9 is already a stop. A position
		// one unit off a stop is moved onto it: -10, where (-10 + 1) % 9 == 0, goes to -9.
		int nearestStop = 0;

		if((transform.position.x - 9) % 9 == 0) {
			canSlide = true;
			sliding = false;
		} else {
			
			if((transform.position.x + 1) % 9 == 0) {
				nearestStop = (int)transform.position.x + 1;
			} else if((transform.position.x - 1) % 9 == 0) {
				nearestStop = (int)transform.position.x - 1;
			}

			transform.position = new Vector3(nearestStop, transform.position.y, transform.position.z);

			canSlide = true;
			sliding = false;
		}

		// Clearing the pointer state keeps a delta left over from this drag from moving the strip
		// at the start of the next press.
		mouseDelta = Vector3.zero;
        mouseLastPos = Vector3.zero;

	} // checkPlacement
	
}
