/*
 * Drives a saw-throwing tower: once an enemy is picked, the barrel turns toward it, and at each
 * interval the body and projectile animations start and a saw projectile is launched at it. Taps
 * and slides on the tower and enemies, read through a shared raycast hit, toggle selection, apply
 * pending bonuses and set SecilenKule. FixedUpdate uses that target for aiming and firing. Two
 * animators must be assigned before Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class BenSilah_testere : MonoBehaviour
{
    public float AtisSaniyesi;
    public GameObject GovdeAnimasyonu;
    private Animator m_Animator;
    /// <summary>
    /// An object whose Animator gets the "start" trigger on every shot, alongside the body
    /// animator.
    /// </summary>
    public GameObject MermiAnimasyonu;
    private Animator m_AnimatorMermi;

    private GameMenager gm;
    private int secilen_kule_index;
    /// <summary>
    /// The current enemy target, changed only by DusmaniSec and never cleared by this script.
    /// </summary>
    private Transform SecilenKule;
    private List<GameObject> myGm;        
    private GameObject silah;
    /// <summary>
    /// Accumulates fixed-step time between aim updates.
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
        m_Animator = GovdeAnimasyonu.GetComponent<Animator>();
        // MermiAnimasyonu must have an Animator, or Start throws.
        m_AnimatorMermi = MermiAnimasyonu.GetComponent<Animator>();

    }


    void FixedUpdate()
    {
        //Kule ateş ediyorsa çalışır
        if (SecilenKule != null && detatimeKontrolu > 0.05f)
        {

            silah = gameObject.transform.GetChild(0).gameObject; 
            Vector3 direction = SecilenKule.position - silah.transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            // Quaternion.Lerp with factor Time.deltaTime * 40 moves the barrel most of the way
            // each aim step, so it eases toward the target.
            silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, 
                Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 40);

            detatimeKontrolu = 0f;
            // Shots can only start on an aim step, which rounds the interval up to the aim
            // spacing.
            if (time >= AtisSaniyesi)
            {
                time = 0f;

                // Both animators get a fresh "start" trigger, reset first so each trigger fires
                // once per shot.
                m_Animator.ResetTrigger("start");
                m_Animator.SetTrigger("start");
                m_AnimatorMermi.ResetTrigger("start");
                m_AnimatorMermi.SetTrigger("start");

                // Resources.Load fetches the saw prefab on every shot.
                GameObject mermi = (GameObject)Resources.Load("mermiler/mermi_testere");
                Ates(mermi, gameObject);
            }


        }

        // time grows even with no target; the first pick resets it.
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
	
	        // Only touches are handled; the empty mouse-button check takes no action.
	        if (Input.touchCount > 0)
	        {
	            Touch touch = Input.touches[0];
	
	            if (touch.phase == TouchPhase.Began)
	            {
	                // With one tap, KulelerTiklandi settles selection first so an enemy tap can
	                // still use it.
	                RaykestBul();
	                KulelerTiklandi();
	                HedefKulereTiklandimi();
	
	            }
	            else if (touch.phase == TouchPhase.Moved)
	            {
	                // On drag, selection can only be gained, never lost.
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
        hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y),
                                                        Vector2.zero, distance: 0);
    }
    private void ParmakDolasiyor()
    {
        // The object hit must be this script's grandparent, the tower root.
        if (hit && hit.transform.gameObject.transform.GetInstanceID() == gameObject.transform.parent.parent.GetInstanceID())
        {
            buKuleSecildimi = true;
            ArkaPlanAktif();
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
                    // The bonus index is read from the scene object named GameMenager, so that
                    // object must exist.
                    int i = go.GetComponent<GameMenager>().selectedBonusIndex;

                    // With no bonus pending, the tap selects the tower and shows the highlight.
                    if (i == -1)
                    {

                        buKuleSecildimi = true;
                        ArkaPlanAktif();

                    }
                    else
                    {
                        // Bonus 0 adds the koruma effect to the tower and uses one stored koruma.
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
                        // Bonus 1 adds the heal effect, heals the tower and uses one stored iksir.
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
            // Touches that hit nothing end selection.
            buKuleSecildimi = false;
            ArkaPlanPasif();
        }
    }

    private void HedefKulereTiklandimi()
    {
        if (hit && hit.transform.gameObject.transform.tag == "Dusman" && buKuleSecildimi)
        {
            if (SecilenKule != null)
            {
                // A different enemy replaces the target; the same enemy only ends selection.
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
                // Starting the countdown here delays the first shot by a full interval.
                time = 0;

                DusmaniSec(hit.transform.gameObject);

            }

            // The touched enemy's second child must have an Animator.
            hit.transform.GetChild(1).GetComponent<Animator>().ResetTrigger("basla");
            hit.transform.GetChild(1).GetComponent<Animator>().SetTrigger("basla");

        }
    }
    private void DusmaniSec(GameObject go)
    {
        // The new target is kept until another enemy is picked.
        SecilenKule = go.transform;
        atis_dongusu = true;
        buKuleSecildimi = false;
        ArkaPlanPasif();

    }

    private void ArkaPlanPasif()
    {
        // The highlight sprite is hidden rather than removed, so ArkaPlanAktif can show it again.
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
        // The barrel's first child marks where the saw spawns.
        GameObject ates = Instantiate(mermi,
            gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        // The saw prefab must carry BenMermi_testere, which takes the target.
        ates.GetComponent<BenMermi_testere>().hedef = SecilenKule;
        Don(SecilenKule, ates);

    }

    private void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        //sadece bir kere hareket ettir.
        try
        {
            // The saw is rotated once at launch; with direction (−2, 0), Atan2 gives 180 degrees.
            // Errors from a destroyed target are swallowed.
            Vector3 direction = donulecekNesne.transform.position - donecekNesne.transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
        catch (System.Exception)
        {
        }


    }
}
