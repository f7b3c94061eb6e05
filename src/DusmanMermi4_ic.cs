/*
 * Spins its object about the Z axis at 200 degrees per second.
 */
using UnityEngine;

public class DusmanMermi4_ic : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        transform.Rotate(0, 0, 200 * Time.deltaTime);
    }
}
