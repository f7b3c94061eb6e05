/*
 * Runs an auto-firing turret that picks a random non-null entry from GameMenager's
 * dusman_kat_ekleme_noktasi, aims at that entry's first child and shoots at it. Start builds the
 * list through Dusman_Don, which starts the firing coroutine the first time a target exists.
 * FixedUpdate turns the barrel and keeps re-selecting while no target is held. The coroutine fires
 * every AtisSaniyesi seconds, re-targets when the target is gone, and clears both loop flags when
 * the last selection found no entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BenSilah1_yedek : MonoBehaviour
{
    public float AtisSaniyesi;
    public GameObject GovdeAnimasyonu;
    private Animator m_Animator;

    private GameMenager gm;
    private int secilen_kule_index;
    private Transform SecilenKule;
    private List<GameObject> myGm;
    private GameObject silah;

    float detatimeKontrolu;
    bool atis_dongusu=true;
    bool hedefvarmi = true;
    void Start()
    {
        myGm = new List<GameObject>();
        m_Animator = GovdeAnimasyonu.GetComponent<Animator>();
        Dusmana_Don();
    }

    void Dusmana_Don()
    {
        HedefSec();

        // The firing loop starts once, with the first target; child 0 is the barrel that turns.
        if (myGm.Count > 0 && SecilenKule != null && silah == null)
        {
            silah = gameObject.transform.GetChild(0).gameObject;
            StartCoroutine(AtesTekrarDeneme());
        }
    }

    void HedefSec()
    {
        // The manager is looked up by name on every selection, so each pick sees entries added or
        // destroyed since the last one; destroyed entries compare equal to null in Unity and are
        // left out.
        gm = GameObject.Find("GameMenager").GetComponent<GameMenager>();
        myGm.Clear();
        foreach (var kat in gm.dusman_kat_ekleme_noktasi)
        {
            if (kat != null)
            {
                myGm.Add(kat);
            }
        }
        if (myGm.Count == 0)
        {
            SecilenKule = null;
            return;
        }
        secilen_kule_index = Random.Range(0, myGm.Count);
        SecilenKule = myGm[secilen_kule_index].transform.GetChild(0).transform;
    }


    private void FixedUpdate()
    {
        if (SecilenKule != null && detatimeKontrolu > 0.05)
        {
            Vector3 direction = SecilenKule.transform.position - silah.transform.position;
            float sonuc = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            // The Lerp factor is deltaTime * 40; with a 0.02 s step that is 0.8, so each aiming
            // pass closes 80% of the remaining angle instead of snapping.
            silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(sonuc, Vector3.forward), Time.deltaTime * 40);
            detatimeKontrolu = 0;
        }
        detatimeKontrolu += Time.deltaTime;

        // A destroyed target also compares equal to null, so this keeps re-selecting until the
        // coroutine clears hedefvarmi.
        if(SecilenKule==null && hedefvarmi == true)
        {
            Dusmana_Don();
        }
        
    }

    IEnumerator AtesTekrarDeneme()
    {
        while (atis_dongusu)
        {
            yield return new WaitForSeconds(AtisSaniyesi);

            if (SecilenKule != null)
            {
                m_Animator.ResetTrigger("atesle");
                m_Animator.SetTrigger("atesle");
                var mermi = (GameObject)Resources.Load("mermiler/mermi0");
                Ates(mermi, gameObject);
            }
            else if(myGm.Count>0)
            {
                // myGm still holds the previous selection; if that had entries, pick again rather
                // than stopping.
                Dusmana_Don();
            }
            else
            {
                atis_dongusu = false;
                hedefvarmi = false;
            }
        }
    }

    void Ates(GameObject mermi, GameObject ates_eden_Kule)
    {

        GameObject kule = gameObject;
        // The bullet spawns at the barrel's first child, is given the current target and parented
        // to that point, and Don then turns it to face the target.
        var ates = Instantiate(mermi, kule.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        ates.GetComponent<BenMermi0>().hedef = SecilenKule;
        ates.transform.parent = kule.transform.GetChild(0).transform.GetChild(0).transform;

        Don(SecilenKule, ates);

    }

    void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        try
        {
            Vector3 direction = donulecekNesne.transform.position - donecekNesne.transform.position;
            float sonuc = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(sonuc, Vector3.forward);
        }
        catch (System.Exception)
        {

        }

    }
}
