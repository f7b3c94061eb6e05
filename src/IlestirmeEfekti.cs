/*
 * Destroys its object kendiniYoket seconds after it starts.
 */
using UnityEngine;

public class IlestirmeEfekti : MonoBehaviour
{
    public int kendiniYoket;
    void Start()
    {
        Invoke("Yokol",kendiniYoket);
    }
    void Yokol()
    {
        Destroy(gameObject);
    }
}
