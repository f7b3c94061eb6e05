/*
 * Runs a rocket tower: it tracks a selected enemy, plays a body firing animation and launches a
 * rocket projectile at fixed intervals. A touch on the tower toggles its selection or spends a
 * pending bonus, and a touch or slide onto an enemy while the tower is selected becomes
 * SecilenKule. Update handles input into the shared hit and buKuleSecildimi state. FixedUpdate
 * reads SecilenKule to aim the barrel and to fire through Ates.
 */
using System.Collections.Generic;
using UnityEngine;

public class BenSilah_roket : MonoBehaviour
{
    /// <summary>
    /// Shot interval in seconds, checked against time only on throttled aim steps.
    /// </summary>
    public float AtisSaniyesi;
    public GameObject GovdeAnimasyonu;
    private Animator m_Animator;

    private GameMenager gm;
    private int secilen_kule_index;
    private Transform SecilenKule;
    private List<GameObject> myGm;        
    private GameObject silah;
    private float detatimeKontrolu;
    private float time;
    /// <summary>
    /// Set when the tower is selected and waiting for a target, cleared by a tap elsewhere, a
    /// second tap, or picking an enemy; the ana_aktif_bg sprite shows it.
    /// </summary>
    private bool buKuleSecildimi;
    private GameObject aktifresmi;
    private RaycastHit2D hit;

    private bool atis_dongusu = true;
    private bool hedefvarmi = true;




    void Start()
    {
        //Sadece bu nesneleri tanımla
        myGm = new List<GameObject>();
        // GovdeAnimasyonu must be assigned and carry an Animator, or Start throws and the firing
        // trigger cannot play.
        m_Animator = GovdeAnimasyonu.GetComponent<Animator>();
    }


    void FixedUpdate()
    {
        //Kule ateş ediyorsa çalışır
        if (SecilenKule != null && detatimeKontrolu > 0.05f)
        {

            silah = gameObject.transform.GetChild(0).gameObject; 
            // Aims straight at the target's position, with no vertical offset.
            Vector3 direction = SecilenKule.position - silah.transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, 
                Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 40);

            detatimeKontrolu = 0f;
            if (time >= AtisSaniyesi)
            {
                time = 0f;

                // The body trigger is reset before being set, so each shot gives one fresh
                // "atesle" trigger.
                m_Animator.ResetTrigger("atesle");
                m_Animator.SetTrigger("atesle");

                GameObject mermi = (GameObject)Resources.Load("mermiler/mermi_roket");
                Ates(mermi, gameObject);
            }


        }

        // The timers advance every step even with no target.
        time += Time.deltaTime;
        detatimeKontrolu += Time.deltaTime;



    }

    void Update()
    {
		// Input is read only while GameManagerButons.isPause is true.
		if (GameManagerButons.isPause)
		{
	        if (Input.GetMouseButtonDown(0))
	        {

	        }
	
	        if (Input.touchCount > 0)
	        {
	            // Only the first finger is considered.
	            Touch touch = Input.touches[0];
	
	            if (touch.phase == TouchPhase.Began)
	            {
	                // RaykestBul must run before the handlers, because they all read hit.
	                RaykestBul();
	                KulelerTiklandi();
	                HedefKulereTiklandimi();
	
	            }
	            else if (touch.phase == TouchPhase.Moved)
	            {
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
        // Casts at a single world point and returns the collider that contains it.
        hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y),
                                                        Vector2.zero, distance: 0);
    }
    private void ParmakDolasiyor()
    {
        if (hit && hit.transform.gameObject.transform.GetInstanceID() == gameObject.transform.parent.parent.GetInstanceID())
        {
            buKuleSecildimi = true;
            ArkaPlanAktif();
        }

    }

    private void HedefKulereTiklandimi()
    {
        // Needs the Dusman tag and an already selected tower.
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


                    buKuleSecildimi = false;
                    ArkaPlanPasif();
                }

            }
            else
            {
                // time is reset only on the first pick, so the first rocket leaves one full
                // interval later.
                time = 0;

                DusmaniSec(hit.transform.gameObject);

            }

            // Plays "basla" on the enemy's second child's Animator as feedback for the pick.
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
                // A second tap on an already selected tower turns the selection off.
                if (buKuleSecildimi)
                {
                    buKuleSecildimi = false;
                    ArkaPlanPasif();
                }
                else
                {
                    //Bonus sistemi...
                    GameObject go = GameObject.Find("GameMenager");
                    int i = go.GetComponent<GameMenager>().selectedBonusIndex;

                    if (i == -1)
                    {

                        buKuleSecildimi = true;
                        ArkaPlanAktif();

                    }
                    else
                    {
                        // Bonus 0 spawns the koruma effect on this tower and lowers the stored
                        // koruma count by one; bonus 1 does the same with the healing effect and
                        // iksir count.
                        if (i == 0)
                        {

                            string str_kalici_koruma = "efekler/koruma";
                            GameObject efek = (GameObject)Resources.Load(str_kalici_koruma);
                            // Spawned at the tower root and parented to it so the effect follows
                            // the tower.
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
                        if (i == 1)
                        {

                            string str_iyilestir = "efekler/iylestir";
                            GameObject efek = (GameObject)Resources.Load(str_iyilestir);
                            GameObject obj_iyilestir = Instantiate(efek, gameObject.transform.parent.parent.position, Quaternion.identity);
                            obj_iyilestir.transform.parent = gameObject.transform.parent.parent.transform;

                            go.GetComponent<GameMenager>().TimerBgTemizle();

                            go.GetComponent<GameMenager>().TimerlerBaslat();

                            // Heals the tower by half its maximum through kat_deneme on the tower root (the
                            // argument is not used).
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
            // A tap that hits no collider deselects the tower.
            buKuleSecildimi = false;
            ArkaPlanPasif();
        }
    }

    private void DusmaniSec(GameObject go)
    {
        // SecilenKule holds the enemy, not a tower. Selection ends so another tap is needed to
        // retarget.
        SecilenKule = go.transform;
        atis_dongusu = true;
        buKuleSecildimi = false;
        ArkaPlanPasif();

    }

    private void ArkaPlanPasif()
    {
        aktifresmi = gameObject.transform.parent.parent.transform.Find("ana_aktif_bg").gameObject;
        aktifresmi.GetComponent<SpriteRenderer>().enabled = false;

    }
    private void ArkaPlanAktif()
    {
        // Finds the highlight by name under the tower root each time.
        aktifresmi = gameObject.transform.parent.parent.transform.Find("ana_aktif_bg").gameObject;
        aktifresmi.GetComponent<SpriteRenderer>().enabled = true;

    }

    private void Ates(GameObject mermi, GameObject ates_eden_Kule)
    {
        // The rocket appears at the muzzle, the first child of the barrel (child 0).
        GameObject ates = Instantiate(mermi,
            gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        // The rocket prefab must carry BenMermi_roket, which receives the target.
        ates.GetComponent<BenMermi_roket>().hedef = SecilenKule;
        Don(SecilenKule, ates);
    }

    private void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        //sadece bir kere hareket ettir.
        try
        {
            // Example: rocket at (0, 0) and target at (0, 4) give Atan2(4, 0), 90 degrees, so the
            // rocket points straight up. The catch leaves it unrotated if the target is gone.
            Vector3 direction = donulecekNesne.transform.position - donecekNesne.transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
        catch (System.Exception)
        {
        }


    }
}
