/*
 * Lets the player pick a target for this tower by touch, then aims and fires at it; tapping the
 * tower can instead spend a selected bonus. Update takes a 2D point hit from the first touch.
 * KulelerTiklandi toggles selection or applies a bonus, and HedefKulereTiklandimi assigns the
 * touched enemy to a selected tower. FixedUpdate uses that target, rotating the weapon toward it
 * and spawning the mermiler/mermi_yesiliksir projectile each time the timer reaches AtisSaniyesi.
 * Everything about the tower is reached through this object's grandparent, whose ana_aktif_bg
 * sprite marks a tower awaiting a target.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class BenSilahYesiliksir : MonoBehaviour
{
    /// <summary>
    /// Shot interval in seconds, checked against time in FixedUpdate.
    /// </summary>
    public float AtisSaniyesi;
    public GameObject GovdeAnimasyonu;
    private Animator m_Animator;

    private GameMenager gm;

    private int secilen_kule_index = 0;
    private bool atis_dongusu = true;
    private bool hedefvarmi = true;

    private Transform SecilenKule;
    private List<GameObject> myGm;

    private GameObject silah;
    /// <summary>
    /// Time since the last aim step; the aim block runs only once this exceeds 0.05.
    /// </summary>
    private float detatimeKontrolu;
    /// <summary>
    /// Shot timer; it accumulates even without a target and resets to zero after each shot or when
    /// a first target is chosen.
    /// </summary>
    private float time = 0;
    /// <summary>
    /// Set while the tower is highlighted and waiting for an enemy touch.
    /// </summary>
    bool buKuleSecildimi;
    GameObject aktifresmi;
    /// <summary>
    /// Latest point-query result, shared by the handlers that run after RaykestBul.
    /// </summary>
    RaycastHit2D hit;

   

    // Start is called before the first frame update
    void Start()
    {
        myGm = new List<GameObject>();
    }

    void FixedUpdate()
    {
        // A destroyed enemy also compares equal to null here, so firing stops once it is gone. At
        // a 0.02 s fixed step the counter exceeds 0.05 only every third step.
        if (SecilenKule != null && detatimeKontrolu > 0.05f)
        {
            // The turning part is child 0; its child 0 is the projectile spawn point used by Ates.
            silah = gameObject.transform.GetChild(0).gameObject;

            Vector3 difference = SecilenKule.transform.position - silah.transform.position;
            // The angle of the weapon-to-target vector, e.g. a difference of (1, 1) gives 45
            // degrees, puts the weapon's +X axis on the target.
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;

            // The factor deltaTime*40 is 0.8 for a 0.02 s step, so each aim step covers 80% of the
            // remaining turn; Lerp clamps the factor at 1.
            silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(rotationZ, Vector3.forward), Time.deltaTime * 40.0f);

            detatimeKontrolu = 0;

            // The shot check sits inside the throttled block, so firing can lag time reaching
            // AtisSaniyesi by up to one aim interval.
            if (time >= AtisSaniyesi)
            {
                time = 0;

                GameObject go = (GameObject)Resources.Load("mermiler/mermi_yesiliksir");
                Ates(go, gameObject);
            }
          


        }

        
        // Both timers grow on every fixed step regardless of target.
        time += Time.deltaTime;
        detatimeKontrolu += Time.deltaTime;


    }
    void Update()
    {
        // Input is read only while GameManagerButons.isPause is true, and only from the first
        // touch.
        if (GameManagerButons.isPause)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];
                if (touch.phase == TouchPhase.Began)
                {
                    // The hit is refreshed before either handler reads it; KulelerTiklandi runs
                    // first, so a tower tap is resolved before any enemy check.
                    RaykestBul();
                    KulelerTiklandi();

                    HedefKulereTiklandimi();

                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    // Dragging over this tower selects it, so the same drag can go on to an enemy.
                    RaykestBul();
                    ParmakDolasiyor();

                    HedefKulereTiklandimi();
                }
            }
        }
    }


    void RaykestBul()
    {
        // With a zero direction and zero distance, the raycast reports whichever 2D collider lies
        // at the pointer's world point.
        hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0f);
    }

    void ParmakDolasiyor()
    {
        // The hit is compared with the tower root; dragging across it selects the tower but never
        // deselects it.
        if (hit && hit.transform.gameObject.transform.GetInstanceID() == gameObject.transform.parent.parent.GetInstanceID())
        {
            buKuleSecildimi = true;
            ArkaPlanAktif();
        }
    }
    void HedefKulereTiklandimi()
    {
        // Only a selected tower reacts, and only to colliders tagged Dusman.
        if (hit
               && hit.transform.gameObject.transform.tag == "Dusman"
               && buKuleSecildimi)//aktif bir topcu kulesi
        {

            if (SecilenKule != null)//eskiden secilmis dusman var
            {
                // Touching a new enemy retargets; touching the current one again drops the
                // selection and keeps the target.
                if (hit.transform.gameObject.transform.GetInstanceID() != SecilenKule.GetInstanceID())//bu secili dusman eskisi mi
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
                //başlangıcta bir düşmana atış yap
                time = 0;
                // time was zeroed just above, so the first shot comes a full AtisSaniyesi after
                // the first pick; a retarget keeps the timer.
                DusmaniSec(hit.transform.gameObject);
            }
            // Every target touch, repeats included, fires the basla trigger on the Animator of the
            // enemy's child 1.
            hit.transform.GetChild(1).GetComponent<Animator>().ResetTrigger("basla");
            hit.transform.GetChild(1).GetComponent<Animator>().SetTrigger("basla");
        }

    }
    void KulelerTiklandi()
    {
        if (hit)
        {
            GameObject go = hit.transform.gameObject;
            // Only taps on this tower's root are handled here; taps on other colliders pass to
            // HedefKulereTiklandimi.
            if (go.transform.GetInstanceID() == gameObject.transform.parent.parent.GetInstanceID()) // BU KULE
            {
                if (buKuleSecildimi)
                {

                    buKuleSecildimi = false;
                    ArkaPlanPasif();
                }
                else
                {
                    // bonuslu
                    GameObject gm_ = GameObject.Find("GameMenager");
                    // With no bonus (-1) the tower is selected; 0 or 1 applies that bonus instead;
                    // other values change nothing.
                    int secilenBonusIndex = gm_.GetComponent<GameMenager>().selectedBonusIndex;
                    if (secilenBonusIndex == -1)
                    {//bonus secilmemis

                        buKuleSecildimi = true;
                        ArkaPlanAktif();
                    }
                    else if (secilenBonusIndex == 0)//koruma secilmis
                    {
                        //path
                        string path = "efekler/koruma";
                        //resources dan cagir
                        GameObject game_asset = (GameObject)Resources.Load(path);

                        // The effect is spawned at the tower root and made its child, so it
                        // follows the tower.
                        GameObject efekt = Instantiate(game_asset, gameObject.transform.parent.parent.position, Quaternion.identity);
                        efekt.transform.parent = gameObject.transform.parent.parent.transform;

                        // efektleri temizle
                        gm_.GetComponent<GameMenager>().TimerBgTemizle();
                        gm_.GetComponent<GameMenager>().TimerlerBaslat(); // efekler burda aciflacak
                        gm_.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        // One use is subtracted from the stored count; a missing key reads as 0
                        // and becomes -1.
                        PlayerPrefs.SetFloat("koruma", PlayerPrefs.GetFloat("koruma") - 1);
                        gm_.GetComponent<GameMenager>().BonusGoster();

                    }
                    else if (secilenBonusIndex == 1)//İYİLEŞTİR
                    {
                        //path
                        string path = "efekler/iylestir";
                        //resources dan cagir
                        GameObject game_asset = (GameObject)Resources.Load(path);

                        GameObject efekt = Instantiate(game_asset, gameObject.transform.parent.parent.position, Quaternion.identity);
                        efekt.transform.parent = gameObject.transform.parent.parent.transform;

                        // efektleri temizle
                        gm_.GetComponent<GameMenager>().TimerBgTemizle();
                        gm_.GetComponent<GameMenager>().TimerlerBaslat(); // efekler burda aciflacak

                        // In addition to the effect, this bonus calls IlestirIksir with 37 on the
                        // tower root.
                        gameObject.transform.parent.parent.GetComponent<kat_deneme>().IlestirIksir(37);
                        gm_.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        PlayerPrefs.SetFloat("iksir", PlayerPrefs.GetFloat("iksir") - 1);
                        gm_.GetComponent<GameMenager>().BonusGoster();
                    }





                }
            }

        }
        else
        {
            // A tap that hits no collider deselects the tower.
            buKuleSecildimi = false;
            ArkaPlanPasif();

        }


    }

    /// <summary>
    /// Stores the target and ends the selection, so one selection yields at most one target.
    /// </summary>
    void DusmaniSec(GameObject go)
    {
        SecilenKule = go.transform;
        atis_dongusu = true;
        buKuleSecildimi = false;
        ArkaPlanPasif();
    }
    void ArkaPlanPasif()
    {
        // Each highlight helper finds ana_aktif_bg under the tower root and only switches its
        // SpriteRenderer.
        aktifresmi = gameObject.transform.parent.parent.transform.Find("ana_aktif_bg").gameObject;
        aktifresmi.GetComponent<SpriteRenderer>().enabled = false;

    }

    void ArkaPlanAktif()
    {
        aktifresmi = gameObject.transform.parent.parent.transform.Find("ana_aktif_bg").gameObject;
        aktifresmi.GetComponent<SpriteRenderer>().enabled = true;
    }


    void Ates(GameObject mermi, GameObject ates_eden_Kule)
    {
        // Spawns at the muzzle and hands the projectile the current target through its hedef
        // field.
        GameObject Mermi_ = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        Mermi_.GetComponent<BenMermi_yesiliksir>().hedef = SecilenKule;
        Don(SecilenKule, Mermi_);
    }


    void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        // Turns donecekNesne so its +X axis faces donulecekNesne; exceptions, e.g. from a
        // destroyed target, are ignored and leave the rotation as it was.
        try
        {
            Vector3 dif = donulecekNesne.transform.position - donecekNesne.transform.position;

            float rotationZ = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;

            donecekNesne.transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
        }
        catch (Exception)
        {

        }

    }
}
