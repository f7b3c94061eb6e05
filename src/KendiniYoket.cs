/*
 * Destroys its own GameObject Saniye seconds after Start runs.
 */
using UnityEngine;

public class KendiniYoket : MonoBehaviour
{
    public float Saniye;

    void Start()
    {
        Invoke("KendiniOl", Saniye);
    }

    void KendiniOl()
    {
        Destroy(this.gameObject);
    }
}
