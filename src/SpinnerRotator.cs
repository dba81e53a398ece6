using UnityEngine;

/// <summary>
/// Turns the object 20 degrees per second around its local Y axis.
/// </summary>
public class SpinnerRotator : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(0, 20 * Time.deltaTime, 0);
    }
}
