/*
 * Spins its object about the Z axis at 100 degrees per second.
 */
using UnityEngine;

public class DusmanMermiMavitop_ic : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        this.transform.Rotate(0, 0, 100 * Time.deltaTime);
    }
}
