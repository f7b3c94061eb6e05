/*
 * Spins its object about the z axis at 100 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class DusmanMermiMayintopu_ic : MonoBehaviour
{
    void  Update()
    {
        transform.Rotate(0, 0, 100 * Time.deltaTime);
    }
}
