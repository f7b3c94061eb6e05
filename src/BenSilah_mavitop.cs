/*
 * Aims a tower's gun at a chosen enemy, fires a projectile and a muzzle effect on a timer, and
 * handles the touches that select the tower and its target. Update raycasts the first touch into
 * hit, and the handlers use it to toggle selection, apply a pending bonus, or store a touched
 * enemy in SecilenKule. FixedUpdate then turns the barrel toward SecilenKule and calls Ates
 * whenever time reaches AtisSaniyesi. The tower root is reached through parent.parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class BenSilah_mavitop : MonoBehaviour
{
    public float AtisSaniyesi;
    public GameObject GovdeAnimasyonu;
    private Animator m_Animator;

    private GameMenager gm;
    private int secilen_kule_index;
    /// <summary>
    /// The enemy the tower aims at and fires on, null until the first pick; Unity's overloaded null
    /// check treats a destroyed enemy as null, so aiming and firing stop.
    /// </summary>
    private Transform SecilenKule;
    private List<GameObject> myGm;        
    private GameObject silah;
    /// <summary>
    /// Throttles aiming and the fire check to steps more than 0.05 s apart.
    /// </summary>
    private float detatimeKontrolu;
    private float time;
    private bool buKuleSecildimi;
    private GameObject aktifresmi;
    private RaycastHit2D hit;

    private bool atis_dongusu = true;
    private bool hedefvarmi = true;




    void Start()
    {
        //Sadece bu nesneleri tanımla
        myGm = new List<GameObject>();
    }


    void FixedUpdate()
    {
        //Kule ateş ediyorsa çalışır
        if (SecilenKule != null && detatimeKontrolu > 0.05f)
        {

            silah = gameObject.transform.GetChild(0).gameObject;

            // Aims 2 units above the enemy: enemy at (5, 0) and barrel at (0, 0) give direction
            // (5, 2), about 21.8 degrees.
            Vector3 direction = new Vector3(SecilenKule.transform.position.x, SecilenKule.transform.position.y + 2, SecilenKule.transform.position.z) - silah.transform.position;

            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s the factor is 0.8
            // and each aim step covers 80% of the remaining turn.
            silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, 
                Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 40);

            detatimeKontrolu = 0f;
            // The fire check runs only on aim steps. With 0.02 s steps these come every 0.06 s, so
            // an AtisSaniyesi of 1 gives shots about 1.02 s apart.
            if (time >= AtisSaniyesi)
            {
                time = 0f;

                GameObject mermi = (GameObject)Resources.Load("mermiler/mermi_mavitop");
                Ates(mermi, gameObject);
            }


        }

        time += Time.deltaTime;
        detatimeKontrolu += Time.deltaTime;



    }

    void Update()
    {
        if (GameManagerButons.isPause)
        {
            if (Input.GetMouseButtonDown(0))
            {

            }

            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];

                if (touch.phase == TouchPhase.Began)
                {
                    // KulelerTiklandi runs first. A tap on empty space clears selection, and a tap
                    // on the tower toggles it. A tap on an enemy leaves selection intact, so
                    // HedefKulereTiklandimi can use it in the same frame.
                    RaykestBul();
                    KulelerTiklandi();
                    HedefKulereTiklandimi();

                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    // Supports sliding from the tower onto an enemy: passing over the tower
                    // selects it, and reaching an enemy picks it as the target.
                    RaykestBul();
                    ParmakDolasiyor();
                    HedefKulereTiklandimi();

                }
                else if (touch.phase == TouchPhase.Stationary)
                {

                }
                else if (touch.phase == TouchPhase.Ended)
                {


                }
                else if (touch.phase == TouchPhase.Canceled)
                {


                }

            }
        }
    }

    private void RaykestBul()
    {
        // A zero direction with distance 0 returns the collider under the point, taken from
        // Input.mousePosition through the main camera. hit tests false when there is none.
        hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y),
                                                        Vector2.zero, distance: 0);
    }
    private void ParmakDolasiyor()
    {
        // Only a hit on the tower root counts, and dragging never deselects.
        if (hit && hit.transform.gameObject.transform.GetInstanceID() == gameObject.transform.parent.parent.GetInstanceID())
        {
            buKuleSecildimi = true;
            ArkaPlanAktif();
        }

    }

    private void HedefKulereTiklandimi()
    {
        if (hit && hit.transform.gameObject.transform.tag == "Dusman" && buKuleSecildimi)
        {
            if (SecilenKule != null)
            {
                if (hit.transform.gameObject.transform.transform.GetInstanceID() != SecilenKule.GetInstanceID())
                {
                    DusmaniSec(hit.transform.gameObject);


                }
                else
                {


                    // Touching the current target again keeps it and only ends selection.
                    buKuleSecildimi = false;
                    ArkaPlanPasif();
                }

            }
            else
            {
                // Restarting the timer on the first pick makes the first shot wait a full
                // AtisSaniyesi, even though time kept growing without a target.
                time = 0;

                DusmaniSec(hit.transform.gameObject);

            }

            // Every enemy needs a second child with an Animator. Resetting before setting restarts
            // "basla" cleanly, and this runs for a repeated target too.
            hit.transform.GetChild(1).GetComponent<Animator>().ResetTrigger("basla");
            hit.transform.GetChild(1).GetComponent<Animator>().SetTrigger("basla");

        }
    }
    private void KulelerTiklandi()
    {
        if (hit)
        {
            GameObject kul = hit.transform.gameObject;
            if (kul.transform.GetInstanceID() == gameObject.transform.parent.parent.GetInstanceID()) // Gelen nesne bu nesne ise
            {
                if (buKuleSecildimi)
                {
                    buKuleSecildimi = false;
                    ArkaPlanPasif();
                }
                else
                {
                    //Bonus sistemi...
                    GameObject go = GameObject.Find("GameMenager");
                    // -1 means no bonus is pending. 0 and 1 apply a bonus instead of selecting the
                    // tower, and any other value does nothing.
                    int i = go.GetComponent<GameMenager>().selectedBonusIndex;

                    if (i == -1)
                    {

                        buKuleSecildimi = true;
                        ArkaPlanAktif();

                    }
                    else
                    {
                        if (i == 0)
                        {

                            string str_kalici_koruma = "efekler/koruma";
                            GameObject efek = (GameObject)Resources.Load(str_kalici_koruma);
                            GameObject obj_kalici_koruma = Instantiate(efek, gameObject.transform.parent.parent.position, Quaternion.identity);
                            obj_kalici_koruma.transform.parent = gameObject.transform.parent.parent.transform;

                            //Timer background silinir
                            go.GetComponent<GameMenager>().TimerBgTemizle();


                            go.GetComponent<GameMenager>().TimerlerBaslat();

                            //bonus seçimi -1 yapılır
                            go.GetComponent<GameMenager>().selectedBonusIndex = -1;
                            //eksilt
                            PlayerPrefs.SetFloat("koruma", PlayerPrefs.GetFloat("koruma") - 1);
                            go.GetComponent<GameMenager>().BonusGoster();



                        }
                        // i is a local copy, so clearing selectedBonusIndex above cannot make this
                        // branch run too.
                        if (i == 1)
                        {

                            string str_iyilestir = "efekler/iylestir";
                            GameObject efek = (GameObject)Resources.Load(str_iyilestir);
                            GameObject obj_iyilestir = Instantiate(efek, gameObject.transform.parent.parent.position, Quaternion.identity);
                            obj_iyilestir.transform.parent = gameObject.transform.parent.parent.transform;

                            go.GetComponent<GameMenager>().TimerBgTemizle();

                            go.GetComponent<GameMenager>().TimerlerBaslat();

                            // Heals the tower by half its maximum through its kat_deneme component (the
                            // argument is not used), which must be on the tower root.
                            gameObject.transform.parent.parent.GetComponent<kat_deneme>().IlestirIksir(37);

                            go.GetComponent<GameMenager>().selectedBonusIndex = -1;
                            PlayerPrefs.SetFloat("iksir", PlayerPrefs.GetFloat("iksir") - 1);
                            go.GetComponent<GameMenager>().BonusGoster();

                        }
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

    /// <summary>
    /// time is not reset here, so switching between targets keeps the running shot countdown.
    /// </summary>
    private void DusmaniSec(GameObject go)
    {
        SecilenKule = go.transform;
        atis_dongusu = true;
        buKuleSecildimi = false;
        ArkaPlanPasif();

    }

    private void ArkaPlanPasif()
    {
        // The tower root must have a child named ana_aktif_bg with a SpriteRenderer; it is looked
        // up by name on every call.
        aktifresmi = gameObject.transform.parent.parent.transform.Find("ana_aktif_bg").gameObject;
        aktifresmi.GetComponent<SpriteRenderer>().enabled = false;

    }
    private void ArkaPlanAktif()
    {
        aktifresmi = gameObject.transform.parent.parent.transform.Find("ana_aktif_bg").gameObject;
        aktifresmi.GetComponent<SpriteRenderer>().enabled = true;

    }

    private void Ates(GameObject mermi, GameObject ates_eden_Kule)
    {
        GameObject ates_eden_Kule_govde = gameObject;
        GameObject ates = Instantiate(mermi,
            ates_eden_Kule_govde.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        ates.GetComponent<BenMermi_mavitop>().hedef = SecilenKule;
        Don(SecilenKule, ates);

       
        string str_namlu_atis_efekt = "dusman/patlama/topagzi_gri";
        GameObject efek_namlu_atis_efekt = (GameObject)Resources.Load(str_namlu_atis_efekt);
        GameObject obj_namlu_atis_efekt = Instantiate(efek_namlu_atis_efekt, ates_eden_Kule_govde.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        DonNamluEfegi(SecilenKule, obj_namlu_atis_efekt);


    }

    /// <summary>
    /// Direction (3, 3) gives 45 degrees about Z. If the target was destroyed, reading its
    /// transform throws, and the object is left unrotated.
    /// </summary>
    private void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        //sadece bir kere hareket ettir.
        try
        {
            Vector3 direction = donulecekNesne.transform.position - donecekNesne.transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
        catch (System.Exception)
        {
        }


    }
    private void DonNamluEfegi(Transform donulecekNesne, GameObject donecekNesne)
    {

        try
        {


            Vector3 direction = new Vector3(donulecekNesne.transform.position.x, donulecekNesne.transform.position.y + 2, donulecekNesne.transform.position.z) - donecekNesne.transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
        catch (System.Exception)
        {
        }


    }
}
