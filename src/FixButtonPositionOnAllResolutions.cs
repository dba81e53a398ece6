/*
 * Shifts a button along X once at start according to the screen's aspect ratio. Wider screens move
 * it outward and narrower ones inward, with the side taken from the sign of its starting X.
 */
using UnityEngine;

public class FixButtonPositionOnAllResolutions : MonoBehaviour {

    float positionFix;
    float initialPosition;

    // Use this for initialization
    void Start ()
    {
        initialPosition = transform.position.x;
        float width = Screen.width;
        float height = Screen.height;
        float ratio = width / height;
        // Ratios above 1.60 up to 1.67 need no shift; ratios outside 1.30 to 1.78 match no branch
        // and also leave positionFix at 0.
        if (ratio <= 1.67f && ratio > 1.6f)
        {
            positionFix = 0;
        }
        else if (ratio > 1.67f && ratio <= 1.78f)
        {
            // At 16:9 (about 1.778), a button at positive X moves right by about (1.778 - 1.67) *
            // 3.4 ≈ 0.37.
            positionFix = (ratio - 1.67f) * 3.4f;
            if (initialPosition >= 0)
                positionFix *= 1;
            else
                positionFix *= -1;
        }
        else if (ratio >= 1.50f && ratio <= 1.60f)
        {
            positionFix = (1.67f - ratio) * 4.9f;
            if (initialPosition >= 0)
                positionFix *= -1;
            else
                positionFix *= 1;
        }
        else if (ratio >= 1.30f && ratio < 1.50f)
        {
            // At 4:3 (about 1.333), a button at positive X moves left by about (1.67 - 1.333) *
            // 5.2 ≈ 1.75.
            positionFix = (1.67f - ratio) * 5.2f;
            if (initialPosition >= 0)
                positionFix *= -1;
            else
                positionFix *= 1;
        }
        transform.position = new Vector3(initialPosition + positionFix, transform.position.y, transform.position.z);
    }
}
