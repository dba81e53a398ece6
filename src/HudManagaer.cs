/*
 * Runs the in-level pause sidebar. It slides the panel between a hidden x and a shown x, pauses by
 * setting Time.timeScale to 0, and handles taps on the pause, replay, sound and menu buttons by
 * raycasting from the touch or click. Update moves the panel and picks the sound icon from
 * gameManager.soundEnable, while LateUpdate reads input. Awake parks the panel at the base hidden
 * x, and Start then shifts that x for the screen's aspect ratio.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;
using System;

public class HudManagaer : MonoBehaviour 
{
	enum Page
	{
		PLAY,
		PAUSE
	}
	bool shouldDisplaySidebar;
	/// <summary>
	/// True while the panel is set to show, so the next pause tap knows to hide it.
	/// </summary>
	bool menuStopFlag;

	public GameObject soundButton;
	public Texture2D[] soundBtnTextures;
	float savedTimeScale;
	public GameObject pausePlane;
	Page currentPage;
	RaycastHit hitInfo;
	Ray ray;

	float startX = -8.35f;
	float endX = -4.7f;
	
	void Awake () 
	{
		transform.position = new Vector3(startX, transform.position.y, transform.position.z);
		shouldDisplaySidebar = false;
		menuStopFlag = false;
		// Reset on every load because replay and menu load scenes while timeScale may still be 0
		// from a pause.
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02F;
		pausePlane.SetActive(false);
	}

	void Start()
	{
		float width = Screen.width;
		float height = Screen.height;
		float ratio = width / height;
		
		//16:10
		if(ratio >=  1.5f && ratio <= 1.6f)
		{
			startX = startX + 1;
			transform.position = new Vector3(startX, transform.position.y, transform.position.z);
		}
		//From 4:3 to 16:10
		else if(ratio < 1.5f)
		{
			// For 4:3 (ratio 1.333), startX = -8.35 + 1 + 0.337 * 4.3 ≈ -5.90. Ratios between 1.6
			// and 1.67 leave startX unchanged.
			startX = startX + 1 + (1.67f - ratio) * 4.3f;
			transform.position = new Vector3(startX, transform.position.y, transform.position.z);
		}
		else if(ratio > 1.67f)
		{
			
			// For 16:9 (ratio 1.778), startX = -8.35 - 0.108 * 3.4 ≈ -8.72.
			startX = startX - ((ratio - 1.67f) * 3.4f);
			transform.position = new Vector3(startX, transform.position.y, transform.position.z);
		}
	}

	void Update () 
	{
		showMainMenu();

		if(gameManager.soundEnable)
		{
			soundButton.GetComponent<Renderer>().material.mainTexture = soundBtnTextures[0];
		}
		else
		{
			soundButton.GetComponent<Renderer>().material.mainTexture = soundBtnTextures[1];
		}
	}
	
	void showMainMenu() //MaintainSliding Menu Speed independently regardless of Time.timeScale setting (Pause, _timeScale = 0)
	{
		if(shouldDisplaySidebar)
		{
			// Covers a fixed quarter of the remaining distance each frame, with no deltaTime, so
			// it keeps sliding while timeScale is 0. From -8.35 toward -4.7, the first frame lands
			// at -7.44.
			transform.position = new Vector3(Mathf.Lerp(transform.position.x, endX, 0.25f), transform.position.y, transform.position.z);
			menuStopFlag = true;
		}
		else
		{
			transform.position = new Vector3(Mathf.Lerp(transform.position.x, startX, 0.25f), transform.position.y, transform.position.z);
			menuStopFlag = false;
		}
	}

	void LateUpdate()
	{
		touchManager();
		
		// The P key toggles pause only; it doesn't move the panel.
		if(Input.GetKeyDown(KeyCode.P))
		{
			switch (currentPage) 
			{
			case Page.PLAY:
				PauseGame();
				break;
			case Page.PAUSE:
				UnPauseGame();
				break;
			default:
				currentPage = Page.PLAY;
				break;
			}
		}
	}
	
	void OnApplicationPause (bool _pauseStatus)
	{
		// Acts only when the app goes to the background during play, and pauses the same way as
		// the pause button; a game already paused stays paused.
		if(_pauseStatus && currentPage == Page.PLAY)
		{
			print ("paused");
			switch (currentPage) 
			{
			case Page.PLAY:
				PauseGame();
				break;
			case Page.PAUSE:
				UnPauseGame();
				break;
			default:
				currentPage = Page.PLAY;
				break;
			}
			
			shouldDisplaySidebar = true;
			if (shouldDisplaySidebar && menuStopFlag)
			{
				shouldDisplaySidebar = false;
			}
		}
	}
	
	void touchManager()
	{
		// A touch that has just begun takes priority over a mouse press; with neither, nothing is
		// cast.
		if (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began) 
		{		
			ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
		}
		else if (Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		}
		else
		{
			return;
		}		
		
		if (Physics.Raycast( ray, out hitInfo))
		{
			GameObject thisObject = hitInfo.transform.gameObject;
			
			// Buttons are matched by exact GameObject name.
			switch (thisObject.name) 
			{
				case "_pauseHUD":
				switch (currentPage) 
				{
				case Page.PLAY:
					PauseGame();
					break;
				case Page.PAUSE:
					UnPauseGame();
					break;
				default:
					currentPage = Page.PLAY;
					break;
				}
				
				// Toggles the panel: if it was already showing, menuStopFlag clears this back to
				// false and the panel slides out.
				shouldDisplaySidebar = true;
				if (shouldDisplaySidebar && menuStopFlag)
				{
					shouldDisplaySidebar = false;
				}
				break;
				
				case "_replay":
				makeButtonBigger(hitInfo.transform.gameObject);
				SceneManager.LoadScene(SceneManager.GetActiveScene().name); //Retry
				break;
				
				case "_sound":
				if(gameManager.soundEnable)
				{
					gameManager.soundEnable = false;
					// The 0/1 preference is saved, and AudioListener.volume mutes or restores all
					// audio at once.
					PlayerPrefs.SetInt("soundEnabled", 0);
					AudioListener.volume = 0;
				}
				else
				{
					gameManager.soundEnable = true;
					PlayerPrefs.SetInt("soundEnabled", 1);
					AudioListener.volume = 1;
				}
				break;
				
				case "_menu":
				makeButtonBigger(hitInfo.transform.gameObject);
				SceneManager.LoadScene("WorldSelection");
				break;
			}
		}
	}
	
	void makeButtonBigger (GameObject _objectHit)
	{
		_objectHit.transform.localScale += new Vector3 (0.25f, 0, 0.25f);
	}

	void PauseGame()
	{
		// The previous scale is kept so UnPauseGame can restore it rather than forcing 1.
		savedTimeScale = Time.timeScale;
		Time.timeScale = 0;
		pausePlane.SetActive(true);
		currentPage = Page.PAUSE;
	}
	
	void UnPauseGame()
	{	
		Time.timeScale = savedTimeScale;
		Time.fixedDeltaTime = 0.02F;
		pausePlane.SetActive(false);
		currentPage = Page.PLAY;
	}

	int convertToInt(string stringContainingNumber) //Converts String to an Integer
	{
		string value = Regex.Replace(stringContainingNumber, "[^0-9]", string.Empty);
		return Convert.ToInt32(value);
	}
}
