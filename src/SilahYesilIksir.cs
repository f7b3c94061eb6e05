/*
 * Enemy weapon that aims at a randomly chosen occupied floor anchor and launches a potion
 * projectile toward it every AtisSaniyesi seconds. FixedUpdate does nothing while the
 * DusmanKuesiniDondurEkKod component on this object reports it frozen. Otherwise it tracks
 * SecilenKule and fires, and once that target is missing or destroyed, it disarms and starts
 * ZorlukBEklemesi to pick another after a difficulty delay. A search that finds no anchor sets
 * hedefvarmi to false, after which no new search starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Silahyesiliksir : MonoBehaviour
{
    public GameObject GovdeAnimasyonu;
    Animator m_Animator;
    public float AtisSaniyesi;
    GameMenager gm;
    int secilen_kule_index;
    Transform SecilenKule;
    List<GameObject> myGm;
    GameObject silah;
    float detatimeKontrolu = 0;
    float time;
    bool atesEtsinmi = false;
    bool hedefSecBool = true;
    bool hedefvarmi = true;
    float zorlukSaniyesi = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        ZorlukSaniyesiAyarla();
        myGm = new List<GameObject>();
    }

    void ZorlukSaniyesiAyarla()
    {
        if (GameMenager.zorluk == 1)
        {
            zorlukSaniyesi = 0.05f;
        }
        else if (GameMenager.zorluk == 2)
        {
            zorlukSaniyesi = Random.Range(0, 2.0f);
        }
        else if (GameMenager.zorluk == 3)
        {
            zorlukSaniyesi = Random.Range(1, 3.0f);
        }
        else if (GameMenager.zorluk == 4)
        {
            zorlukSaniyesi = Random.Range(2, 4.0f);
        }
        else if (GameMenager.zorluk == 5)
        {
            zorlukSaniyesi = Random.Range(3, 5.0f);
        }
    }

    private void HedefSec()
    {
        StartCoroutine(ZorlukBEklemesi());
    }
    IEnumerator ZorlukBEklemesi()
    {
        yield return new WaitForSeconds(zorlukSaniyesi / 2);
        gm = GameObject.Find("GameMenager").GetComponent<GameMenager>();
        myGm.Clear();
        foreach (GameObject engel in gm.kat_ekleme_noktasi)
        {
            // Only anchors that currently hold a child count as targets, and the target is that
            // first child rather than the anchor.
            if (engel != null && engel.transform.childCount > 0)
            {
                myGm.Add(engel);
            }
        }

        try
        {
            // If no anchor qualifies, Random.Range(0, 0) returns 0 and the list access throws; the
            // empty catch skips it, and the count check below stops all later searches.
            secilen_kule_index = Random.Range(0, myGm.Count);
            SecilenKule = (myGm[secilen_kule_index].transform.GetChild(0)).transform;
        }
        catch
        {

        }

        if (myGm.Count <= 0)
        {
            hedefvarmi = false;
        }
        yield return new WaitForSeconds(zorlukSaniyesi / 2);
        atesEtsinmi = true;
        hedefSecBool = true;
        time = 0.0f;
    }

    void FixedUpdate()
    {

        bool donduruldu = gameObject.GetComponent<DusmanKuesiniDondurEkKod>().donduruldumu;
        if (!donduruldu)
        {
            if (SecilenKule != null && detatimeKontrolu > 0.05)
            {
                silah = (gameObject.transform.GetChild(0)).gameObject;
                Vector3 difference = SecilenKule.transform.position - silah.transform.position;
                float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
                silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(rotationZ, Vector3.forward), Time.deltaTime * 40);
                detatimeKontrolu = 0;
                // Firing is checked inside the throttled aiming block, so a shot waits for both
                // the interval and the next aiming step.
                if (atesEtsinmi && time >= AtisSaniyesi)
                {
                    time = 0;
                    GameObject mermi = (GameObject)Resources.Load("dusman/mermiler/dusman_mermi_yesiliksir");
                    Ates(mermi, gameObject);
                }
            }
            // time also grows while disarmed, but ZorlukBEklemesi resets it, so the first shot
            // comes a full AtisSaniyesi after re-arming.
            time += Time.deltaTime;
            detatimeKontrolu += Time.deltaTime;

            if (SecilenKule == null && hedefvarmi && hedefSecBool)
            {
                hedefSecBool = false;

                atesEtsinmi = false;
                HedefSec();
            }
        }
    }

    private void Ates(GameObject mermi, GameObject ates_eden_Kule)
    {
        GameObject Mermi = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        // The projectile's DusmanMermiYesiliksir gets the same target transform, and Don then
        // turns it from identity to face that target. Don swallows any exception, which leaves the
        // identity rotation in place.
        Mermi.GetComponent<DusmanMermiYesiliksir>().hedef = SecilenKule;
        Don(SecilenKule, Mermi);
    }

    void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        try
        {
            Vector3 difference = donulecekNesne.transform.position - donecekNesne.transform.position;
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
        }
        catch (System.Exception)
        {
        }
    }
}
