/*
 * Drives an enemy turret. While its DusmanKuesiniDondurEkKod flag is off, each physics step turns
 * the first child toward a chosen tower. Once targeting is ready and AtisSaniyesi has elapsed, it
 * plays the "atesle" trigger and fires a dusman_mermi0 projectile from the first child's first
 * child. With no target, FixedUpdate starts ZorlukBEklemesi, which waits half a difficulty-based
 * delay, picks a random occupied slot from GameMenager.kat_ekleme_noktasi, waits the other half,
 * then re-enables firing. hedefSecBool keeps one search at a time, and hedefvarmi, never set back
 * to true here, stops searching once a search finds nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Silah0 : MonoBehaviour
{
    public float AtisSaniyesi = 0;

    public GameObject GovdeAnimasyonu;
    GameMenager gm;
    int secilen_kule_index;
    List<GameObject> myGm;
    Transform SecilenKule;
    GameObject silah;
    float detatimeKontrolu;
    float time;
    Animator m_Animator;
    bool hedefSecBool = true;
    bool atesEtsinmi;
    bool hedefvarmi = true;
    /// <summary>
    /// This fallback delay is kept when GameMenager.zorluk is outside 1 to 5.
    /// </summary>
    float zorlukSaniyesi = 0.1f;

    void Start()
    {
        ZorlukSaniyesiAyarla();
        myGm = new List<GameObject>();
        m_Animator = GovdeAnimasyonu.GetComponent<Animator>();
    }

    /// <summary>
    /// Picks the target-search delay once, from Start. Level 1 uses a fixed 0.05 s, and levels 2 to
    /// 5 a random value from level minus 2 to level seconds; for example, level 4 draws between 2
    /// and 4 s.
    /// </summary>
    void ZorlukSaniyesiAyarla()
    {
        if (GameMenager.zorluk == 1) {
            zorlukSaniyesi = 0.05f;
        } else
        if (GameMenager.zorluk == 2)
        {
            zorlukSaniyesi = Random.Range(0f, 2f);
        }else
        if (GameMenager.zorluk == 3)
        {
            zorlukSaniyesi = Random.Range(1f, 3f);
        }else
        if (GameMenager.zorluk == 4)
        {
            zorlukSaniyesi = Random.Range(2f, 4f);
        }else
        if (GameMenager.zorluk == 5)
        {
            zorlukSaniyesi = Random.Range(3f, 5f);
        }
       
    }

    void HedefSec() {
        StartCoroutine(ZorlukBEklemesi());

    }

    IEnumerator ZorlukBEklemesi(){
        yield return new WaitForSeconds(zorlukSaniyesi / 2);
        gm = GameObject.Find("GameMenager").GetComponent<GameMenager>();
        myGm.Clear();
        foreach (GameObject go in gm.kat_ekleme_noktasi)
        {
            if (go != null)
            {
                if (go.transform.childCount > 0)
                {
                    myGm.Add(go);
                }
            }
        }
        // With no occupied slots, Random.Range(0, 0) returns 0, myGm[0] throws and the catch
        // leaves SecilenKule unset; the count check below then marks that no target exists.
        try
        {
            secilen_kule_index = Random.Range(0, myGm.Count);
            SecilenKule = myGm[secilen_kule_index].transform.GetChild(0).transform;
        }
        catch (System.Exception)
        {
              
        }
        
        if (myGm.Count <= 0)
        {
            hedefvarmi = false;
        }
        yield return new WaitForSeconds(zorlukSaniyesi / 2);
        atesEtsinmi = true;
        hedefSecBool = true;
        time = 0;
    }


    void FixedUpdate()
    {
        // DusmanKuesiniDondurEkKod must be on the same object; while it reports frozen, neither
        // timer advances and no search starts.
        bool donduruldumu = gameObject.GetComponent<DusmanKuesiniDondurEkKod>().donduruldumu;

        if (!donduruldumu)
        {
            if (SecilenKule != null && detatimeKontrolu > 0.05)
            {
                silah = gameObject.transform.GetChild(0).gameObject;
                Vector3 direction = SecilenKule.transform.position - silah.transform.position;
                float angle = Mathf.Atan2(direction.y, direction.x) * 57.29578f;
                // The Lerp factor is deltaTime times 40, which is 0.8 at a 0.02 s step, so each
                // turn closes 80% of the remaining angle.
                silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 40.0f);
                detatimeKontrolu = 0;

                if (atesEtsinmi && time >= AtisSaniyesi)
                {
                    time = 0;
                    m_Animator.ResetTrigger("atesle");
                    m_Animator.SetTrigger("atesle");
                    GameObject mermi = (GameObject)Resources.Load("dusman/mermiler/dusman_mermi0");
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

    void Ates(GameObject mermi, GameObject ates_eden_Kule)
    {

        GameObject yuk = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        yuk.GetComponent<DusmanMermi0>().hedef = SecilenKule;

        Don(SecilenKule, yuk);
    }

    void Don(Transform donulecekNesne, GameObject donecekNesne)
    {

        try
        {
            Vector3 direction = donulecekNesne.transform.position - donecekNesne.transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * 57.29578f;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
        catch (System.Exception)
        {

        }
    }


}
