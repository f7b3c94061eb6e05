/*
 * Controls a rocket-firing enemy weapon. FixedUpdate aims its barrel at a tower picked by
 * ZorlukBEklemesi and, every AtisSaniyesi, plays the body's firing animation and launches a
 * dusman_mermi_roket projectile. The coroutine waits half of a difficulty-based delay and chooses
 * a random occupied slot from GameMenager. It then waits the other half and sets atesEtsinmi and
 * hedefSecBool, so FixedUpdate may fire and later reselect. The Animator is cached in Start and
 * triggered on every shot. Everything pauses while DusmanKuesiniDondurEkKod reports donduruldumu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class SilahRoket : MonoBehaviour
{
    /// <summary>
    /// Minimum seconds between shots; checked only on aim steps.
    /// </summary>
    public float AtisSaniyesi;
    /// <summary>
    /// Object whose Animator receives the "atesle" trigger on each shot.
    /// </summary>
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
    /// Selection delay in seconds; stays 0.1 unless zorluk is 1 to 5.
    /// </summary>
    float zorlukSaniyesi = 0.1f;
    float time = 0;
    bool atesEtsinmi = false;

    void Start()
    {
        ZorlukSaniyesiAyarla();
        myGm = new List<GameObject>();
        // GovdeAnimasyonu must be assigned, or this throws; without an Animator on it, firing
        // throws later.
        m_Animator = GovdeAnimasyonu.GetComponent<Animator>();
    }
    /// <summary>
    /// Level 1 fixes the delay at 0.05; at level 4, a draw of 2.6 gives 1.3 s before the scan and
    /// 1.3 s before firing.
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
        yield return new WaitForSeconds(zorlukSaniyesi / 2f);

        gm = GameObject.Find("GameMenager").GetComponent<GameMenager>();

        myGm.Clear();
        // Candidates are non-null slots holding at least one child, whose first child is the
        // target.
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
            // An empty list yields index 0, the access throws, and the catch leaves SecilenKule
            // null.
            secilen_kule_index = Random.Range(0, myGm.Count);

            SecilenKule = myGm[secilen_kule_index].transform.GetChild(0).transform;
        }
        catch
        {

        }
        // hedefvarmi never returns to true, so selection stops for good.
        if (myGm.Count <= 0)
        {
            hedefvarmi = false;
        }
        // During this wait the barrel already tracks the new target while firing stays off.
        yield return new WaitForSeconds(zorlukSaniyesi / 2f);
        atesEtsinmi = true;
        hedefSecBool = true;
        time = 0;

    }
    void FixedUpdate()
    {
        // Read every step; while frozen, aiming, timers and reselection are all skipped.
        bool donduruldumu = gameObject.GetComponent<DusmanKuesiniDondurEkKod>().donduruldumu;
        if (!donduruldumu)
        {
            if (SecilenKule != null)
            {
                // Aiming and the fire check run only after more than 0.05 s has accumulated.
                if (detatimeKontrolu > 0.05)
                {
                    
                    silah = gameObject.transform.GetChild(0).gameObject;
                    Vector3 d = (SecilenKule.transform.position - silah.transform.position);
                    float rz = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
                    silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(rz, Vector3.forward), Time.deltaTime * 40.0f);
                    detatimeKontrolu = 0;
                    if (atesEtsinmi && time >= AtisSaniyesi)
                    {
                        time = 0 ;
                        // Triggers the body's firing animation on GovdeAnimasyonu's Animator in
                        // the same step the rocket is spawned.
                        m_Animator.ResetTrigger("atesle");
                        m_Animator.SetTrigger("atesle");
                        GameObject mermi = Resources.Load("dusman/mermiler/dusman_mermi_roket") as GameObject;
                        Ates(mermi, gameObject);
                        
                    }
                }
            }
            time += Time.deltaTime;

            detatimeKontrolu += Time.deltaTime;
            // A destroyed target reads as null and starts reselection; hedefSecBool goes false
            // first, so only one coroutine runs at a time.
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
        // Spawns at the barrel's first child, which serves as the muzzle.
        GameObject myMermi = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);


        // The loaded prefab must carry a DusmanMermiRoket component, which receives the current
        // target.
        myMermi.GetComponent<DusmanMermiRoket>().hedef = SecilenKule;
        Don(SecilenKule, myMermi);

        return;
    }
    /// <summary>
    /// Turns the object straight at the target without blending; exceptions are swallowed and leave
    /// it as spawned.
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
}
