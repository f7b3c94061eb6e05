/*
 * Handles pointer selection of player towers and enemy targets, then keeps the assigned towers
 * aiming and firing. A click or touch raycasts at the pointer. An object tagged Ben is highlighted
 * and remembered as the selected tower. An object tagged Dusman turns that tower toward it, clears
 * all highlights and, going by the tower's name, stores the enemy in one of six slots. Update
 * re-aims slots 1 to 4 every frame, and a coroutine started in Start fires from each armed slot
 * once per second.
 */
using UnityEngine;

public class Game_Maneger : MonoBehaviour
{
    /// <summary>
    /// Slot i of kuleler_ates_bool and katlarin_dusmani is fired and aimed through katlar[i], so
    /// the entries must follow that slot order. Each tower needs child 0 as its highlight and child
    /// 1 as the turning part, whose own child 1 is the muzzle.
    /// </summary>
    public GameObject[] katlar;
    int katlarSayi;

    bool kat5_cliced;
    bool kat4_cliced;
    bool kat3_cliced;
    bool kat2_cliced;
    bool kat1_cliced;
    bool kat_zemin_cliced;
    /// <summary>
    /// After Awake, only Bg_Kontrol_Et writes these, and only to set them, so once a tower is
    /// chosen every later enemy click goes to the last tower chosen.
    /// </summary>
    GameObject son_secilen_kule;
    bool secili_kule_varmi;

    public GameObject dusman_kat5;
    public GameObject dusman_kat4;
    public GameObject dusman_kat3;
    public GameObject dusman_kat2;
    public GameObject dusman_kat1;
    public GameObject dusman_kat_zemin;

    float time0;
    float time1;
    float time2;
    float time3;
    float time4;

    bool DusmanaDonBoll;

    /// <summary>
    /// Slots are picked by tower name: kat_Zemin is 0, and kat1 to kat5 are 1 to 5.
    /// </summary>
    bool[] kuleler_ates_bool = new bool[6];
    /// <summary>
    /// Unity reports a destroyed object as equal to null, so a destroyed enemy stops both firing
    /// and re-aiming for its slot.
    /// </summary>
    GameObject[] katlarin_dusmani = new GameObject[6];

    public float interpolationPeriod = 3f;

    public GameObject[] _katlar
    {
        get
        {
            return katlar;
        }
    }

    void MuzikAyarla()
    {
        // A name starting with a slash is read as a path from the scene root; if the object is
        // absent, the next call throws.
        GameObject bgmSource = GameObject.Find("/SoundManager/BgmSource");
        AudioSource audioSource = bgmSource.GetComponent<AudioSource>();
        audioSource.volume = 0.1f;
    }
    void Awake()
    {
        katlarSayi = katlar.Length;

        kuleler_ates_bool[0] = false;
        kuleler_ates_bool[1] = false;
        kuleler_ates_bool[2] = false;
        kuleler_ates_bool[3] = false;
        kuleler_ates_bool[4] = false;

        kat5_cliced = false;
        kat4_cliced = false;
        kat3_cliced = false;
        kat2_cliced = false;
        kat1_cliced = false;
        kat_zemin_cliced = false;
        secili_kule_varmi = false;

    }
    private void Start()
    {
        StartCoroutine(AtesTekrarDeneme());
        MuzikAyarla();
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            UpdateDevami();
        }
        // Both checks can pass in the same frame, in which case the raycast and its handling run
        // twice.
        if (Input.touchCount > 0)
        {
            UpdateDevami();
        }

        Dusmana_Don_Kontrol();
    }

    void UpdateDevami()
    {
        Vector2 mouseWorldPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
            Camera.main.ScreenToWorldPoint(Input.mousePosition).y);

        // With a zero direction and zero distance, the raycast returns a collider lying under the
        // point itself.
        RaycastHit2D hit2d = Physics2D.Raycast(mouseWorldPos, Vector2.zero, 0f);
        if (hit2d.transform == null)
        {
            return;
        }
        GameObject go = hit2d.transform.gameObject;
        Bg_Kontrol_Et(go);

        Dusmana_Don(go);
    }

    private System.Collections.IEnumerator AtesTekrarDeneme()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            // A slot fires only when it is armed and its target still exists; slots 0 to 3 share
            // one prefab, while slots 4 and 5 each load their own.
            if (kuleler_ates_bool[0] == true && katlarin_dusmani[0] != null)
            {
                GameObject go = (GameObject)Resources.Load("mermi1");
                denemeates(go, katlar[0]);
            }
            if (kuleler_ates_bool[1] == true && katlarin_dusmani[1] != null)
            {
                GameObject go = (GameObject)Resources.Load("mermi1");
                denemeates(go, katlar[1]);
            }
            if (kuleler_ates_bool[2] == true && katlarin_dusmani[2] != null)
            {
                GameObject go = (GameObject)Resources.Load("mermi1");
                denemeates(go, katlar[2]);
            }
            if (kuleler_ates_bool[3] == true && katlarin_dusmani[3] != null)
            {
                GameObject go = (GameObject)Resources.Load("mermi1");
                denemeates(go, katlar[3]);
            }
            if (kuleler_ates_bool[4] == true && katlarin_dusmani[4] != null)
            {
                GameObject go = (GameObject)Resources.Load("mermi4");
                denemeates(go, katlar[4]);
            }
            if (kuleler_ates_bool[5] == true && katlarin_dusmani[5] != null)
            {
                // The turning part's child 0 must carry an Animator with an "ates" trigger, which
                // is reset and set again on each shot.
                Animator m_Animator = katlar[5].transform.GetChild(1).transform.GetChild(0).GetComponent<Animator>();
                m_Animator.ResetTrigger("ates");
                m_Animator.SetTrigger("ates");
                GameObject go = (GameObject)Resources.Load("mermi3");
                denemeates(go, katlar[5]);
            }
        }
    }

    private void denemeates(GameObject mermi, GameObject ates_eden_Kule)
    {
        // Spawns at the muzzle, the second child of the turning part, with a z angle taken from
        // that part's local Euler angles.
        GameObject go = ates_eden_Kule.transform.GetChild(1).GetChild(1).gameObject;

        GameObject Mermi = Instantiate(
            mermi,
            go.transform.position,
            Quaternion.Euler(new Vector3(
                ates_eden_Kule.transform.GetChild(1).gameObject.transform.rotation.x,
                ates_eden_Kule.transform.GetChild(1).gameObject.transform.rotation.y,
                ates_eden_Kule.transform.GetChild(1).gameObject.transform.localEulerAngles.z)
                )
            );
    }

    void Dusmana_Don(GameObject go)
    {
        if (go.tag == "Dusman")
        {
            // The selected tower's turning part snaps to face the enemy at once; slots 1 to 4 keep
            // tracking it afterwards in Dusmana_Don_Kontrol.
            if (secili_kule_varmi)
            {
                GameObject secili_kule = son_secilen_kule.transform.GetChild(1).gameObject;

                Vector3 difference = go.transform.position - secili_kule.transform.position;
                float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
                secili_kule.transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
                DusmanaDonBoll = true;
            }
            Bg_Pasif_Et();

            // With no tower selected, the name is null and no slot matches. Example: after
            // selecting kat3, clicking an enemy arms slot 3 and targets that enemy, replacing any
            // earlier target in that slot.
            string kulemiz = son_secilen_kule != null ? son_secilen_kule.gameObject.name : null;
            if (kulemiz == "kat_Zemin")
            {
                kuleler_ates_bool[0] = true;
                katlarin_dusmani[0] = go;
            }

            if (kulemiz == "kat1")
            {
                kuleler_ates_bool[1] = true;
                katlarin_dusmani[1] = go;
            }
            if (kulemiz == "kat2")
            {
                kuleler_ates_bool[2] = true;
                katlarin_dusmani[2] = go;
            }
            if (kulemiz == "kat3")
            {
                kuleler_ates_bool[3] = true;
                katlarin_dusmani[3] = go;
            }
            if (kulemiz == "kat4")
            {
                kuleler_ates_bool[4] = true;
                katlarin_dusmani[4] = go;
            }
            if (kulemiz == "kat5")
            {
                kuleler_ates_bool[5] = true;
                katlarin_dusmani[5] = go;
            }
        }
    }

    void Dusmana_Don_Kontrol()
    {
        // Slots 0 and 5 are not re-aimed here and keep the angle set at the moment of assignment.
        if (katlarin_dusmani[1] != null)
        {
            GameObject yenitower1 = katlar[1].transform.GetChild(1).gameObject;

            Vector3 difference = katlarin_dusmani[1].transform.position - yenitower1.transform.position;
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            yenitower1.transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
        }
        if (katlarin_dusmani[2] != null)
        {
            GameObject yenitower1 = katlar[2].transform.GetChild(1).gameObject;

            Vector3 difference = katlarin_dusmani[2].transform.position - yenitower1.transform.position;
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            yenitower1.transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
        }
        if (katlarin_dusmani[3] != null)
        {
            GameObject yenitower1 = katlar[3].transform.GetChild(1).gameObject;

            Vector3 difference = katlarin_dusmani[3].transform.position - yenitower1.transform.position;
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            yenitower1.transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
        }
        if (katlarin_dusmani[4] != null)
        {
            GameObject yenitower1 = katlar[4].transform.GetChild(1).gameObject;

            Vector3 difference = katlarin_dusmani[4].transform.position - yenitower1.transform.position;
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            yenitower1.transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
        }
    }

    private void Bg_Kontrol_Et(GameObject go)
    {
        if (go.tag == "Ben")
        {
            GameObject aktifBg = go.transform.GetChild(0).gameObject;
            // Other highlights are not cleared here, so several can stay visible until the next
            // enemy click runs Bg_Pasif_Et.
            aktifBg.active = true;
            secili_kule_varmi = true;
            son_secilen_kule = go;
        }
    }

    private void Bg_Pasif_Et()
    {
        foreach (GameObject go in katlar)
        {
            // Every element of katlar must be non-null and have a child, or this loop throws.
            GameObject aktifBg = go.transform.GetChild(0).gameObject;
            aktifBg.active = false;
        }
    }

}
