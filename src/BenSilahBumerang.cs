/*
 * Controls a tower that throws a boomerang projectile at an enemy the player assigns. Update
 * refreshes the shared hit from the first touch and routes it through the handlers that select the
 * tower, apply a pending bonus or store the target in SecilenKule. FixedUpdate reads only
 * SecilenKule and two timers: it eases the barrel toward the target and, once time reaches
 * AtisSaniyesi, plays the body's fire animation and spawns a mermi_bumerang prefab. Selection
 * state lives in buKuleSecildimi and the tower's ana_aktif_bg sprite, which ArkaPlanAktif and
 * ArkaPlanPasif keep in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class BenSilahBumerang : MonoBehaviour
{
    /// <summary>
    /// Reload interval in seconds. It is checked only when an aiming step runs, roughly every 0.06
    /// s with a 0.02 s fixed step.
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
    /// Time gathered since the last aiming step. The barrel is turned only after it passes 0.05 s,
    /// and then it restarts from zero.
    /// </summary>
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
        // Unity's overloaded null test is also true for a destroyed target, so aiming and firing
        // stop when the enemy is removed.
        if (SecilenKule != null && detatimeKontrolu > 0.05f)
        {
            silah = this.gameObject.transform.GetChild(0).gameObject;
            Vector3 vectorToTarget = SecilenKule.transform.position - silah.transform.position;
            float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
            // A factor of deltaTime*40, such as 0.8 at 0.02 s, moves the barrel most of the way
            // toward the target angle on each aiming step.
            silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 40f);
            detatimeKontrolu = 0;
            if (time >= AtisSaniyesi)
            {
                time = 0;
                // Resetting first clears a trigger left over from the last shot before the new one
                // is raised.
                m_Animator.ResetTrigger("atesle");
                m_Animator.SetTrigger("atesle");
                // Loaded on every shot. The prefab must hold a BenMermi_bumerang component for
                // Ates to hand it the target.
                GameObject prefabMermi = (GameObject)Resources.Load("mermiler/mermi_bumerang");
                Ates(prefabMermi, this.gameObject);
            }
        }
        // The shot timer also runs with no target. That is why the first assignment zeroes it, so
        // the first throw waits a full interval.
        time += Time.deltaTime;
        detatimeKontrolu += Time.deltaTime;
    }

    private RaycastHit2D hit;

    private void Update()
    {
        // Input is processed only while GameManagerButons.isPause is true.
        if (GameManagerButons.isPause)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];

                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        // A fresh touch handles the tower tap first, then checks for an enemy
                        // using the same hit.
                        RaykestBul();
                        KulelerTiklandi();
                        HedefKulereTiklandimi();
                        break;
                    case TouchPhase.Moved:
                        // A moving finger can select this tower by crossing it and then assign an
                        // enemy it reaches, in a single drag.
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
        // A zero-distance 2D raycast at the pointer's world position finds the collider under it.
        // The position comes from Input.mousePosition.
        hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0f);
    }

    void ParmakDolasiyor()
    {
        // Selection during a drag only turns on; it never toggles off here.
        if (hit && hit.transform.gameObject.transform.GetInstanceID() == this.gameObject.transform.parent.parent.GetInstanceID())
        {
            buKuleSecildimi = true;
            ArkaPlanAktif();
        }
    }

    void HedefKulereTiklandimi()
    {
        // Requires a prior selection, so touching an enemy alone does nothing.
        if (hit && hit.transform.gameObject.transform.tag == "Dusman" && buKuleSecildimi)
        {
            if (SecilenKule != null)
            {
                // A different enemy replaces the target while keeping the shot timer running.
                // Touching the same enemy again just ends the selection.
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
            // The enemy's child at index 1 receives the basla trigger on every accepted touch,
            // including a repeat on the current target.
            hit.transform.GetChild(1).GetComponent<Animator>().ResetTrigger("basla");
            hit.transform.GetChild(1).GetComponent<Animator>().SetTrigger("basla");
        }
    }

    /// <summary>
    /// Resolves a touch against this tower: it deselects if already selected, selects if no bonus
    /// is pending, or applies bonus 0 or 1 without selecting. A touch that hits nothing deselects,
    /// and a hit on another object leaves the state as it is.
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
                    // The game manager object is found by name on each tap and must hold a
                    // GameMenager component.
                    GameObject gm = GameObject.Find("GameMenager");

                    int bonus = gm.GetComponent<GameMenager>().selectedBonusIndex;
                    // -1 means no bonus is chosen, so the tap becomes a normal selection.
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
                        // The shield effect spawns at the tower and is parented to it, so it moves
                        // and is destroyed with the tower.
                        GameObject efekt = Instantiate(prefab, this.gameObject.transform.parent.parent.position, Quaternion.identity);
                        efekt.transform.parent = this.gameObject.transform.parent.parent.transform;
                        gm.GetComponent<GameMenager>().TimerBgTemizle();
                        gm.GetComponent<GameMenager>().TimerlerBaslat();
                        // Resetting the index ensures one tap consumes the chosen bonus only once.
                        gm.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        // Takes one shield from the PlayerPrefs count before the bonus display is
                        // refreshed.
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
                        // Heals the tower by half its maximum through its kat_deneme component (the argument is
                        // not used).
                        this.gameObject.transform.parent.parent.GetComponent<kat_deneme>().IlestirIksir(37f);
                        gm.GetComponent<GameMenager>().selectedBonusIndex = -1;
                        // Takes one potion from the PlayerPrefs count.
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
        // Once this is set, FixedUpdate starts aiming on its next eligible step. The tower is
        // deselected right away.
        SecilenKule = go.transform;
        atis_dongusu = true;

        buKuleSecildimi = false;
        ArkaPlanPasif();

    }

    void ArkaPlanPasif()
    {

        // The tower's highlight child, ana_aktif_bg, is found by name on each call, and its
        // SpriteRenderer is hidden.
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
        // The boomerang appears at the barrel's first child, unrotated, and receives the target
        // before Don turns it.
        GameObject ates = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
        ates.GetComponent<BenMermi_bumerang>().hedef = SecilenKule;

        Don(SecilenKule, ates);
    }

    void Don(Transform donulecekNesne, GameObject donecekNesne)
    {
        // Any exception thrown while aiming the new projectile is caught, and the projectile keeps
        // its spawn rotation.
        try
        {
            Vector3 vectorToTarget = donulecekNesne.transform.position - donecekNesne.transform.position;
            // For example, a target at offset (1,1) gives atan2 of 45 degrees, so the projectile's
            // x axis points up and to the right.
            float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
            donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        }
        catch (System.Exception)
        {
            //ekranda göze batacak hataları kapattım teşekkürler idare et :)
        }
    }
}
