/*
 * Sets donduruldumu, then clears it after the given seconds through a delayed Invoke.
 */
using UnityEngine;

public class DusmanKuesiniDondurEkKod : MonoBehaviour
{
    public bool donduruldumu;

    public void DusmanKuleyiDondur(int saniye){
        donduruldumu = true;

        Invoke("DusmandurmayiIptalEt", saniye);
    }

    void DusmandurmayiIptalEt() {
        donduruldumu = false;
    }
}
