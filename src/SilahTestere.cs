/*
 * Enemy weapon that picks an occupied floor anchor, turns toward it and fires a sawblade
 * projectile at a fixed interval. While DusmanKuesiniDondurEkKod on the same object does not
 * report it frozen, FixedUpdate aims and fires at SecilenKule. When that target is gone, it clears
 * atesEtsinmi and starts ZorlukBEklemesi, which waits, chooses a new target and re-arms firing.
 * hedefSecBool keeps more than one search from running at once, and hedefvarmi ends searching for
 * good once a search finds nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SilahTestere : MonoBehaviour
{
    public GameObject GovdeAnimasyonu;
    public GameObject MermiAnimasyonu;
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
        m_Animator = GovdeAnimasyonu.GetComponent<Animator>();
    }

    /// <summary>
    /// Difficulty sets the delay around each target choice. Level 1 gives 0.05 s, levels 2 to 5
    /// give a random float in a two-second window (for example 1 to 3 s for level 3), and any other
    /// level keeps 0.1 s.
    /// </summary>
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
        // The delay is split in two: with 2 s, the target is chosen after 1 s and firing is
        // re-armed 1 s later.
        yield return new WaitForSeconds(zorlukSaniyesi / 2);
        gm = GameObject.Find("GameMenager").GetComponent<GameMenager>();
        myGm.Clear();
        foreach (GameObject engel in gm.kat_ekleme_noktasi)
        {
            if (engel != null && engel.transform.childCount > 0)
            {
                myGm.Add(engel);
            }
        }

        try
        {
            // With an empty list, Range(0, 0) returns 0 and indexing throws; the catch leaves
            // SecilenKule unchanged, and the count check below then stops later searches.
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
            // With the default 0.02 s fixed step, the counter passes 0.05 only on every third
            // step, so aiming and the firing check run on those steps alone.
            if (SecilenKule != null && detatimeKontrolu > 0.05)
            {
                silah = (gameObject.transform.GetChild(0)).gameObject;
                Vector3 difference = SecilenKule.transform.position - silah.transform.position;
                float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
                // In FixedUpdate, Time.deltaTime gives the fixed step, so with 0.02 s the blend
                // factor is 0.8 and the weapon covers most of the remaining turn each time.
                silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(rotationZ, Vector3.forward), Time.deltaTime * 40);
                detatimeKontrolu = 0;
                if (atesEtsinmi && time >= AtisSaniyesi)
                {
                    time = 0;
                    m_Animator.ResetTrigger("start");
                    m_Animator.SetTrigger("start");
                    MermiAnimasyonu.GetComponent<Animator>().ResetTrigger("start");
                    MermiAnimasyonu.GetComponent<Animator>().SetTrigger("start");
                    GameObject mermi = (GameObject)Resources.Load("dusman/mermiler/dusman_mermi_testere");
                    Ates(mermi, gameObject);
                }
            }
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
        Mermi.GetComponent<DusmanMermiTestere>().hedef = SecilenKule;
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
