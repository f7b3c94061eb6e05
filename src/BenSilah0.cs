/*
 * Runs one tower's weapon: touches select the tower and then an enemy, and while a target is held
 * the barrel turns toward it and fires a projectile every AtisSaniyesi seconds. Update reads the
 * first touch, stores the raycast result in hit, and passes it to the selection handlers. Those
 * handlers change buKuleSecildimi, the tower's highlight sprite and SecilenKule. FixedUpdate reads
 * only SecilenKule and the two timers, so aiming starts as soon as a target is stored. The script
 * expects to sit two levels below the tower object, with the rotating barrel as its first child.
 */
using UnityEngine;
using System.Collections.Generic;

public class BenSilah0 : MonoBehaviour
{
    /// <summary>
    /// Seconds between shots. It is compared with time only on aiming steps, so a shot can fire up
    /// to one aiming interval late.
    /// </summary>
    public float AtisSaniyesi;
    public GameObject GovdeAnimasyonu;
    private Animator m_Animator;
    private GameMenager gm;
    private int secilen_kule_index;
    private Transform SecilenKule;
    private List<GameObject> myGm;
    private bool atis_dongusu = true;
    private bool hedefvarmi = true;
    private GameObject silah;
    private float detatimeKontrolu;
    float time = 0;
    private bool buKuleSecildimi;
    private GameObject aktifresmi;

    void Start()
    {
        myGm = new List<GameObject>();
        m_Animator = GovdeAnimasyonu.GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        // Throttles aiming. With a 0.02 s fixed step, the counter reads 0.02, 0.04 and then 0.06
        // after a reset, so the barrel turns on every third step. A destroyed target compares
        // equal to null under Unity's overloaded equality, which stops both aiming and firing.
        if (SecilenKule != null && detatimeKontrolu > 0.05f)
        {
            silah = this.gameObject.transform.GetChild(0).gameObject;
            Vector3 vectorToTarget = SecilenKule.transform.position - silah.transform.position;
            float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
            // The Lerp factor is deltaTime*40: 0.02*40 = 0.8, so each aiming step closes 80% of
            // the remaining angle instead of snapping to it.
            silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 40f);
            detatimeKontrolu = 0;
            if (time >= AtisSaniyesi)
            {
                time = 0;
                // Clearing the trigger before setting it again keeps repeated shots from stacking
                // pending fire animations on the body Animator.
                m_Animator.ResetTrigger("atesle");
                m_Animator.SetTrigger("atesle");
                // The prefab is loaded from Resources on every shot. It must carry a BenMermi0
                // component, because Ates writes the target into it.
                GameObject prefabMermi = (GameObject)Resources.Load("mermiler/mermi0");
                Ates(prefabMermi, this.gameObject);
            }
        }
        // Both timers grow every step, with or without a target. When no target was held,
        // HedefKulereTiklandimi zeroes time, so the first shot waits a full AtisSaniyesi.
        time += Time.deltaTime;
        detatimeKontrolu += Time.deltaTime;
    }

    private RaycastHit2D hit;

    private void Update()
    {
        // Touches are handled only while GameManagerButons.isPause is true.
        if (GameManagerButons.isPause)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];

                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        // On a new touch the tower tap is handled before the enemy check, so a tap
                        // on an enemy assigns it only if this tower was already selected.
                        RaykestBul();
                        KulelerTiklandi();
                        HedefKulereTiklandimi();
                        break;
                    case TouchPhase.Moved:
                        // During a drag, passing over this tower selects it and reaching an enemy
                        // assigns it, so one gesture from tower to enemy sets the target.
                        RaykestBul();
                        ParmakDolasiyor();
                        HedefKulereTiklandimi();
                        break;
                }
            }
        }

    }



    void RaykestBul()
    {
        // A zero-length cast from the pointer position returns the collider under that point. It
        // reads Input.mousePosition, not the touch's own position.
        hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0f);
    }

    void ParmakDolasiyor()
    {
        // The tower is this object's grandparent. Comparing instance IDs confirms that the
        // collider hit is that tower's own transform.
        if (hit && hit.transform.gameObject.transform.GetInstanceID() == this.gameObject.transform.parent.parent.GetInstanceID())
        {
            buKuleSecildimi = true;
            ArkaPlanAktif();
        }
    }


    /// <summary>
    /// On this tower a tap toggles selection, or applies a pending bonus instead of selecting. A
    /// tap on empty space clears the selection, and a tap on any other collider leaves it
    /// unchanged.
    /// </summary>
    void KulelerTiklandi()
    {
        if (hit)
        {
            GameObject kuleninGoBu = hit.transform.gameObject;
            if (kuleninGoBu.transform.GetInstanceID() == this.gameObject.transform.parent.parent.GetInstanceID())
            {
                if (buKuleSecildimi)
                {
                    buKuleSecildimi = false;
                    ArkaPlanPasif();
                }
                else
                {
                    GameObject gm = GameObject.Find("GameMenager");

                    int bonus = gm.GetComponent<GameMenager>().selectedBonusIndex;
                    // A selectedBonusIndex of -1 means no bonus is pending. Values other than -1,
                    // 0 and 1 make the tap do nothing.
                    if (bonus == -1)
                    {
                        buKuleSecildimi = true;
                        ArkaPlanAktif();
                    }
                    else if (bonus == 0)
                    {
                        //kalkan
                        string resourcesName = "efekler/koruma";
                        GameObject prefab = (GameObject)Resources.Load(resourcesName);
                        // The effect is parented to the tower, so it follows the tower and is
                        // destroyed along with it.
                        GameObject efekt = Instantiate(prefab, this.gameObject.transform.parent.parent.position, Quaternion.identity);
                        efekt.transform.parent = this.gameObject.transform.parent.parent.transform;
                        gm.GetComponent<GameMenager>().TimerBgTemizle();
                        gm.GetComponent<GameMenager>().TimerlerBaslat();
                        // Clearing the index makes the next tap on a tower select it again,
                        // instead of applying the bonus again.
                        gm.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        // Subtracts one from the shield count kept in PlayerPrefs.
                        PlayerPrefs.SetFloat("koruma", PlayerPrefs.GetFloat("koruma") - 1);
                        gm.GetComponent<GameMenager>().BonusGoster();
                    }
                    else if (bonus == 1)
                    {
                        //iyilestir
                        string resourcesName = "efekler/iylestir";
                        GameObject prefab = (GameObject)Resources.Load(resourcesName);
                        GameObject efekt = Instantiate(prefab, this.gameObject.transform.parent.parent.position, Quaternion.identity);
                        efekt.transform.parent = this.gameObject.transform.parent.parent.transform;
                        gm.GetComponent<GameMenager>().TimerBgTemizle();
                        gm.GetComponent<GameMenager>().TimerlerBaslat();
                        this.gameObject.transform.parent.parent.GetComponent<kat_deneme>().IlestirIksir(37f);
                        gm.GetComponent<GameMenager>().selectedBonusIndex = -1;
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

    /// <summary>
    /// A target is assigned only when this tower is selected and the hit object is tagged Dusman.
    /// Choosing a different enemy retargets without resetting time, and tapping the current target
    /// only clears the selection. In both cases the enemy's child at index 1 receives the basla
    /// trigger.
    /// </summary>
    void HedefKulereTiklandimi()
    {
        if (hit && hit.transform.gameObject.transform.tag == "Dusman" && buKuleSecildimi)
        {
            if (SecilenKule != null)
            {
                if (SecilenKule.transform.transform.GetInstanceID() != hit.transform.gameObject.transform.GetInstanceID())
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
                time = 0;
                DusmaniSec(hit.transform.gameObject);
            }
            hit.transform.GetChild(1).GetComponent<Animator>().ResetTrigger("basla");
            hit.transform.GetChild(1).GetComponent<Animator>().SetTrigger("basla");
        }
    }

    void DusmaniSec(GameObject go)
    {
        // Storing the transform is all FixedUpdate needs to begin aiming. Deselecting right after
        // means later enemy taps cannot retarget this tower until it is selected again.
        SecilenKule = go.transform;
        atis_dongusu = true;

        buKuleSecildimi = false;
        ArkaPlanPasif();

    }

    void ArkaPlanPasif()
    {

        // The highlight is looked up by name on every call, so the tower needs a child named
        // ana_aktif_bg with a SpriteRenderer.
        aktifresmi = this.gameObject.transform.parent.parent.transform.Find("ana_aktif_bg").gameObject;
        aktifresmi.GetComponent<SpriteRenderer>().enabled = false;
    }

    void ArkaPlanAktif()
    {
        aktifresmi = this.gameObject.transform.parent.parent.transform.Find("ana_aktif_bg").gameObject;
        aktifresmi.GetComponent<SpriteRenderer>().enabled = true;
    }


    void Ates(GameObject mermi, GameObject ates_eden_Kule)
    {
        // The projectile spawns at the barrel's first child with identity rotation, and Don then
        // turns it toward the target.
        GameObject ates = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        ates.GetComponent<BenMermi0>().hedef = SecilenKule;

        Don(SecilenKule, ates);
    }

    void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        // Any exception while turning the projectile is swallowed. The shot stays alive with its
        // spawn rotation.
        try
        {
            Vector3 vectorToTarget = donulecekNesne.transform.position - donecekNesne.transform.position;
            // atan2 of the offset sets the projectile's +x axis along it. An offset of (0,1) gives
            // 90 degrees and (-1,0) gives 180, applied about the z axis.
            float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        }
        catch (System.Exception)
        {
            //ekranda göze batacak hataları kapattım teşekkürler idare et :)
        }




    }
}
