/*
 * A tower weapon fires crystal projectiles at an enemy that the player picks by touch. Update
 * handles the touches in two steps. Touching the tower's grandparent object selects it and lights
 * its highlight, and touching an object tagged Dusman while the tower is selected makes that
 * object the target. FixedUpdate then turns the barrel toward the target and fires every
 * AtisSaniyesi seconds, playing the body and bullet animations. If a bonus is chosen in
 * GameMenager, touching the tower applies a protection or healing effect to it instead of
 * selecting it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BenSilahKristal : MonoBehaviour
{

    /// <summary>
    /// Seconds between shots, compared with time in FixedUpdate. The check only runs on aiming
    /// passes, so the real interval is rounded up to the next pass.
    /// </summary>
    public float AtisSaniyesi;
    public GameObject GovdeAnimasyonu;
    /// <summary>
    /// Its Animator gets the basla trigger at each shot, together with the body Animator.
    /// </summary>
    public GameObject MermiAnimasyonu;
    private Animator m_Animator;

    private GameMenager gm;
    private int secilen_kule_index;
    /// <summary>
    /// The current target. It stays null until the first enemy is picked, and while it is null
    /// FixedUpdate only advances the timers.
    /// </summary>
    private Transform SecilenKule;

    private List<GameObject> myGm;

    private GameObject silah;
    /// <summary>
    /// Time since the last aiming pass. Aiming and the fire check wait until it passes 0.05 s.
    /// </summary>
    private float detatimeKontrolu;
    /// <summary>
    /// Time since the last shot. Picking a first target resets it, but switching to another target
    /// does not.
    /// </summary>
    private float time;

    /// <summary>
    /// True while this tower is selected and waiting for an enemy touch. HedefKulereTiklandimi acts
    /// only when it is set.
    /// </summary>
    private bool buKuleSecildimi = false;
    private GameObject aktifresmi;
    /// <summary>
    /// Result of the latest RaykestBul call, read by the handlers that Update calls right after it.
    /// </summary>
    RaycastHit2D hit;
    private bool atis_dongusu = true;
    private bool hedefvarmi = true;
    // Use this for initialization

    void Start()
    {
        myGm = new List<GameObject>();
        // GovdeAnimasyonu must carry an Animator. It is fetched once here and triggered at each
        // shot.
        m_Animator = GovdeAnimasyonu.GetComponent<Animator>();
    }

    void FixedUpdate()
    {

        // Aiming and firing run at most once per 0.05 s of accumulated step time, and only while a
        // target exists.
        if (SecilenKule != null && detatimeKontrolu > 0.05f)
        {
            // The first child is the barrel that rotates, and its own first child is the muzzle
            // that Ates uses as the spawn point.
            silah = gameObject.transform.GetChild(0).gameObject;
            Vector3 diff = SecilenKule.transform.position - silah.transform.position;
            // Atan2 gives the target's angle around the z axis. For example, a diff of (0, 3)
            // gives 90 degrees, so the barrel points straight up.
            float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            // The Lerp factor is Time.deltaTime * 40. With a 0.02 s fixed step that is 0.8, so
            // each pass covers 80% of the remaining turn instead of snapping to it.
            silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 40);
            detatimeKontrolu=0;

            if (time >= AtisSaniyesi)
            {
                time = 0;
                 // Resetting before setting leaves at most one pending basla trigger, even if the
                 // last one was never used.
                 m_Animator.ResetTrigger("basla");
                m_Animator.SetTrigger("basla");
                MermiAnimasyonu.GetComponent<Animator>().ResetTrigger("basla");
                MermiAnimasyonu.GetComponent<Animator>().SetTrigger("basla");
                // The prefab is loaded again for every shot, so it must exist at this path under a
                // Resources folder.
                GameObject mermi = (GameObject)Resources.Load("mermiler/mermiKristal");
                Ates(mermi, gameObject);
            }
           

        }

        // Both timers advance on every fixed step, whether or not there is a target.
        time += Time.deltaTime;
        detatimeKontrolu += Time.deltaTime;
    }

    
    void Update()
    {

        // Touches are handled only while this flag is true.
        if (GameManagerButons.isPause)
        {
            if (Input.GetMouseButtonDown(0))
            {
            }
            if (Input.touchCount > 0)
            {
                // Only the first finger is read.
                Touch myTouch = Input.touches[0];
                if (myTouch.phase == TouchPhase.Began)
                {
                    
                    // KulelerTiklandi runs before HedefKulereTiklandimi, so the selection flag it
                    // changes is what the enemy check sees next.
                    RaykestBul();
                    KulelerTiklandi();
                    HedefKulereTiklandimi();
                }
                else if (myTouch.phase == TouchPhase.Moved)
                {
                    // Dragging over the tower selects it, and dragging on onto an enemy picks that
                    // enemy, so one swipe can set a target.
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
        // A zero-length ray at the pointer's world position returns the collider under that point,
        // if there is one.
        hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0);
    }

    private void ParmakDolasiyor()
    {
        if (hit)
        {

            // The collider is expected on the grandparent, so this weapon must sit two levels
            // below the tower object.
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
            if (hit.transform.gameObject.transform.tag == "Dusman" && buKuleSecildimi)
            {
                if (SecilenKule != null)
                {
                    // Touching the current target again only deselects the tower. A different
                    // enemy replaces the target and keeps the shot timer running.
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
                    // For a first target, the timer restarts, so the first shot waits a full
                    // AtisSaniyesi.
                    time = 0;
                    DusmaniSec(hit.transform.gameObject);


                }

                // Plays basla on the enemy's second child as feedback. The enemy needs an Animator
                // on child index 1.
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
                // Touching an already selected tower turns the selection off.
                if (buKuleSecildimi)
                {
                    buKuleSecildimi = false;
                    ArkaPlanPasif();
                }
                else
                {
                    GameObject gm = GameObject.Find("GameMenager");
                    // The value -1 means no bonus, 0 means protection and 1 means healing. Any
                    // other value leaves the touch with no effect.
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

                        // The effect is spawned at the tower and parented to it, so it follows the
                        // tower.
                        GameObject kor = Instantiate(_koruma, transform.gameObject.transform.parent.parent.position, Quaternion.identity);
                        kor.transform.parent = transform.gameObject.transform.parent.parent.transform;

                        gm.GetComponent<GameMenager>().TimerBgTemizle();
                        gm.GetComponent<GameMenager>().TimerlerBaslat();
                        // Clearing the index means a chosen bonus applies to one tower only.
                        gm.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        // Spends one stored protection charge from PlayerPrefs.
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

                        transform.gameObject.transform.parent.parent.GetComponent<kat_deneme>().IlestirIksir(37);

                        gm.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        
                        // Spends one stored healing charge from PlayerPrefs.
                        PlayerPrefs.SetFloat("iksir", PlayerPrefs.GetFloat("iksir") - 1);

                        gm.GetComponent<GameMenager>().BonusGoster();
                    }
                }
            }
        }
        else
        {
            buKuleSecildimi = false;
            ArkaPlanPasif();
        }
    }



    private void DusmaniSec(GameObject go)
    {
      
        SecilenKule = go.transform;
        atis_dongusu = true;
        buKuleSecildimi = false;
        ArkaPlanPasif();
    }



  

    void ArkaPlanPasif()
    {
        // Looks up the highlight child ana_aktif_bg again on every call. It must exist on the
        // tower and carry a SpriteRenderer.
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
        // The prefab must carry BenMermiKristal, which receives the current target.
        GameObject gelen_mermi = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        gelen_mermi.GetComponent<BenMermiKristal>().hedef = SecilenKule;
        // The projectile points at the target at once, unlike the barrel, which eases toward it.
        Don(SecilenKule, gelen_mermi);

    }

    private void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        // Any exception here is swallowed, and the projectile keeps the identity rotation it was
        // spawned with.
        try
        {
            Vector3 diff = donulecekNesne.transform.position - donecekNesne.transform.position;
            float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
        catch (System.Exception e) { }
    }
}
