/*
 * Plays the level-won screen once the static canAnimateWinScreen flag is raised. Update starts
 * animatePlane, which slides this plane along world Z and then runs animateMedal. If wonMedal is
 * set, the medal appears and shrinks while turning toward 180 degrees about Y. The first time its
 * angle reaches 90, boomFx plays and particleFx is spawned at the plane.
 */
using UnityEngine;
using System.Collections;

public class WinLevelPlane : MonoBehaviour
{
    public static bool canAnimateWinScreen = false;
    /// <summary>
    /// Read only when the plane has arrived, so it must be set before then to show the medal.
    /// </summary>
    public static bool wonMedal;
    public GameObject medal;
    public AudioClip boomFx;
    public GameObject particleFx;

    private float width;
    private float height;
    private string text;
    private float midPos;
    private float startPos = -13f;
    private bool animateOnce;

    // Use this for initialization
    void Start ()
    {
        medal.SetActive(false);
        // The medal starts hidden, at height 0.5, turned 135 degrees about Y, and at scale 0.7.
        medal.transform.localPosition = new Vector3(medal.transform.localPosition.x, .5f, medal.transform.localPosition.z);
        medal.transform.eulerAngles = new Vector3(medal.transform.eulerAngles.x, 135, medal.transform.eulerAngles.z);
        medal.transform.localScale = new Vector3(.7f, .7f, .7f);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (canAnimateWinScreen)
        {
            StartCoroutine(animatePlane());
            canAnimateWinScreen = false;
        }
    }

    IEnumerator animatePlane()
    {
        float t = 0.0f;
        while (t < 1.0f)
        {
            t += Time.deltaTime * 1.1f;
            // midPos keeps its default of 0, so the plane slides from world Z -13 to 0 in about
            // 0.9 s (1 / 1.1).
            transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.SmoothStep(startPos, midPos, t));
            yield return 0;
        }
        // The last loop pass clamps to the end value, so this distance check passes.
        if (Mathf.Abs(transform.position.z - midPos) < 1.0f)
        {
            // The medal blends from the plane's Y angle and its X and Z scale.
            StartCoroutine(animateMedal(transform.localPosition, transform.localRotation.eulerAngles.y, transform.localScale));
        }
    }

    IEnumerator animateMedal(Vector3 _pos, float _rot, Vector3 _scale)
    {
        if (wonMedal)
        {
            print("Won Medal :D");
            medal.SetActive(true);
            float r = 0.0f;
            while (r < 1.0f)
            {
                r += Time.deltaTime * 1.5f;
                medal.transform.localScale = new Vector3(Mathf.SmoothStep(_scale.x, .15f, r), medal.transform.localScale.y, Mathf.SmoothStep(_scale.z, .2f, r));
                medal.transform.eulerAngles = new Vector3(medal.transform.eulerAngles.x, Mathf.SmoothStep(_rot, 180, r), medal.transform.eulerAngles.z);
                // animateOnce allows the boom and particles only once, even though the angle stays
                // at or past 90 for the rest of the turn.
                if (medal.transform.localRotation.eulerAngles.y >= 90 && !animateOnce)
                {
                    playSfx(boomFx);
                    Instantiate(particleFx, transform.position, transform.rotation);
                    animateOnce = true;
                }
                yield return 0;
            }
        }
        else
            print("No Medal :(");
    }
    /// <summary>
    /// Needs an AudioSource on this object; Play is called only when that source is not already
    /// playing.
    /// </summary>
    void playSfx(AudioClip _sfx)
    {
        GetComponent<AudioSource>().clip = _sfx;
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
