/*
 * Shows the losing message once the static canAnimateLoseScreen flag is raised. Update chooses the
 * message by whether any good guy was destroyed, shows the banner and text, and starts
 * animateText. animateText slides the text in from the left, drifts it slightly, slides it off to
 * the right, and then reloads the current scene. tmpCurrentX decides when each phase has ended,
 * while the text's local X follows its own fixed range.
 */
using UnityEngine;
using System.Collections;

public class GameOverText : MonoBehaviour {

    public GameObject backTrail;
    public GameObject loseText;
    /// <summary>
    /// Static, so any script can raise it to trigger the screen; Update clears it after starting
    /// the animation.
    /// </summary>
    public static bool canAnimateLoseScreen = false;

    private float width;
    private string[] text;
    private float midPos;
    private float startPos = -1200f;
    private float endPos = 1600f;
    private float tmpCurrentX;
    private int textIndex;


    // Use this for initialization
    void Start ()
    {
        width = 500f;
        textIndex = 0;
        text = new string[2];
        text[0] = "Oops, You ran out of bombs!";
        text[1] = "Oh no! A brainless has slipped!";
        backTrail.SetActive(false);
        loseText.SetActive(false);

        // Centre for a 500-wide element: on a 1280-pixel screen this is 640 - 250 = 390.
        midPos = Screen.width / 2 - width / 2;
        tmpCurrentX = startPos;
        loseText.transform.localPosition = new Vector3(startPos / 50f, loseText.transform.localPosition.y, loseText.transform.localPosition.z);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Pressing A also raises the flag.
        if (Input.GetKeyDown(KeyCode.A))
        {
            canAnimateLoseScreen = true;
        }
        if (canAnimateLoseScreen)
        {
            // Any destroyed good guy counted in the static gameManager.destroyedGoodguy selects
            // the slipping message over the out-of-bombs one.
            if (gameManager.destroyedGoodguy > 0)
            {
                textIndex = 1;
                loseText.GetComponent<TextMesh>().text = text[textIndex];
            }
            else
            {
                textIndex = 0;
                loseText.GetComponent<TextMesh>().text = text[textIndex];
            }
            StartCoroutine(animateText());
            backTrail.SetActive(true);
            loseText.SetActive(true);
            canAnimateLoseScreen = false;
        }
    }

    IEnumerator animateText()
    {
        float t = 0.0f;
        while (t < 1.0f)
        {
            t += Time.deltaTime * 0.75f;
            tmpCurrentX = Mathf.SmoothStep(startPos, midPos, t);
            loseText.transform.localPosition = new Vector3(Mathf.SmoothStep(-24, -0.5f, t), loseText.transform.localPosition.y, loseText.transform.localPosition.z);
            yield return 0;
        }
        // The last pass of the loop above runs with t at or past 1, which SmoothStep clamps, so
        // tmpCurrentX lands exactly on midPos and this test passes.
        if (Mathf.Abs(tmpCurrentX - midPos) < 1.0f)
        {
            float r = 0.0f;
            while (r <= 1.0f)
            {
                r += Time.deltaTime * 0.5f;
                tmpCurrentX = Mathf.SmoothStep(midPos, midPos + 50, r);
                loseText.transform.localPosition = new Vector3(Mathf.SmoothStep(-0.5f, 0.5f, r), loseText.transform.localPosition.y, loseText.transform.localPosition.z);
                yield return 0;
            }
        }
        // These exact comparisons hold because SmoothStep returns exactly its end value once its
        // parameter passes 1, which each loop reaches on its last pass.
        if(tmpCurrentX == midPos + 50)
        {
            float z = 0.0f;
            while(z <= 1.0f)
            {
                z += Time.deltaTime * 1.0f;
                tmpCurrentX = Mathf.SmoothStep(midPos + 50, endPos, z);
                loseText.transform.localPosition = new Vector3(Mathf.SmoothStep(0.5f, 40, z), loseText.transform.localPosition.y, loseText.transform.localPosition.z);
                yield return 0;
        }
        }
        if(tmpCurrentX ==endPos)
        {
            backTrail.SetActive(false);
            loseText.SetActive(false);
            // Reloading the active scene restarts the level.
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
