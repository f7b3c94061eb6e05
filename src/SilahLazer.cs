/*
 * Drives an enemy laser weapon in a 2D scene. It picks a random occupied build slot from the
 * scene's GameMenager, turns its barrel toward the tower standing there and fires laser
 * projectiles at it at a fixed interval. FixedUpdate runs the loop and starts the selection
 * coroutine whenever no target is held. The coroutine hands control back through the hedefSecBool
 * and atesEtsinmi flags after a difficulty-dependent delay. Nothing runs while the
 * DusmanKuesiniDondurEkKod component on the same object reports donduruldumu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SilahLazer : MonoBehaviour
{
    /// <summary>
    /// Minimum seconds between shots, compared against time on each aim step.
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
    /// Total delay of one target selection, split into two halves by ZorlukBEklemesi; stays 0.1
    /// unless zorluk is 1 to 5.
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
    /// Picks the selection delay from the static difficulty level. At level 3, Random.Range(1f, 3f)
    /// might give 2.0, so the weapon waits 1.0 s before scanning and 1.0 s more before it may fire.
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
        
        // The manager is looked up by object name on every selection; without an object of that
        // name this throws, the coroutine ends, and the flags are never restored.
        gm = GameObject.Find("GameMenager").GetComponent<GameMenager>();

        myGm.Clear();
        // Only non-null slots that already hold a child count as targets; the target is that
        // slot's first child.
        foreach (var item in gm.kat_ekleme_noktasi)
        {
            if(item!=null)
            {
                if(item.transform.childCount > 0)
                {
                    myGm.Add(item);
                }
            }
        }
        try
        {
            // With an empty list, Random.Range(0, 0) returns 0 and the index throws; the empty
            // catch swallows it and SecilenKule stays null.
            secilen_kule_index = Random.Range(0, myGm.Count);

            SecilenKule = myGm[secilen_kule_index].transform.GetChild(0).transform;
        }
        catch
        {

        }
        // Once no slot is occupied, hedefvarmi stays false, so FixedUpdate never starts another
        // selection.
        if(myGm.Count <=0)
        {
            hedefvarmi = false;
        }
            // SecilenKule is already set, so the barrel turns toward the new target during this
            // second half, but firing stays off until it ends.
            yield return new WaitForSeconds(zorlukSaniyesi / 2f);
            atesEtsinmi = true;
            hedefSecBool = true;
            time = 0;
        
    }
    void FixedUpdate()
    {
        // Fetched every physics step; frozen steps skip aiming, timers and target selection alike.
        bool donduruldumu = gameObject.GetComponent<DusmanKuesiniDondurEkKod>().donduruldumu;
        if(!donduruldumu)
        {
            if (SecilenKule != null)
            {
                // Aiming and the fire check run only after more than 0.05 s has built up, which is
                // every third step at a 0.02 s fixed step.
                if (detatimeKontrolu > 0.05)
                {

                    silah = gameObject.transform.GetChild(0).gameObject;
                    Vector3 d = (SecilenKule.transform.position - silah.transform.position);
                    float rz = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
                    // In FixedUpdate, Time.deltaTime is the fixed step. At 0.02 s the blend factor
                    // is 0.8, so the barrel covers most of the remaining angle on each aim step.
                    silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(rz, Vector3.forward), Time.deltaTime * 40.0f);
                    detatimeKontrolu = 0;
                    if (atesEtsinmi && time >= AtisSaniyesi)
                    {
                        time = 0;
                        GameObject mermi = Resources.Load("dusman/mermiler/dusman_mermi_laser") as GameObject;
                        Ates(mermi, gameObject);

                    }
                }
            }
            time += Time.deltaTime;

            detatimeKontrolu += Time.deltaTime;
            // A destroyed target compares equal to null in Unity, which triggers a new selection.
            // Clearing hedefSecBool stops later steps from starting a second coroutine while this
            // one runs.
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
        // The projectile appears at the barrel's first child, which serves as the muzzle.
        GameObject myMermi = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        
        
        myMermi.GetComponent<DusmanMermiLazer>().hedef = SecilenKule;
        Don(SecilenKule, myMermi);
        return;
    }
    /// <summary>
    /// Sets the rotation at once, without blending; any exception leaves the object as spawned.
    /// </summary>
    private void Don(Transform donulecekNesne,GameObject donecekNesne)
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
