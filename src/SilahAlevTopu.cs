/*
 * Runs an enemy weapon that aims at a random kat_ekleme_noktasi entry's first child and fires
 * flame-ball projectiles at it. FixedUpdate drives everything while the object's donduruldumu flag
 * is off. It turns the barrel toward SecilenKule, fires when the shot timer allows, and starts the
 * ZorlukBEklemesi coroutine when no target is held. The coroutine picks the target between two
 * halves of a difficulty delay and then re-arms firing. Ates spawns the projectile, hands it the
 * target and faces it there through Don.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SilahAlevTopu : MonoBehaviour
{
    public float AtisSaniyesi;
    public GameObject GovdeAnimasyonu;
    private Animator m_Animator;
    GameMenager gm;
    int secilen_kule_index;
    Transform SecilenKule;
    List<GameObject> myGm;
    GameObject silah;
    /// <summary>
    /// Time since the last aim step; the aim-and-fire block runs only after this passes 0.05 and
    /// then zeroes it, so with 0.02 s steps it runs every third step.
    /// </summary>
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
    }
    void ZorlukSaniyesiAyarla()
    {
        // Chosen once in Start; float Random.Range includes both ends, so level 2 fixes a delay
        // anywhere from 0 to 2 s for this instance.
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
            // Integer Random.Range excludes the top, so 3 candidates give index 0, 1 or 2; with
            // none it returns 0, myGm[0] throws, the catch swallows it and SecilenKule stays null.
            secilen_kule_index = Random.Range(0, myGm.Count);
            SecilenKule = myGm[secilen_kule_index].transform.GetChild(0).transform;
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
                // Time.deltaTime here is the fixed step, so with 0.02 * 40 = 0.8 each aim step
                // closes 80% of the remaining angle.
                silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(aci, Vector3.forward), Time.deltaTime * 40f);
                detatimeKontrolu = 0;
                //SİLAH DÖNME BLOĞU SONU
                if (atesEtsinmi && time >= AtisSaniyesi)
                {
                    time = 0;
                    GameObject mermi = (GameObject)Resources.Load("dusman/mermiler/dusman_mermi_alevtopu");
                    Ates(mermi, gameObject);
                }
            }
            time += Time.deltaTime;
            detatimeKontrolu += Time.deltaTime;
            if (SecilenKule == null && hedefvarmi && hedefSecBool == true)
            {
                hedefSecBool = false;
                atesEtsinmi = false;
                HedefSec();
            }
        }
    }
    void Ates(GameObject mermi, GameObject ates_eden_Kule)//fırlatılan mermiyi koda atıyoruz
    {
        GameObject ins_mermi = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        ins_mermi.GetComponent<DusmanMermiAlevtopu>().hedef = SecilenKule;
        Don(SecilenKule, ins_mermi);
    }
    void Don(Transform donulecekNesne, GameObject donecekNesne)//mermilerin doğru şekilde dönme durumu!
    {
        try
        {
            // Angle about Z from the x axis, e.g. diff (1, 1) gives 45 degrees; an exception here
            // is swallowed and the projectile keeps its identity rotation.
            var diff = donulecekNesne.transform.position - donecekNesne.transform.position;
            float aci = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(aci, Vector3.forward);
        }
        catch
        {


        }

    }
}
