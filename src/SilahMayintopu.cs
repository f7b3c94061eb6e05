/*
 * Runs a mine-ball weapon from FixedUpdate. After a difficulty-based delay it selects a random
 * tower from GameMenager's occupied slots, swings the barrel toward it and fires every
 * AtisSaniyesi. Selection runs in ZorlukBEklemesi; hedefSecBool stops a second coroutine from
 * starting while one runs, and atesEtsinmi holds fire until that coroutine ends. Each shot spawns
 * the projectile, assigns its hedef and faces it at the target. It then spawns a muzzle effect
 * tilted toward a point 5 units above the target and parents it to the muzzle. All of it pauses
 * while DusmanKuesiniDondurEkKod reports donduruldumu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SilahMayintopu : MonoBehaviour
{
    /// <summary>
    /// Minimum seconds between shots, compared to time on aim steps only.
    /// </summary>
    public float AtisSaniyesi;
    public GameObject GovdeAnimasyonu;
    Animator m_Animator;
    GameMenager gm;
    int secilen_kule_index;
    Transform SecilenKule;
    List<GameObject> myGm;
    GameObject silah;
    private float detatimeKontrolu = 0;
    private bool hedefSecBool = true; // yeni bir hedef secmek lazim
    private bool hedefvarmi = true; // oyunda sahnede hedef kalmis mi
    /// <summary>
    /// Seconds of delay per selection; only levels 1 to 5 change the 0.1 default.
    /// </summary>
    float zorlukSaniyesi = 0.1f;
    float time = 0;
    bool atesEtsinmi = false;
    // Start is called before the first frame update
    void Start()
    {
        ZorlukSaniyesiAyarla();
        myGm = new List<GameObject>();

    }
    /// <summary>
    /// Level 5 draws from 3 to 5; a draw of 4.2 means 2.1 s before the scan and 2.1 s before firing
    /// may begin.
    /// </summary>
    void ZorlukSaniyesiAyarla()
    {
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
        // The scan happens after this first half, so towers built during it can still be picked.
        yield return new WaitForSeconds(zorlukSaniyesi / 2f);

        gm = GameObject.Find("GameMenager").GetComponent<GameMenager>();

        myGm.Clear();
        // Candidates are non-null slots holding at least one child; a slot's first child is the
        // tower.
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
            // An empty list makes Random.Range(0, 0) return 0, the index throws, and the empty
            // catch keeps SecilenKule null.
            secilen_kule_index = Random.Range(0, myGm.Count);

            SecilenKule = myGm[secilen_kule_index].transform.GetChild(0).transform;
        }
        catch
        {

        }
        // With nothing to target, hedefvarmi becomes false and no later step restarts selection.
        if (myGm.Count <= 0)
        {
            hedefvarmi = false;
        }
        // Firing is held off for the rest of the delay, while aiming already follows the new
        // target.
        yield return new WaitForSeconds(zorlukSaniyesi / 2f);
        atesEtsinmi = true;
        hedefSecBool = true;
        time = 0;

    }
    void FixedUpdate()
    {
        // Read each step; while frozen, aiming, timers and reselection all pause.
        bool donduruldumu = gameObject.GetComponent<DusmanKuesiniDondurEkKod>().donduruldumu;
        if (!donduruldumu)
        {
            if (SecilenKule != null)
            {
                // Aiming and the fire check run only after more than 0.05 s has accumulated since
                // the last aim.
                if (detatimeKontrolu > 0.05)
                {

                    silah = gameObject.transform.GetChild(0).gameObject;
                    // The aim point is the target's own position, with no height offset.
                    Vector3 d = new Vector3(SecilenKule.transform.position.x, SecilenKule.transform.position.y, SecilenKule.transform.position.z) - silah.transform.position;
                    float rz = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
                    // In FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s the Lerp
                    // covers 0.8 of the remaining turn.
                    silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(rz, Vector3.forward), Time.deltaTime * 40.0f);
                    detatimeKontrolu = 0;
                    if (atesEtsinmi && time >= AtisSaniyesi)
                    {
                        time = 0;
                        GameObject mermi = Resources.Load("dusman/mermiler/dusman_mermi_mayintopu") as GameObject;
                        Ates(mermi, gameObject);
                    }
                }
            }
            time += Time.deltaTime;

            detatimeKontrolu += Time.deltaTime;
            // Reselection starts once the target is destroyed, since a destroyed Transform
            // compares equal to null.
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
        GameObject AtesEdenKule = gameObject;

        GameObject myMermi = Instantiate(mermi, AtesEdenKule.transform.GetChild(0).GetChild(0).position, Quaternion.identity);


        // The loaded prefab must carry a DusmanMermiMayintopu component, which receives the target
        // transform.
        myMermi.GetComponent<DusmanMermiMayintopu>().hedef = SecilenKule;

        Don(SecilenKule, myMermi);
        GameObject namluEfekti = Resources.Load("dusman/patlama/topagzi") as GameObject;
        GameObject myNamluEfekti = Instantiate(namluEfekti, AtesEdenKule.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        DonNamluEfegi(SecilenKule, myNamluEfekti);
        // Parenting after the rotation keeps the effect on the muzzle, so it moves and turns with
        // the barrel.
        myNamluEfekti.transform.parent = AtesEdenKule.transform.GetChild(0).transform.GetChild(0).transform;
        return;
    }
    /// <summary>
    /// Sets the rotation straight toward the target without blending; exceptions are swallowed and
    /// leave the rotation unchanged.
    /// </summary>
    private void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        try
        {
            Vector3 d = (donulecekNesne.transform.position - donecekNesne.transform.position);
            float rz = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;

            donecekNesne.transform.rotation = Quaternion.AngleAxis(rz, Vector3.forward);
        }
        catch (System.Exception)
        {


        }

        return;
    }
    /// <summary>
    /// Aims 5 units above the target. With the target at (3, 0) and the muzzle at (0, 0), d is (3,
    /// 5) and rz is about 59 degrees.
    /// </summary>
    private void DonNamluEfegi(Transform donulecekNesne, GameObject donecekNesne)
    {
        try
        {
            Vector3 d = (new Vector3(donulecekNesne.transform.position.x, donulecekNesne.transform.position.y+5, donulecekNesne.transform.position.z) - donecekNesne.transform.position);
            float rz = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;

            donecekNesne.transform.rotation = Quaternion.AngleAxis(rz, Vector3.forward);
        }
        catch (System.Exception)
        {


        }

        return;
    }
}
