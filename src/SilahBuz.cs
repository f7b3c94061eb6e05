/*
 * Runs an enemy ice weapon that targets a random kat_ekleme_noktasi entry's first child and fires
 * ice projectiles at it. FixedUpdate is skipped entirely while donduruldumu is set. Otherwise it
 * turns the barrel toward SecilenKule, fires through Ates with a body animation trigger when the
 * timer allows, and starts ZorlukBEklemesi when no target is held. The coroutine fills myGm with
 * entries that have children and picks one between two halves of a difficulty delay. It then
 * re-enables firing and searching.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SilahBuz : MonoBehaviour
{
    public float AtisSaniyesi;
    public GameObject GovdeAnimasyonu;
    private Animator m_Animator;
    GameMenager gm;
    int secilen_kule_index;
    Transform SecilenKule;
    List<GameObject> myGm;
    GameObject silah;
    float detatimeKontrolu;
    float time;
    bool atesEtsinmi;
    bool hedefSecBool = true;
    bool hedefvarmi = true;
    float zorlukSaniyesi = 0.1f;
    //zorluk değişkenleri
    void Start()
    {
        ZorlukSaniyesiAyarla();
        myGm = new List<GameObject>();
        // GovdeAnimasyonu must be assigned, or Start throws here; a missing Animator only throws
        // later, when firing.
        m_Animator = GovdeAnimasyonu.GetComponent<Animator>();
    }
    void ZorlukSaniyesiAyarla()
    {
        // Runs once from Start, so each instance keeps one delay; e.g. level 5 fixes it somewhere
        // from 3 to 5 s, inclusive.
        if (GameMenager.zorluk == 1)
        {
            zorlukSaniyesi = 0.05f;
        }
        else if (GameMenager.zorluk == 2)
        {
            zorlukSaniyesi = Random.Range(0f, 2f);
        }
        else if (GameMenager.zorluk == 3)
        {
            zorlukSaniyesi = Random.Range(1f, 3f);
        }
        else if (GameMenager.zorluk == 4)
        {
            zorlukSaniyesi = Random.Range(2f, 4f);
        }
        else if (GameMenager.zorluk == 5)
        {
            zorlukSaniyesi = Random.Range(3f, 5f);
        }
    }
    void HedefSec()
    {
        StartCoroutine(ZorlukBEklemesi());
    }
    IEnumerator ZorlukBEklemesi()
    {
        yield return new WaitForSeconds(zorlukSaniyesi / 2);
        gm = GameObject.Find("GameMenager").GetComponent<GameMenager>();
        // myGm is rebuilt on each search, skipping null or destroyed entries and entries with no
        // children.
        myGm.Clear();
        foreach (var item in gm.kat_ekleme_noktasi)
        {
            if (item != null)
            {
                if (item.transform.childCount > 0)
                {
                    myGm.Add(item);
                }
            }
        }
        try
        {
            secilen_kule_index = Random.Range(0, myGm.Count);
            SecilenKule = myGm[secilen_kule_index].transform.GetChild(0).transform;
        }
        catch
        {

        }
        if (myGm.Count <= 0)
        {
            // Once false, nothing in this class sets it true again, so an empty search ends this
            // weapon's searching.
            hedefvarmi = false;
        }

        yield return new WaitForSeconds(zorlukSaniyesi / 2);
        atesEtsinmi = true;
        hedefSecBool = true;
        time = 0;
    }
    void FixedUpdate()
    {
        bool durbakiyim = gameObject.GetComponent<DusmanKuesiniDondurEkKod>().donduruldumu;
        //dondurme kodu mermiyi fırlatmadan önce bakar
        if (durbakiyim == false)
        {
            if (SecilenKule != null && detatimeKontrolu > 0.05)
            {
                //SİLAH DÖNME BLOĞU BAŞLANGIÇ
                silah = gameObject.transform.GetChild(0).gameObject;
                var diff = SecilenKule.transform.position - silah.transform.position;
                float aci = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(aci, Vector3.forward), Time.deltaTime * 40f);
                detatimeKontrolu = 0;
                //SİLAH DÖNME BLOĞU SONU
                if (atesEtsinmi && time >= AtisSaniyesi)
                {
                    time = 0;
                    // Resetting before setting drops any trigger still pending, so each shot sets
                    // the body animation trigger fresh.
                    m_Animator.ResetTrigger("atesle");
                    m_Animator.SetTrigger("atesle");
                    GameObject mermi = (GameObject)Resources.Load("dusman/mermiler/dusman_mermi_buz");
                    Ates(mermi, gameObject);
                }
            }
            time += Time.deltaTime;
            detatimeKontrolu += Time.deltaTime;
            if (SecilenKule == null && hedefvarmi && hedefSecBool == true)
            {
                // Stops the next steps from launching a second coroutine; atesEtsinmi stays false
                // until the new target is ready.
                hedefSecBool = false;
                atesEtsinmi = false;
                HedefSec();
            }
        }
    }
    void Ates(GameObject mermi, GameObject ates_eden_Kule)//fırlatılan mermiyi koda atıyoruz
    {
        // Created at the barrel's first child with no rotation, then given the target before Don
        // turns it.
        GameObject ins_mermi = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        ins_mermi.GetComponent<DusmanMermiBuz>().hedef = SecilenKule;
        Don(SecilenKule, ins_mermi);
    }
    void Don(Transform donulecekNesne, GameObject donecekNesne)//mermilerin doğru şekilde dönme durumu!
    {
        try
        {
            var diff = donulecekNesne.transform.position - donecekNesne.transform.position;
            float aci = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(aci, Vector3.forward);
        }
        catch
        {


        }

    }
}
