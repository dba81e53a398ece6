/*
 * Runs one level. Awake resets the static counters shared with other scripts, applies the sound
 * setting and bomb power, and caches the enemies and good guys present at load. Each frame Update
 * checks for a lost good guy, saves playtime, handles taps (spawning, moving and detonating bombs,
 * shooting NPCs), dims the bomb button and may spawn an NPC. Tapping the TNT starts
 * checkEnemyLife, which watches for a win or loss for up to countdownAfterBoom seconds; a win
 * records the level's medal in PlayerPrefs.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections;


public class gameManager : MonoBehaviour {

	public GameObject bombObject;
	public int bombCount = 2; 					//		- bombs avilable on boardr
	public int bombUseForMedal = 1;				   
	public float countdownAfterBoom = 12F; 		//   time to see end result of result of boom
	/// <summary>
	/// Counts bombs placed since the last TNT push; pushing the TNT requires it above zero and
	/// resets it to zero.
	/// </summary>
	public static int bombInSceneCount;
	public static int destroyedEnemy;
	public static int destroyedGoodguy;
	public static bool soundEnable;
	public float overrideBombPower = 40f;
	private GameObject[] levelEnemies;
	private GameObject[] levelGoodGuys;
	private GameObject[] bombInScene;
	public GameObject checkerBoard;
	private bool levelCleared;
	private bool isDraggingBomb;
	private bool isPushingTnt;
	/// <summary>
	/// Static copies of bombCount and bombUseForMedal, taken in Awake before any bomb is used.
	/// </summary>
	public static int thisLevelAvailableBombs;
	public static int thisLevelBombsForMedal;
	public GameObject bombBtnObject;
	private GameObject bombCountTextObject;
	/// <summary>
	/// Set when a bomb is spawned or a placed bomb is tapped; LateUpdate clears it when no touch is
	/// down.
	/// </summary>
	public static bool isBombRepositioning;
    public GameObject pauseManager;

    public bool canCreateNPC = true;
    public GameObject[] npc;
    public GameObject[] explosionFx;
    bool createNpcFlag;
    private RaycastHit hitInfo;
    private Ray ray;
    private GameObject[] tmpBadGuy;


    /// <summary>
    /// Static fields keep their values across scene loads, so each level zeroes them here before
    /// any Update runs.
    /// </summary>
    void Awake(){
		destroyedEnemy = 0;
		destroyedGoodguy = 0;
		levelCleared = false;
		bombInSceneCount = 0;
		checkerBoard.SetActive(false);
		isDraggingBomb = false;
		isPushingTnt = false;
		thisLevelAvailableBombs = bombCount;
		thisLevelBombsForMedal = bombUseForMedal;
		isBombRepositioning = false;

		if(PlayerPrefs.GetInt("soundEnabled") == 1)
		{
			soundEnable = true;
			AudioListener.volume = 1;
		}
		else
		{
			soundEnable = false;
			AudioListener.volume = 0;
		}
			

		// BombScript's static power is replaced on every level; 40 is treated as the default, and
		// any other value prints a warning.
		BombScript._power = overrideBombPower;		// overrideing the default bomb power for each level...
		if(overrideBombPower != 40)
		{
			print ("!!! CAUTION !!! - BombPower Overrided!!");
		}

		bombBtnObject.GetComponent<Renderer>().material.color = new Color(bombBtnObject.GetComponent<Renderer>().material.color.r,bombBtnObject.GetComponent<Renderer>().material.color.g,bombBtnObject.GetComponent<Renderer>().material.color.b,1f);


		// Enemies and good guys are found only once, here; the win test compares destroyedEnemy
		// with this count.
		bombCountTextObject = GameObject.FindGameObjectWithTag("bombCounterText");
		levelEnemies = GameObject.FindGameObjectsWithTag("monster");
		levelGoodGuys = GameObject.FindGameObjectsWithTag("goodguy");
		print ("total number of enemies in this level: "+levelEnemies.Length);
		print ("total number of goodguys in this level: "+levelGoodGuys.Length);
	}
	


	void Update () {

		// levelCleared makes gameOver run only once, however many good guys are lost.
		if(destroyedGoodguy >0 && levelCleared != true){
			levelCleared=true;
			Debug.Log("You killed a goodguy. GAME OVER...");
			checkerBoard.SetActive(false);
			gameOver();
		}

		// A new coroutine starts each frame, but only one that finds save true writes; the rest
		// end at once.
		StartCoroutine(keepTimeTrack());
		touchManager ();

		// UI effect on checkerboard appear and for - 0 Bomb Count
		if(checkerBoard.activeSelf || bombCount < 1){
			bombBtnObject.GetComponent<Renderer>().material.color = new Color(bombBtnObject.GetComponent<Renderer>().material.color.r,bombBtnObject.GetComponent<Renderer>().material.color.g,bombBtnObject.GetComponent<Renderer>().material.color.b,0.5f);
		}else{
			bombBtnObject.GetComponent<Renderer>().material.color = new Color(bombBtnObject.GetComponent<Renderer>().material.color.r,bombBtnObject.GetComponent<Renderer>().material.color.g,bombBtnObject.GetComponent<Renderer>().material.color.b,1f);
		}



     bombCountTextObject.GetComponent<TextMesh>().text = bombCount.ToString();

        if (canCreateNPC)
        {
            createNPC();
        }

    }

	bool save = true;
	/// <summary>
	/// Adds the time since lastSaveTime to the stored total, at most every three seconds. E.g.
	/// stored 100, lastSaveTime 40, Time.time 43: stored becomes 103 and lastSaveTime 43.
	/// lastSaveTime is shared with GlobalGameStateManager, so each write adds only the time since
	/// whichever of the two saved last.
	/// </summary>
	IEnumerator keepTimeTrack(){
		GlobalGameStateManager.totalGameTimePassed = Time.time;

		if(save == true){
			save = false;
			PlayerPrefs.SetFloat("totalGameTimePassed", GlobalGameStateManager.totalGameTimePassed-GlobalGameStateManager.lastSaveTime+PlayerPrefs.GetFloat("totalGameTimePassed"));
			GlobalGameStateManager.lastSaveTime = Time.time;
			yield return new WaitForSeconds(3f);
			save = true;

		}
	}




    /// <summary>
    /// Seconds after level load before the first NPC can appear.
    /// </summary>
    int startDelay = 5;

    /// <summary>
    /// Once the delay has passed and no cycle is running, rolls Random.value. Above 0.25 (about
    /// three times in four), it spawns an NPC and blocks further rolls for 20 seconds; otherwise it
    /// blocks for 10 seconds before the next roll.
    /// </summary>
    void createNPC()
    {
        if (!createNpcFlag && Time.timeSinceLevelLoad >= startDelay)
        {


            if (Random.value > 0.25f)
            {

                GameObject createdNpc;

                // NPC by level band: 1–5 and 16–20 use npc[0], 6–15 npc[1], 21–25 npc[3] and 26–30
                // npc[2]. The names set here are the ones touchManager matches. Level 31 or above
                // spawns nothing but still waits 20 seconds.
                if (convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) < 6)
                {
                    createdNpc = Instantiate(npc[0], transform.position, Quaternion.Euler(0, 180, 0));
                    createdNpc.name = "NPC-Crow";

                }
                else if (convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) >= 6 && convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) < 11)
                {
                    createdNpc = Instantiate(npc[1], transform.position, Quaternion.Euler(0, 180, 0));
                    createdNpc.name = "NPC-Fly";
                }
                else if (convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) >= 11 && convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) < 16)
                {
                    createdNpc = Instantiate(npc[1], transform.position, Quaternion.Euler(0, 180, 0));
                    createdNpc.name = "NPC-Fly";
                }
                else if (convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) >= 16 && convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) < 21)
                {
                    createdNpc = Instantiate(npc[0], transform.position, Quaternion.Euler(0, 180, 0));
                    createdNpc.name = "NPC-Crow";
                }
                else if (convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) >= 21 && convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) < 26)
                {
                    createdNpc = Instantiate(npc[3], transform.position, Quaternion.Euler(0, 180, 0));
                    createdNpc.name = "NPC-Candy";
                }
                else if (convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) >= 26 && convertToInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) < 31)
                {
                    createdNpc = Instantiate(npc[2], transform.position, Quaternion.Euler(0, 180, 0));
                    createdNpc.name = "NPC-Alien";
                }


                StartCoroutine(cycle(20f));
            }
            else
            {
                StartCoroutine(cycle(10f));
                return;
            }




        }
    }


    /// <summary>
    /// Holds createNpcFlag true for _delay seconds, which pauses createNPC.
    /// </summary>
    IEnumerator cycle(float _delay)
    {

        createNpcFlag = true;

        yield return new WaitForSeconds(_delay);

        createNpcFlag = false;

    }



    /// <summary>
    /// Raycasts a touch moving this frame or a mouse press, then acts on the hit object's name.
    /// </summary>
    void touchManager(){

        if(Input.touches.Length>0 && Input.touches[0].phase == TouchPhase.Moved){
            ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
        }else if (Input.GetMouseButtonDown(0)){
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        }else{
            return;
        }

            if (Physics.Raycast(ray, out hitInfo))
            {
                GameObject objectHit = hitInfo.transform.gameObject;
                switch (objectHit.name)
                {
                    case "_bomb":
                        // isDraggingBomb allows one spawn until LateUpdate clears it. The bomb
                        // appears at a fixed spot and is named "sceneBomb", so later taps reach
                        // the next case.
                        if (bombCount > 0 && isDraggingBomb == false && !checkerBoard.activeSelf && levelCleared == false)
                        {
                            isBombRepositioning = true;
                            isDraggingBomb = true;
                            bombInSceneCount += 1;
                            bombCount -= 1;
                            var clonedBomb = Instantiate(bombObject, new Vector3(5.75f, 1.2F, -3.8F), Quaternion.Euler(0, 180, 0));
                            clonedBomb.name = "sceneBomb";
                        }
                        break;
                    case "sceneBomb":

                        if (isBombRepositioning == false && !levelCleared)
                        {
                            isBombRepositioning = true;
                            // Lets the placed bomb's BombScript move it again and marks its
                            // placement unfinished.
                            hitInfo.transform.gameObject.GetComponent<BombScript>().canBombMove = true;
                            hitInfo.transform.gameObject.GetComponent<BombScript>().finalPlacement = false;
                        }
                        break;
                    case "_tnt":
                        // Needs a mouse press this frame and at least one placed bomb; it sets
                        // BombScript's static canExploade and starts checkEnemyLife.
                        if (isPushingTnt == false && bombInSceneCount > 0 && Input.GetMouseButtonDown(0) && !levelCleared)
                        {
                            isPushingTnt = true;
                            bombInSceneCount = 0;
                            BombScript.canExploade = true;

                            StartCoroutine(checkEnemyLife());
                            break;
                        }
                        break;

                    // Tapped NPCs are replaced by an effect; Alien uses explosionFx[3] and Candy
                    // explosionFx[2], so the array needs four entries.
                    case "NPC-Crow":
                        Instantiate(explosionFx[0], hitInfo.transform.position, Quaternion.Euler(0, 180, 0));
                        Destroy(hitInfo.transform.gameObject);
                        break;
                    case "NPC-Fly":
                        Instantiate(explosionFx[1], hitInfo.transform.position, Quaternion.Euler(0, 180, 0));
                        Destroy(hitInfo.transform.gameObject);
                        break;
                    case "NPC-Alien":
                        Instantiate(explosionFx[3], hitInfo.transform.position, Quaternion.Euler(0, 180, 0));
                        Destroy(hitInfo.transform.gameObject);
                        break;
                    case "NPC-Candy":
                        Instantiate(explosionFx[2], hitInfo.transform.position, Quaternion.Euler(0, 180, 0));
                        Destroy(hitInfo.transform.gameObject);
                        break;


                }
            }
    }

	/// <summary>
	/// With no touch down, all three input flags clear; with mouse-only input touchCount stays 0,
	/// so they clear every frame.
	/// </summary>
	void LateUpdate(){
		if(Input.touchCount < 1){
			isDraggingBomb=false;
			isPushingTnt=false;
			isBombRepositioning=false;
		}
	}
	
	/// <summary>
	/// Each loop step takes one frame and counts down from countdownAfterBoom, until time runs out
	/// or levelCleared is set.
	/// </summary>
	IEnumerator checkEnemyLife(){
		
		float t = countdownAfterBoom;
		
		while(t > 0 &&  levelCleared==false){
			t-=Time.deltaTime;
			// With no bombs in hand or on the board, the checkerboard shows; if
			// BombScript.noHitCounter equals the level's bomb total, the level is lost at once.
			if(bombCount < 1 && bombInSceneCount<1 ){
				checkerBoard.SetActive(true);
				if(BombScript.noHitCounter == thisLevelAvailableBombs){
					levelCleared=true;
					Debug.Log(BombScript.noHitCounter+" - "+thisLevelAvailableBombs+" - (fast lose) You ran out of bomb. GAME OVER...");
					checkerBoard.SetActive(false);
					gameOver();
					
				}

			}
			
			// All enemies counted in Awake are destroyed. With good guys present it waits 3
			// seconds, during which t doesn't count down, and wins only if no good guy was lost;
			// without good guys it wins at once.
			if(levelEnemies.Length == destroyedEnemy ){
				if(levelGoodGuys.Length>0){
					checkerBoard.SetActive(true);
					yield return new WaitForSeconds(3f);
					if(destroyedGoodguy == 0){
						Debug.Log ("FastWin with one or more Goodguy is scene... Well done!");
						checkerBoard.SetActive(false);
						levelCleared=true;
						levelFinishAct();
					}
				}else{
					Debug.Log ("FastWin withno Goodguy in level. Congrats!");
					checkerBoard.SetActive(false);
					levelCleared=true;
					levelFinishAct();
				}
				
			}
			
			yield return 0; 
		}
		
		
		// Time ran out without a result. If no bombs remain in hand, each monster still moving
		// faster than 0.25 gets a 3-second wait, one after another, each followed by a win check.
		if(t <= 0 &&  levelCleared==false){
			
			if(bombCount < 1){
				tmpBadGuy = GameObject.FindGameObjectsWithTag("monster");
				foreach (GameObject guy in tmpBadGuy){
					if(guy){
						if(guy.gameObject.GetComponent<Rigidbody>().velocity.magnitude>0.25f ){
							print("advance check.......");
							
							checkerBoard.SetActive(true);
							yield return new WaitForSeconds(3f);
							if(levelEnemies.Length == destroyedEnemy && levelCleared != true){
								Debug.Log ("Win!");
								checkerBoard.SetActive(false);
								levelCleared=true;
								levelFinishAct();
							}
						}						
					}

				}

			}
			
			
			
			// With no bombs anywhere the level is lost. Otherwise the board hides, and the TNT can
			// be pushed again once a new bomb is placed.
			if(bombCount < 1 && bombInSceneCount<1 && levelCleared != true){
				Debug.Log ("You ran out of bomb. GAME OVER...");
				levelCleared=true;
				checkerBoard.SetActive(false);
				gameOver();

			}
			else{
				print (""+bombCount+" bomb left. Try AGAIN...");
				checkerBoard.SetActive(false);
			}
			
		}
		
	}



    /// <summary>
    /// Win path: hides the pause manager, records the medal, then sets
    /// WinLevelPlane.canAnimateWinScreen.
    /// </summary>
    void levelFinishAct()
    {
        pauseManager.SetActive(false);
        checkMedalAndUnlockNextLevel();
        WinLevelPlane.canAnimateWinScreen = true;
    }

    void gameOver()
    {
        GameOverText.canAnimateLoseScreen = true;
    }


    #region winCheck&UnlockNextLevel
    void checkMedalAndUnlockNextLevel()
    {
        // A medal is earned when the bombs used are at most bombUseForMedal: with 2 available and
        // 1 left, 1 used ≤ 1 earns it.
        if ((thisLevelAvailableBombs - bombCount) <= bombUseForMedal)
        {
            print("medal Achieved!! ;)");
            WinLevelPlane.wonMedal = true;
            setMedal(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, 1);
        }
        else
        {
            print("Sorry, no medal :(");
            WinLevelPlane.wonMedal = false;
            setMedal(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, 0);
        }
    }





    /// <summary>
    /// The key uses the scene name's digits: "level_12" writes "MedalForLevel_12", one of the keys
    /// MedalCounter sums. A clear without a medal writes 0 over an earlier 1.
    /// </summary>
    void setMedal(string _levelName, int _value)
    {
        PlayerPrefs.SetInt("MedalForLevel_" + convertToInt(_levelName).ToString(), _value);
    }
    /// <summary>
    /// Strips non-digits and parses the rest, so the scene name must contain digits.
    /// </summary>
    int convertToInt(string stringContainingNumber)
    {
        string numberString = Regex.Replace(stringContainingNumber, "[^0-9]", string.Empty);
        return System.Convert.ToInt32(numberString);
    }
    #endregion




}
