/*
 * A mortar-style tower uses the same touch-driven selection as the other weapons to choose an
 * enemy, then aims its barrel and fires a mine-ball projectile every AtisSaniyesi seconds. Each
 * shot also spawns a muzzle blast effect. The blast is aimed five units above the target and
 * parented to the muzzle so it moves with the barrel. Bonus handling through GameMenager and
 * PlayerPrefs runs when the tower is touched while a bonus index is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class BenSilahMayintopu : MonoBehaviour
{

    /// <summary>
    /// Interval between shots in seconds, checked only on the 0.05 s aiming passes.
    /// </summary>
    public float AtisSaniyesi;
    public GameObject GovdeAnimasyonu;
    private Animator m_Animator;

    private GameMenager gm;
    private int secilen_kule_index;
    /// <summary>
    /// Target transform. While it is null, FixedUpdate only accumulates time.
    /// </summary>
    private Transform SecilenKule;

    private List<GameObject> myGm;

    private GameObject silah;
    /// <summary>
    /// Elapsed time since the last aiming pass.
    /// </summary>
    private float detatimeKontrolu;
    /// <summary>
    /// Elapsed time since the last shot. It is reset when firing and when the first target is
    /// picked.
    /// </summary>
    private float time;

    /// <summary>
    /// Selection flag shared by the touch handlers. It gates enemy picking.
    /// </summary>
    private bool buKuleSecildimi = false;
    private GameObject aktifresmi;
    RaycastHit2D hit;
    private bool atis_dongusu = true;
    private bool hedefvarmi = true;
    // Use this for initialization

    void Start()
    {
        myGm = new List<GameObject>();
    }

    void FixedUpdate()
    {

        // Aiming runs only with a target and after more than 0.05 s since the last pass.
        if (SecilenKule != null && detatimeKontrolu > 0.05f)
        {
            silah = gameObject.transform.GetChild(0).gameObject;
            // Builds a copy of the target position, giving the same vector as using the position
            // directly.
            Vector3 diff = new Vector3(SecilenKule.transform.position.x, SecilenKule.transform.position.y, SecilenKule.transform.position.z) - silah.transform.position;
            float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            // Each pass moves the barrel a factor of deltaTime * 40 toward the target angle, which
            // is 0.8 for a 0.02 s step.
            silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 40 );
            detatimeKontrolu=0;

            if (time >= AtisSaniyesi)
            {
                time = 0;

                // The mine-ball prefab is loaded from Resources for every shot.
                GameObject mermi = (GameObject)Resources.Load("mermiler/mermi_mayintopu");
                Ates(mermi, gameObject);
            }
           

        }

        // Timers advance every fixed step.
        time += Time.deltaTime;
        detatimeKontrolu += Time.deltaTime;
    }

    
    void Update()
    {

        // Input is read only while this flag is true.
        if (GameManagerButons.isPause)
        {
            if (Input.GetMouseButtonDown(0))
            {
            }
            if (Input.touchCount > 0)
            {
                // Only the first touch is used.
                Touch myTouch = Input.touches[0];
                if (myTouch.phase == TouchPhase.Began)
                {
                    
                    // The tower check runs before the enemy check so the enemy check sees the
                    // updated selection flag.
                    RaykestBul();
                    KulelerTiklandi();
                    HedefKulereTiklandimi();
                }
                else if (myTouch.phase == TouchPhase.Moved)
                {
                    // A finger moving across the tower selects it. Continuing onto an enemy then
                    // sets the target.
                    RaykestBul();
                    ParmakDolasiyor();
                    HedefKulereTiklandimi();
                }
                else if (myTouch.phase == TouchPhase.Ended)
                {

                }
                else if (myTouch.phase == TouchPhase.Stationary)
                {

                }
            }
        }


    }
    private void RaykestBul()
    {
        // A point query at the pointer's world position that returns the collider under it.
        hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0);
    }

    private void ParmakDolasiyor()
    {
        if (hit)
        {

            // The tower's collider is on the grandparent of this object.
            if (hit.transform.gameObject.transform.GetInstanceID() == transform.gameObject.transform.parent.parent.GetInstanceID())
            {
                buKuleSecildimi = true;
                ArkaPlanAktif();
            }
        }
    }
    private void HedefKulereTiklandimi()
    {
        if (hit)
        {
            // Requires both the Dusman tag and a prior selection.
            if (hit.transform.gameObject.transform.tag == "Dusman" && buKuleSecildimi)
            {
                if (SecilenKule != null)
                {
                    // Re-touching the current target only deselects. A different enemy becomes the
                    // target with the timer left running.
                    if (hit.transform.gameObject.transform.transform.GetInstanceID() != SecilenKule.GetInstanceID())
                    {
                        DusmaniSec(hit.transform.gameObject);

                    }
                    else
                    {
                        buKuleSecildimi = false;
                        ArkaPlanPasif();
                    }
                }
                else
                {
                    // The first target resets the shot timer.
                    time = 0;
                    DusmaniSec(hit.transform.gameObject);


                }

                // Plays basla on the enemy's child index 1, which must have an Animator.
                hit.transform.GetChild(1).GetComponent<Animator>().ResetTrigger("basla");
                hit.transform.GetChild(1).GetComponent<Animator>().SetTrigger("basla");

            }
        }
    }
    private void KulelerTiklandi()
    {
        if (hit)
        {
            GameObject go = hit.transform.gameObject;

            if (go.transform.GetInstanceID() == transform.gameObject.transform.parent.parent.GetInstanceID())
            {
                // A second touch on the selected tower deselects it.
                if (buKuleSecildimi)
                {
                    buKuleSecildimi = false;
                    ArkaPlanPasif();
                }
                else
                {
                    GameObject gm = GameObject.Find("GameMenager");
                    // -1 selects the tower, 0 applies protection and 1 applies healing. Other
                    // values do nothing.
                    int bonus = gm.GetComponent<GameMenager>().selectedBonusIndex;

                    if (bonus == -1)
                    {
                        // Bonus seçilmedi sadece üzerinde işlem yapılan bölgeyi belirle
                        buKuleSecildimi = true;
                        ArkaPlanAktif();

           
                    }
                    else if (bonus == 0)
                    {
                        // Koruma
                        string path = "efekler/koruma";
                        var _koruma = (GameObject)Resources.Load(path);

                        GameObject kor = Instantiate(_koruma, transform.gameObject.transform.parent.parent.position, Quaternion.identity);
                        kor.transform.parent = transform.gameObject.transform.parent.parent.transform;

                        gm.GetComponent<GameMenager>().TimerBgTemizle();
                        gm.GetComponent<GameMenager>().TimerlerBaslat();
                        // Resetting the index stops the bonus from applying to more towers.
                        gm.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        // Decrements the stored protection count.
                        PlayerPrefs.SetFloat("koruma", PlayerPrefs.GetFloat("koruma") - 1);

                        gm.GetComponent<GameMenager>().BonusGoster();

                     }
                    else if (bonus == 1)
                    {
                        // İyileştir
                        string path = "efekler/iylestir";
                        var _iylestir = (GameObject)Resources.Load(path);

                        GameObject iyle = Instantiate(_iylestir, transform.gameObject.transform.parent.parent.position, Quaternion.identity);
                        iyle.transform.parent = transform.gameObject.transform.parent.parent.transform;

                        gm.GetComponent<GameMenager>().TimerBgTemizle();
                        gm.GetComponent<GameMenager>().TimerlerBaslat();

                        // Heals through the tower's kat_deneme component.
                        transform.gameObject.transform.parent.parent.GetComponent<kat_deneme>().IlestirIksir(37);

                        gm.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        
                        // Decrements the stored healing count.
                        PlayerPrefs.SetFloat("iksir", PlayerPrefs.GetFloat("iksir") - 1);

                        gm.GetComponent<GameMenager>().BonusGoster();
                    }
                }
            }
        }
        else
        {
            // An empty touch clears the selection.
            buKuleSecildimi = false;
            ArkaPlanPasif();
        }
    }



    private void DusmaniSec(GameObject go)
    {
      
        // Storing the target also clears selection and hides the highlight.
        SecilenKule = go.transform;
        atis_dongusu = true;
        buKuleSecildimi = false;
        ArkaPlanPasif();
    }



  

    void ArkaPlanPasif()
    {
        // ana_aktif_bg is looked up by name on the tower for every call.
        aktifresmi = transform.gameObject.transform.parent.parent.transform.Find("ana_aktif_bg").gameObject;
        aktifresmi.GetComponent<SpriteRenderer>().enabled = false;
    }
    void ArkaPlanAktif()
    {
        aktifresmi = transform.gameObject.transform.parent.parent.transform.Find("ana_aktif_bg").gameObject;
        aktifresmi.GetComponent<SpriteRenderer>().enabled = true;
    }
    void Ates(GameObject mermi, GameObject ates_eden_Kule)
    {


        GameObject kule = gameObject;
        // The projectile starts at the muzzle, the first child of the barrel.
        GameObject gelen_mermi = Instantiate(mermi, kule.transform.GetChild(0).GetChild(0).position, Quaternion.identity);

        // The prefab must carry BenMermi_mayintopu to receive the target.
        gelen_mermi.GetComponent<BenMermi_mayintopu>().hedef = SecilenKule;
        Don(SecilenKule, gelen_mermi);

        // Patlama Efektini eklenmesi için

        string path = "dusman/patlama/topagzi";
        // The blast prefab is loaded from Resources at each shot.
        var _topaggzi = (GameObject)Resources.Load(path);

        GameObject namludaki_patlama = Instantiate(_topaggzi, kule.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        // Aimed before parenting, so the world rotation set here is kept when the blast joins the
        // muzzle.
        DonNamluEfegi(SecilenKule, namludaki_patlama);
        // Parenting to the muzzle makes the blast follow the barrel as it keeps turning.
        namludaki_patlama.transform.parent = kule.transform.GetChild(0).transform.GetChild(0).transform;


    }

    private void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        try
        {
            // Same aim as the barrel, but applied instantly. Exceptions are swallowed and leave
            // identity rotation.
            Vector3 diff = donulecekNesne.transform.position - donecekNesne.transform.position;
            float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
        catch (System.Exception e) { }
    }

    private void DonNamluEfegi(Transform donulecekNesne, GameObject donecekNesne)
    {
        try
        {
            // Aims at a point 5 units above the target. For a muzzle at (0,0) and a target at
            // (5,0), the diff is (5,5), which gives 45 degrees instead of the 0 that Don would
            // give.
            Vector3 diff = new Vector3(donulecekNesne.transform.position.x, donulecekNesne.transform.position.y + 5, donulecekNesne.transform.position.z) - donecekNesne.transform.position;
            float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
        catch (System.Exception e) { }
    }
}
