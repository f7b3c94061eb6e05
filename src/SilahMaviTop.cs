/*
 * FixedUpdate runs the firing loop. When no target is held, it starts ZorlukBEklemesi, which waits
 * half the difficulty delay, picks a random occupied slot from GameMenager, waits the other half
 * and then re-enables firing. The barrel and the muzzle effect both aim at a point 2 units above
 * the target, while Don faces the projectile straight at the target. Each shot loads its prefabs
 * from Resources, spawns them at the muzzle and hands the projectile its target. Nothing runs
 * while DusmanKuesiniDondurEkKod reports donduruldumu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy weapon that fires a blue projectile and spawns a grey muzzle effect turned toward the
/// target tower chosen after the difficulty delay.
/// </summary>
public class SilahMaviTop : MonoBehaviour
{
    /// <summary>
    /// Minimum seconds between shots; checked only on aim steps.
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
    /// Delay of one target selection in seconds; levels outside 1 to 5 keep 0.1.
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
    /// At level 2, Random.Range(0f, 2f) might give 0.6, meaning 0.3 s before the scan and 0.3 s
    /// before firing resumes; level 1 always gives 0.05.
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

        // The manager is found by object name on each selection; if the lookup throws, the
        // coroutine stops with hedefSecBool still false.
        gm = GameObject.Find("GameMenager").GetComponent<GameMenager>();

        myGm.Clear();
        // Each non-null slot with at least one child is a candidate, and its first child becomes
        // the target transform.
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
            // An empty candidate list makes index 0 fail; the catch swallows that and leaves
            // SecilenKule null.
            secilen_kule_index = Random.Range(0, myGm.Count);

            SecilenKule = myGm[secilen_kule_index].transform.GetChild(0).transform;
        }
        catch
        {

        }
        // After this, hedefvarmi is never set back to true, so the weapon stops looking for
        // targets.
        if (myGm.Count <= 0)
        {
            hedefvarmi = false;
        }
        // The target is already set, but firing waits for this second half, giving the barrel time
        // to swing round.
        yield return new WaitForSeconds(zorlukSaniyesi / 2f);
        atesEtsinmi = true;
        hedefSecBool = true;
        time = 0;

    }
    void FixedUpdate()
    {
        // Read every physics step. While frozen, the timers stop too, so time does not build up
        // toward the next shot.
        bool donduruldumu = gameObject.GetComponent<DusmanKuesiniDondurEkKod>().donduruldumu;
        if (!donduruldumu)
        {
            if (SecilenKule != null)
            {
                // Aiming and the fire check run only on steps after more than 0.05 s has
                // accumulated.
                if (detatimeKontrolu > 0.05)
                {
                    
                    silah = gameObject.transform.GetChild(0).gameObject;
                    // Aims 2 units above the target's position. With the target at (4, 0) and the
                    // barrel at (0, 0), d is (4, 2) and rz is about 26.6 degrees.
                    Vector3 d = new Vector3(SecilenKule.transform.position.x, SecilenKule.transform.position.y + 2, SecilenKule.transform.position.z) - silah.transform.position;
                    float rz = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
                    silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(rz, Vector3.forward), Time.deltaTime * 40.0f);
                    detatimeKontrolu = 0;
                    // This check runs only on aim steps, so a shot can come up to one aim step
                    // later than AtisSaniyesi.
                    if (atesEtsinmi && time >= AtisSaniyesi)
                    {
                        time = 0;
                        GameObject mermi = Resources.Load("dusman/mermiler/dusman_mermi_mavitop") as GameObject;
                        Ates(mermi, gameObject);
                    }
                }
            }
            time += Time.deltaTime;

            detatimeKontrolu += Time.deltaTime;
            // Clearing hedefSecBool first keeps later steps from starting a second selection
            // coroutine while this one waits.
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

        // The barrel's first child serves as the muzzle for both the projectile and the effect.
        GameObject myMermi = Instantiate(mermi, AtesEdenKule.transform.GetChild(0).GetChild(0).position, Quaternion.identity);


        myMermi.GetComponent<DusmanMermiMavitop>().hedef = SecilenKule;

        Don(SecilenKule, myMermi);

        // The grey muzzle effect has no parent, so it stays where it spawned while the barrel
        // turns.
        GameObject namluEfekti = Resources.Load("dusman/patlama/topagzi_gri") as GameObject;
        GameObject myNamluEfekti = Instantiate(namluEfekti, AtesEdenKule.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        DonNamluEfegi(SecilenKule, myNamluEfekti);

        return;
    }
    /// <summary>
    /// Faces the object straight at the target, with no offset and no blending; an exception leaves
    /// its rotation as spawned.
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
    /// Works like Don but aims 2 units above the target, matching the barrel's aim point.
    /// </summary>
    private void DonNamluEfegi(Transform donulecekNesne, GameObject donecekNesne)
    {
        try
        {
            Vector3 d = (new Vector3(donulecekNesne.transform.position.x, donulecekNesne.transform.position.y + 2, donulecekNesne.transform.position.z) - donecekNesne.transform.position);
            float rz = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;

            donecekNesne.transform.rotation = Quaternion.AngleAxis(rz, Vector3.forward);
        }
        catch (System.Exception)
        {


        }

        return;
    }
}
