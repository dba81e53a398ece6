/*
 * Handles a bomb that the player drags with the left mouse button and then sets down. While the
 * button is held and canBombMove is set, the bomb follows the cursor. Once released it stops
 * moving, and it is nudged by placeFree each frame until checkFree reports a free spot. When the
 * static canExploade flag is set, as releasing B also does, FixedUpdate gives every rigidbody
 * within _radius an explosion impulse and destroys the bomb.
 */
using UnityEngine;

public class BombScript : MonoBehaviour
{
    /// <summary>
    /// Static, so setting it detonates every bomb in the scene; each bomb's Awake clears it.
    /// </summary>
    public static bool canExploade;
    public static float noHitCounter;

    public bool canBombMove;
    /// <summary>
    /// Static fields are shared by all bombs; every Awake resets the shared flag, radius and no-hit
    /// count.
    /// </summary>
    public static float _radius;
    public static float _power;
    public bool finalPlacement;
    public GameObject explosionFX;

    Vector3 explosionPos;
    Collider[] colliders;
    float drawLineInterval;
    Vector3 _bombPos;

    void Awake()
    {
        canExploade = false;
        canBombMove = true;
        _radius = 3.0f;
        drawLineInterval = 2.0f;
        noHitCounter = 0.0f;
        finalPlacement = false;
    }

    void Update()
    {
        // Releasing B also detonates, whether or not placement is final. Key-up is read here, on
        // the frame it happens, since a frame may run no physics step.
        if (Input.GetKeyUp(KeyCode.B))
            canExploade = true;
        if (Input.GetMouseButton(0) && canBombMove)
        {
            bombMovemnt();
        }
        // Runs on each frame the button is up until placement is final. A free spot ends
        // placement, while a blocked one is moved again by placeFree and retested on the next
        // frame.
        if (!Input.GetMouseButton(0) && !finalPlacement)
        {
            if (checkFree())
            {
                canBombMove = false;
                finalPlacement = true;
            }
            else
            {
                placeFree();
            }
        }
    }

    /// <summary>
    /// Tries up to four spots, relative to the starting (x, z). Left of centre it tries x+1, then
    /// x+0.2 with z+1.2, then x+2.2, and finally moves to x-2.3 without checking it. Right of
    /// centre mirrors the X moves.
    /// </summary>
    void placeFree()
    {
        canBombMove = false;
        if (transform.position.x <= 0)
        {
            transform.position += new Vector3(1.0f, 0, 0);
            if (!checkFree())
            {
                transform.position += new Vector3(-.8f, 0, 1.2f);
                if (!checkFree())
                {
                    transform.position += new Vector3(2.0f, 0, 0);
                    if (!checkFree())
                    {                       
                        transform.position += new Vector3(-4.5f, 0, 0);
                    }
                }
            }
        }
        else
        {
            transform.position += new Vector3(-1.0f, 0, 0);
            if (!checkFree())
            {
                transform.position += new Vector3(.8f, 0, 1.2f);
                if (!checkFree())
                {
                    transform.position += new Vector3(-2.0f, 0, 0);
                    if (!checkFree())
                    {                       
                        transform.position += new Vector3(4.5f, 0, 0);
                    }
                }

            }

        }
    }

    void FixedUpdate()
    {
        // Keeps the red or white tint up to date each physics step until placement is final.
        if(!finalPlacement)
            checkFree();
        if (canExploade)
        {
            explosionPos = transform.position;
            colliders = Physics.OverlapSphere(explosionPos, _radius);

            Instantiate(explosionFX, transform.position, transform.rotation);
            // noHitCounter is static and counts detonations that found no colliders at all.
            if (colliders.Length == 0)
            {
                noHitCounter++;
                print("No Hit");
            }
            foreach (Collider hit in colliders)
            {
                if (!hit)
                    continue;
                if (hit.GetComponent<Rigidbody>())
                {
                    // The impulse fades to zero at _radius, and an upward modifier of 2 lifts the
                    // bodies it hits.
                    hit.GetComponent<Rigidbody>().AddExplosionForce(_power, explosionPos, _radius, 2.0f, ForceMode.Impulse);
                }
                // Draws a green line to each hit for two seconds, seen in the Scene view.
                Debug.DrawLine(explosionPos, hit.transform.position, Color.green, drawLineInterval);
            }
            Destroy(gameObject);
        }
    }

    void bombMovemnt()
    {
        _bombPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Height is fixed at 1.2 while dragging.
        _bombPos.y = 1.2f;
        // Beyond world Z 3.7 the bomb snaps to Z 5 and keeps its X. Otherwise it sits 1.3 ahead of
        // the cursor, so a cursor at Z 3.0 puts it at Z 4.3.
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).z > 3.7f)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 5);
            return;
        }

        else
        {
            transform.position = _bombPos + new Vector3(0, 0, 1.3f);
        }
    }

    bool checkFree()
    {
        // Any collider within 0.35 of the bomb's centre counts as blocked; red marks blocked and
        // white marks free.
        if (Physics.CheckSphere(transform.position, .35f))
        {
            GetComponent<Renderer>().material.color = new Color(1.0f, 0, 0, 1.0f);
            return false;
        }
        else
        {
            GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            return true;
        }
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
