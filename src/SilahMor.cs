/*
 * Controls an enemy weapon that aims its barrel at a randomly chosen tower and fires
 * dusman_mermi_mor projectiles at it. FixedUpdate starts ZorlukBEklemesi whenever no target is
 * held. The coroutine picks an occupied slot from GameMenager between two halves of a difficulty
 * delay, then sets the flags that let FixedUpdate fire again. Ates spawns the projectile at the
 * muzzle, passes it the target and turns it toward the target with Don. The whole loop pauses
 * while DusmanKuesiniDondurEkKod reports donduruldumu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SilahMor : MonoBehaviour
{
    /// <summary>
    /// Minimum seconds between shots.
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
    /// Full selection delay, halved on each side of the scan; stays 0.1 for levels outside 1 to 5.
    /// </summary>
    float zorlukSaniyesi = 0.1f;
    float time = 0;
    bool atesEtsinmi = false;
    void Start()
    {
        ZorlukSaniyesiAyarla();
        myGm = new List<GameObject>();

    }
    /// <summary>
    /// At level 4, a draw of 3.0 gives 1.5 s before the scan and 1.5 s before firing.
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
        // Only non-null, occupied slots are kept; the tower is each slot's first child.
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
            // With no candidates, index 0 throws and the empty catch leaves SecilenKule null.
            secilen_kule_index = Random.Range(0, myGm.Count);

            SecilenKule = myGm[secilen_kule_index].transform.GetChild(0).transform;
        }
        catch
        {

        }
        // hedefvarmi is never set to true again, which ends target selection for this weapon.
        if (myGm.Count <= 0)
        {
            hedefvarmi = false;
        }
        // Aiming starts at once on the new target, but shots wait for this second half.
        yield return new WaitForSeconds(zorlukSaniyesi / 2f);
        atesEtsinmi = true;
        hedefSecBool = true;
        time = 0;

    }
    void FixedUpdate()
    {
        bool donduruldumu = gameObject.GetComponent<DusmanKuesiniDondurEkKod>().donduruldumu;
        if (!donduruldumu)
        {
            if (SecilenKule != null)
            {
                // Aiming and the fire check happen only after more than 0.05 s has built up since
                // the last aim.
                if (detatimeKontrolu > 0.05)
                {

                    silah = gameObject.transform.GetChild(0).gameObject;
                    Vector3 d = (SecilenKule.transform.position - silah.transform.position);
                    float rz = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
                    silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(rz, Vector3.forward), Time.deltaTime * 40.0f);
                    detatimeKontrolu = 0;
                    // time also runs while no target is held, but the coroutine resets it to 0
                    // when it ends, so the first shot comes at least AtisSaniyesi after selection.
                    if (atesEtsinmi && time >= AtisSaniyesi)
                    {
                        time = 0;
                        GameObject mermi = Resources.Load("dusman/mermiler/dusman_mermi_mor") as GameObject;
                        Ates(mermi, gameObject);

                    }
                }
            }
            time += Time.deltaTime;

            detatimeKontrolu += Time.deltaTime;
            // A destroyed target reads as null and starts a new selection; clearing hedefSecBool
            // blocks a second coroutine in the meantime.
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
        // Spawns at the barrel's first child, the muzzle, with no rotation until Don sets it.
        GameObject myMermi = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);


        myMermi.GetComponent<DusmanMermiMor>().hedef = SecilenKule;
        Don(SecilenKule, myMermi);

        return;
    }
    /// <summary>
    /// Faces the object straight at the target in one step; exceptions are swallowed.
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
