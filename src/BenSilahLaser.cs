/*
 * A laser tower picks its target through the same two-step touch selection as the other weapons.
 * Touching the tower selects it and shows ana_aktif_bg, and touching a Dusman-tagged object while
 * the tower is selected stores it in SecilenKule. FixedUpdate eases the barrel toward that target
 * and, every AtisSaniyesi seconds, spawns a laser projectile aimed at it. Touching the tower while
 * a bonus is chosen in GameMenager applies the bonus instead of selecting it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BenSilahLaser : MonoBehaviour
{

    /// <summary>
    /// Shot interval in seconds. It is checked only on aiming passes, which run roughly every 0.05
    /// s.
    /// </summary>
    public float AtisSaniyesi;
    public GameObject GovdeAnimasyonu;
    private Animator m_Animator;

    private GameMenager gm;
    private int secilen_kule_index;
    /// <summary>
    /// The enemy being fired at. It stays null until one is chosen, and it is replaced when another
    /// enemy is picked.
    /// </summary>
    private Transform SecilenKule;

    private List<GameObject> myGm;

    private GameObject silah;
    /// <summary>
    /// Time since the last aiming pass, reset to 0 after each pass.
    /// </summary>
    private float detatimeKontrolu;
    /// <summary>
    /// Time since the last shot. It is reset on firing and when the first target is chosen.
    /// </summary>
    private float time;

    /// <summary>
    /// True while the tower waits for an enemy touch. Picking a target, touching the tower again,
    /// or touching empty space clears it.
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

        // The 0.05 s gate limits how often aiming and the fire check run, whatever the fixed step
        // is.
        if (SecilenKule != null && detatimeKontrolu > 0.05f)
        {
            silah = gameObject.transform.GetChild(0).gameObject;
            Vector3 diff = SecilenKule.transform.position - silah.transform.position;
            float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            // Factor deltaTime * 40. For a 0.02 s step that is 0.8 of the remaining angle per
            // pass.
            silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 40 );
            detatimeKontrolu=0;

            // With AtisSaniyesi 0.5, about one shot every half second, counted from the first
            // target being picked.
            if (time >= AtisSaniyesi)
            {
                time = 0;

                // Loaded from Resources on every shot.
                GameObject mermi = (GameObject)Resources.Load("mermiler/mermi_laser");
                Ates(mermi, gameObject);
            }
           

        }

        // Both timers keep counting even without a target, until a first target resets time.
        time += Time.deltaTime;
        detatimeKontrolu += Time.deltaTime;
    }

    
    void Update()
    {

        // Touch handling is skipped whenever this flag is false.
        if (GameManagerButons.isPause)
        {
            if (Input.GetMouseButtonDown(0))
            {
            }
            if (Input.touchCount > 0)
            {
                Touch myTouch = Input.touches[0];
                if (myTouch.phase == TouchPhase.Began)
                {
                    
                    // Order matters: the tower check must update the selection flag before the
                    // enemy check reads it.
                    RaykestBul();
                    KulelerTiklandi();
                    HedefKulereTiklandimi();
                }
                else if (myTouch.phase == TouchPhase.Moved)
                {
                    // Supports a drag from the tower onto an enemy to assign the target in one
                    // gesture.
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
        // Uses a zero-length cast at the pointer's world point to find the collider under it.
        hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0);
    }

    private void ParmakDolasiyor()
    {
        if (hit)
        {

            // Matches only the grandparent, the object that owns the collider and the ana_aktif_bg
            // child.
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
            // Enemy touches are ignored unless this tower was selected first.
            if (hit.transform.gameObject.transform.tag == "Dusman" && buKuleSecildimi)
            {
                if (SecilenKule != null)
                {
                    // The same enemy deselects the tower. A new one becomes the target without a
                    // timer reset.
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
                    // The first pick restarts the timer, so the first laser fires a full interval
                    // later.
                    time = 0;
                    DusmaniSec(hit.transform.gameObject);


                }

                // The enemy must have an Animator on its second child, which plays basla when it
                // is picked.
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
                if (buKuleSecildimi)
                {
                    buKuleSecildimi = false;
                    ArkaPlanPasif();
                }
                else
                {
                    GameObject gm = GameObject.Find("GameMenager");
                    // Bonus index: -1 means no bonus, 0 means protection and 1 means healing.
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

                        // Parenting the effect to the tower keeps it in place with the tower.
                        GameObject kor = Instantiate(_koruma, transform.gameObject.transform.parent.parent.position, Quaternion.identity);
                        kor.transform.parent = transform.gameObject.transform.parent.parent.transform;

                        gm.GetComponent<GameMenager>().TimerBgTemizle();
                        gm.GetComponent<GameMenager>().TimerlerBaslat();
                        // Clears the bonus after one use.
                        gm.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        // Takes one protection charge off the stored count.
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

                        // The tower itself needs a kat_deneme component for the healing bonus.
                        transform.gameObject.transform.parent.parent.GetComponent<kat_deneme>().IlestirIksir(37);

                        gm.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        
                        // Takes one healing charge off the stored count.
                        PlayerPrefs.SetFloat("iksir", PlayerPrefs.GetFloat("iksir") - 1);

                        gm.GetComponent<GameMenager>().BonusGoster();
                    }
                }
            }
        }
        else
        {
            // A touch that hits no collider clears the selection.
            buKuleSecildimi = false;
            ArkaPlanPasif();
        }
    }



    /// <summary>
    /// Setting a target also ends selection and hides the highlight.
    /// </summary>
    private void DusmaniSec(GameObject go)
    {
      
        SecilenKule = go.transform;
        atis_dongusu = true;
        buKuleSecildimi = false;
        ArkaPlanPasif();
    }



  

    void ArkaPlanPasif()
    {
        // Finds ana_aktif_bg by name on every call, so renaming that child breaks highlighting.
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
        // Spawns at the barrel's first child and hands the target to BenMermi_laser, which the
        // prefab must have.
        GameObject gelen_mermi = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        gelen_mermi.GetComponent<BenMermi_laser>().hedef = SecilenKule;
        Don(SecilenKule, gelen_mermi);

    }

    private void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        try
        {
            // Points the projectile at the target immediately. Any exception is swallowed, leaving
            // the projectile with identity rotation.
            Vector3 diff = donulecekNesne.transform.position - donecekNesne.transform.position;
            float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
        catch (System.Exception e) { }
    }
}
