using UnityEngine;

public class BenMermi_mayintopu_ic : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Spins clockwise at 100 degrees per second, independent of frame rate.
        transform.Rotate(0f, 0f, -(100f * Time.deltaTime));
    }
}
