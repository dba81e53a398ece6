/*
 * Shows a level button's medal from saved PlayerPrefs. Awake sets the medal, text and tap collider
 * to visible with the unearned material, and Start reads the key "MedalForLevel_" plus
 * buttonIndex.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonStateSelector : MonoBehaviour 
{
	public int buttonIndex;
	public GameObject buttonTextObject;
	public GameObject buttonTapObject;	
	public GameObject medalTrophy;
	public Material medalOnMat;
    public Material medalOffMat;

	void Awake()
	{
		medalTrophy.GetComponent<Renderer>().enabled = true;
		medalTrophy.GetComponent<Renderer>().material = medalOffMat;
		buttonTextObject.GetComponent<Renderer>().enabled = true;
		buttonTapObject.GetComponent<Collider>().enabled = true;
	}

	void Start () 
	{
		checkLevelState(buttonIndex); //check medal state and update accordingly
	}

	void checkLevelState (int _btnIndex)
	{
		// GetInt returns 0 when the key is missing, so HasKey is what separates "no saved key"
		// (medal hidden) from a saved 0 (unearned material); 1 means earned.
		int _levelState = PlayerPrefs.GetInt("MedalForLevel_"+_btnIndex.ToString());

		if(_levelState == 1) //Medal earned
		{
			medalTrophy.GetComponent<Renderer>().material = medalOnMat;
		}
		else if (!PlayerPrefs.HasKey("MedalForLevel_"+_btnIndex)) //No Key Created
		{
			medalTrophy.GetComponent<Renderer>().enabled = false; 
		}
		else if(_levelState == 0) 
		{
			medalTrophy.GetComponent<Renderer>().material = medalOffMat;
		}
	}
}
