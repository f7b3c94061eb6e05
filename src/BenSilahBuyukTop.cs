/*
 * Runs a large cannon that fires at an enemy the player assigns by touch. Update casts the first
 * touch into the shared hit and passes it to the handlers for tower taps, bonuses and enemy picks.
 * Those handlers store the target in SecilenKule and toggle buKuleSecildimi and the highlight
 * sprite. FixedUpdate, reading only SecilenKule and its timers, eases the barrel toward the target
 * and spawns a mermi_buyuktop prefab each AtisSaniyesi seconds. Unlike the other weapons, this one
 * fetches no Animator and triggers no fire animation when it shoots.
 */
using UnityEngine;
using System.Collections.Generic;

public class BenSilahBuyukTop : MonoBehaviour
{
    /// <summary>
    /// Seconds between cannon shots, tested against time only on aiming steps.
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
    /// <summary>
    /// Counts up between aiming steps. Once it passes 0.05 s the barrel turns and the counter
    /// restarts at zero.
    /// </summary>
    private float detatimeKontrolu;
    float time = 0;
    private bool buKuleSecildimi;
    private GameObject aktifresmi;

    void Start()
    {
        myGm = new List<GameObject>();
    }

    void FixedUpdate()
    {
        // With a 0.02 s fixed step, this block runs every third step. A destroyed target compares
        // equal to null here, so the cannon stops.
        if (SecilenKule != null && detatimeKontrolu > 0.05f)
        {
            silah = this.gameObject.transform.GetChild(0).gameObject;
            Vector3 vectorToTarget = SecilenKule.transform.position - silah.transform.position;
            float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
            // A Lerp factor of deltaTime*40 covers 80% of the remaining angle at 0.02 s per step.
            silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 40f);
            detatimeKontrolu = 0;
            if (time >= AtisSaniyesi)
            {
                time = 0;
                // The cannonball prefab is loaded on each shot. It needs a BenMermi_buyuktop
                // component.
                GameObject prefabMermi = (GameObject)Resources.Load("mermiler/mermi_buyuktop");
                Ates(prefabMermi, this.gameObject);
            }
        }
        // Both counters advance every fixed step, even when no target is held.
        time += Time.deltaTime;
        detatimeKontrolu += Time.deltaTime;
    }

    private RaycastHit2D hit;

    private void Update()
    {
        // Touch input counts only while GameManagerButons.isPause is true.
        if (GameManagerButons.isPause)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];

                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        // Tower taps are resolved before enemy picks within the same touch.
                        RaykestBul();
                        KulelerTiklandi();
                        HedefKulereTiklandimi();
                        break;
                    case TouchPhase.Moved:
                        // A drag across the tower selects it, and continuing onto an enemy assigns
                        // that enemy.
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
        // The zero-length raycast at Input.mousePosition returns whatever 2D collider lies under
        // the pointer.
        hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0f);
    }

    void ParmakDolasiyor()
    {
        // Compares the hit against the grandparent transform, which is the tower this cannon
        // belongs to.
        if (hit && hit.transform.gameObject.transform.GetInstanceID() == this.gameObject.transform.parent.parent.GetInstanceID())
        {
            buKuleSecildimi = true;
            ArkaPlanAktif();
        }
    }
    void HedefKulereTiklandimi()
    {
        // Picks an enemy only after this tower has been selected, and only for objects tagged
        // Dusman.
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
                // Zeroing the timer on the first assignment makes the first shot wait a full
                // AtisSaniyesi. Later retargets keep the accumulated time.
                time = 0;
                DusmaniSec(hit.transform.gameObject);
            }
            // The enemy's child at index 1 receives the basla trigger.
            hit.transform.GetChild(1).GetComponent<Animator>().ResetTrigger("basla");
            hit.transform.GetChild(1).GetComponent<Animator>().SetTrigger("basla");
        }
    }

    /// <summary>
    /// Handles a tap on this tower: it deselects if selected, selects if no bonus is pending, or
    /// spends bonus 0 or 1 without selecting. An empty tap clears the selection.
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
                    // With no pending bonus, the tap only selects the tower and shows its
                    // highlight.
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
                        // The shield effect is placed on the tower and becomes its child.
                        GameObject efekt = Instantiate(prefab, this.gameObject.transform.parent.parent.position, Quaternion.identity);
                        efekt.transform.parent = this.gameObject.transform.parent.parent.transform;
                        gm.GetComponent<GameMenager>().TimerBgTemizle();
                        gm.GetComponent<GameMenager>().TimerlerBaslat();
                        // Reset so the bonus is spent by this one tap.
                        gm.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        // Decrements the saved shield count by one.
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
                        // Passes 37 to the tower's kat_deneme component to apply the heal.
                        this.gameObject.transform.parent.parent.GetComponent<kat_deneme>().IlestirIksir(37f);
                        gm.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        // Decrements the saved potion count by one.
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

    void DusmaniSec(GameObject go)
    {
        // Setting the target is enough for FixedUpdate to begin aiming. Selection then ends.
        SecilenKule = go.transform;
        atis_dongusu = true;

        buKuleSecildimi = false;
        ArkaPlanPasif();

    }


    void ArkaPlanPasif()
    {

        // Needs a child named ana_aktif_bg with a SpriteRenderer under the tower. Hiding it shows
        // the tower as unselected.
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
        // The cannonball spawns at the barrel's first child and takes its target before Don
        // orients it.
        GameObject ates = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        ates.GetComponent<BenMermi_buyuktop>().hedef = SecilenKule;

        Don(SecilenKule, ates);
    }

    void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        // Any exception while aiming the new cannonball is ignored, and it keeps its spawn
        // rotation.
        try
        {
            Vector3 vectorToTarget = donulecekNesne.transform.position - donecekNesne.transform.position;
            // An offset of (0,-1) gives -90 degrees, so the ball's x axis points straight down.
            float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        }
        catch (System.Exception)
        {
            //ekranda göze batacak hataları kapattım teşekkürler idare et :)
        }
    }
}
