/*
 * Runs a shop scene where the player spends a saved coin balance to add floors to a tower, upgrade
 * them, fit weapons on them and buy bonus items. The tower layout (floor levels and weapons per
 * slot) is read from and written to Player.json in the persistent data folder. Coins and bonus
 * counts live in PlayerPrefs. A touch on a floor selects it by index; that index (aktifKule) and
 * the selection flag (kuleSecildimi) then drive the upgrade and weapon purchase methods. Every
 * purchase checks the in-memory balance, rebuilds the affected prefabs under the slot objects,
 * saves, and refreshes prices, masks and the animated coin text.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ShopMenager : MonoBehaviour
{
    [Header("Genel Değerler ------------------------------------------------------------------------")] 
    public float MaxKatGucu;
    public float MaxKatBarUzunlugu;
        
    /// <summary>
    /// Divisor for the weapon damage bar, used the same way as MaxKatGucu.
    /// </summary>
    public float MaxSilahHasarGucu;
    public float MaxSilahHasarBarUzunlugu;
    
    /// <summary>
    /// Divisor for the weapon speed bar, read from each weapon's hiz value.
    /// </summary>
    public float MaxSilahHizGucu;
    public float MaxSilahHizBarUzunlugu;
    
    [Header("Kat ekleme Noktları ------------------------------------------------------------------------")] 
    public GameObject[] kat_ekleme_noktasi;
    public GameObject KatekleNoktasiUsttenDusme;

    [Header("Güç ve Ücretleri ----------------------------------------------------------------------")]
    public List<int> katlarEklemePara;
    /// <summary>
    /// Per-level floor data indexed by floor level; its Count is the number of levels, so level
    /// Count-1 is treated as max.
    /// </summary>
    public List<KatlarShopModel> katlarGucPara;
    /// <summary>
    /// Per-weapon data indexed by weapon id: price, damage (guc) and speed (hiz).
    /// </summary>
    public List<SilahlarShopModel> silahlarGucPara;
    /// <summary>
    /// Per-bonus prices indexed by bonus id 0 to 3, matching the PlayerPrefs keys handled in
    /// BonusEkle.
    /// </summary>
    public List<BonuslarShopModel> bonuslarGucPara;

    [Header("Nesneler ------------------------------------------------------------------------------")]
    public GameObject genelParaText;
    public GameObject shopGenelParaText;
    
    [Header("Nesneler Kat ------------------------------------------------------------------------------")]
    public GameObject katlarBarMaske;
    public GameObject katEkleParaText;
    public GameObject katYukseltParaText;
   
    
    
    [Header("Nesneler Silah ------------------------------------------------------------------------------")]
    public GameObject silahlarHasarBarMaske;
    public GameObject silahlarHizBarMaske;
    public GameObject silahlarBuyParaText;
    
   
    [Header("Nesneler Bonus ------------------------------------------------------------------------------")]
    public GameObject bonuslarBuyParaText;
    
  

    [Header("Menü Geçişleri ------------------------------------------------------------------------")] 
    public GameObject PanelKule;
    public GameObject PanelSilah;
    public GameObject PanelBonus;
    
    public GameObject PanelKuleBtn;
    public GameObject PanelSilahBtn;
    public GameObject PanelBonusBtn;
    
    public GameObject PanelKuleKupru;
    public GameObject PanelsilahKupru;
    public GameObject PanelBonusKupru;
    
    [Header("Kat Panelleri ------------------------------------------------------------------------")] 
    public GameObject KatMini;
    public GameObject KatBig;
    
    [Header("Silah Panelleri ------------------------------------------------------------------------")] 
    public GameObject SilahMini;
    public GameObject SilahBig;
    
    [Header("Bonus Panelleri ------------------------------------------------------------------------")] 
    public GameObject BonusMini;
    public GameObject BonusBig;
    public GameObject BonusTextBig;
    public GameObject BonusTextMini;
    public GameObject BonusKorumaText;
    public GameObject BonusIksirText;
    public GameObject BonusDondurmaText;
    public GameObject BonusBombaText;
    
    [Header("Button Maskeleri ------------------------------------------------------------------------")]
    public GameObject btnKatEkleMaske;
    public GameObject btnKatYukseltMaske;
    public GameObject btnKatYukseltMaxMaske;
    public GameObject btnSilahAlMaske;
    
    [Header("Animasyonlar ------------------------------------------------------------------------")] 
    public GameObject centerPanelAnim;
    public GameObject upPanelAnim;
    public GameObject kuleAnim;
    
    public GameObject loadingSilahAnim;
    public GameObject loadingMermiAnim;

   
    
    [Header("Info Panelleri ------------------------------------------------------------------------")]
    public GameObject PanelLoading;
    public GameObject PanelParaYetersiz;
    public GameObject PanelMaxKat;
    public GameObject PanelKeleSec;
    public GameObject PanelMaxKule;
    public GameObject PanelSatis;
    public GameObject PanelBasarisiz;
    
    [Header("Sesler ------------------------------------------------------------------------")]
    public AudioClip BasariliIslemSesi;
    public AudioClip BasarisizliIslemSesi;
    
    
    /// <summary>
    /// Loaded tower state; Katlar[i] is the floor level in slot i and Silahlar[i] the weapon id,
    /// with -1 meaning empty.
    /// </summary>
    private PlayerModel pm;
    private List<PlayerModel> CPUpm ;
    /// <summary>
    /// Set by RaykestBul and read right after by KulelerTiklandi within the same touch.
    /// </summary>
    RaycastHit2D hit;
    /// <summary>
    /// True after a floor is tapped; weapon buying and floor upgrades require it, and an upgrade
    /// clears it again.
    /// </summary>
    private bool kuleSecildimi=false;
    private GameObject aktifresmi;
    /// <summary>
    /// Slot index of the tapped floor, parsed from its parent's name; defaults to 0 before any tap.
    /// </summary>
    private int aktifKule = 0;
    /// <summary>
    /// In-memory coin balance; ParaGoster loads it from PlayerPrefs "para" and ParaEksilt writes it
    /// back after each purchase.
    /// </summary>
    private float para=0;
    private int secilenSilahId=0;
    private int secilenBonusId=0;
    private float paraSayDuration = 0.5f; // Time (in seconds) it takes to count the coins
    private AudioSource sesNesnesi;
    private float timeLoadSahne=0f;
    private bool sayfaYuklendimi=false;

    /// <summary>
    /// The order matters: PlayerOku must load pm before SonrakiKatFiyat reads pm.KatSayisi.
    /// ParaGoster must load the balance before any purchase, because para starts at 0. Each
    /// IlkAcilis call selects index 0, so every Big and Mini panel needs at least one child.
    /// </summary>
    void Start()
    {
        PanelLoading.SetActive(false);
        PanelSatis.SetActive(false);
        
        PlayerOku();         // Player bilgisini okur
        PanelKuleAktive();  // İlk açılışta varsayılan panel belirlenir
        
        KatBigPaneliIlkAcilis(0);  // Varsayılan olarak KatBig geçişi
        KatSmallPaneliIlkAcilis(0); // Varsayılan olarak KatSmall geçişi
        KatBarAyarla(0); // İlk açılışta Kat barı 0
        
        SilahBigPaneliIlkAcilis(0);  // Varsayılan olarak SilahBig geçişi
        SilahSmallPaneliIlkAcilis(0); // Varsayılan olarak SilahSmall geçişi
        SilahHasarBarAyarla(0); // İlk açılışta Silah barı 0
        SilahHizBarAyarla(0); // İlk açılışta Silah barı 0
        
        SilahfiyatGoster();
        
        
        BonusBigPaneliIlkAcilis(0);  // Varsayılan olarak BonusBig geçişi
        BonusSmallPaneliIlkAcilis(0); // Varsayılan olarak BonusSmall geçişi
        BonusBigTextPaneliIlkAcilis(0);
        BonusMiniTextPaneliIlkAcilis(0);
        BonusFiyatGoster(0);
        BonusGoster();
        
        ParaGoster(); //Kullanıcı parası gösterilir
        
        
        SonrakiKatFiyat(); //Yeni kat ekleme  fiyatı güncellenir
        
        MuzikAyarla();
        
        // Assigned last, so the success and failure sounds only work once Start has finished.
        sesNesnesi = gameObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Overwrites the in-memory balance only; nothing is saved to PlayerPrefs and the coin text is
    /// not refreshed here.
    /// </summary>
    public void MagazaSatisParaAyarla(float alinanPara)
    {
        para = alinanPara;
    }
    
    private void MuzikAyarla()
    {
        // The leading slash makes Find look only for a root-level object with this name.
        GameObject soundManager = GameObject.Find("/SoundManager");
        soundManager.GetComponent<SoundManager>().MuzikSesiAyarla(0.5f,true);
    }
    
    /// <summary>
    /// Blocks the buy-weapon button while no floor is selected; SilahfiyatGoster refines this by
    /// also blocking when the chosen weapon is already fitted.
    /// </summary>
    private void MaskeleriAyarla()
    {
        if (kuleSecildimi)
        {
            btnSilahAlMaske.SetActive(false);
        }
        else
        {
            btnSilahAlMaske.SetActive(true);
        }
    }
    

    /// <summary>
    /// Writes a fresh save: two floors at level 0, each with weapon 0, and the four other slots
    /// empty (-1). It also copies the bundled level data into the persistent folder, sets 2000
    /// coins and 3 of each bonus, then rebuilds the scene tower from the new save.
    /// </summary>
    public void ResetKAyit()
    {
        int[] Katlar = { 0, 0, -1, -1, -1, -1 };
        int[] Silahlar = { 0, 0, -1, -1, -1, -1 };

        pm = new PlayerModel();
        pm.KatSayisi = 2;
        pm.Katlar = Katlar;
        pm.Silahlar = Silahlar;

        string saveString = JsonUtility.ToJson(pm);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Player.json"), saveString);
        
        string path = "json/LevelsData";
        // Loads Resources/json/LevelsData and round-trips it through JsonUtility before writing it
        // as LevelsData.json.
        TextAsset jsonFile = Resources.Load <TextAsset>(path);
        LevelDataList lvl = JsonUtility.FromJson<LevelDataList>(jsonFile.text);
        
        string lvlStr = JsonUtility.ToJson(lvl);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "LevelsData.json"), lvlStr);

        PlayerPrefs.SetInt("ilkkayit",1);
        PlayerPrefs.SetFloat("para", 2000);
        PlayerPrefs.SetFloat("koruma",3);
        PlayerPrefs.SetFloat("iksir",3);
        PlayerPrefs.SetFloat("dondurma",3);
        PlayerPrefs.SetFloat("bomba",3);
        
        // The shown floors make way for the reset tower, and no floor stays selected.
        foreach (GameObject nokta in kat_ekleme_noktasi)
        {
            foreach (Transform kat in nokta.transform)
            {
                Destroy(kat.gameObject);
            }
        }
        // Cleared before rebuilding because aktifKule may point at a slot that no longer holds the
        // same floor.
        kuleSecildimi = false;
        // Reloads pm from the file just written and instantiates its floors and weapons again.
        PlayerOku();
        ParaGoster();
        BonusGoster();
        SonrakiKatFiyat();
    }

    private void PlayerKaydet()
    {
        string saveString = JsonUtility.ToJson(pm);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Player.json"), saveString);
    }

    private void PlayerOku()
    {
        // File.ReadAllText throws if Player.json does not exist yet, so a save must have been
        // written before this scene starts.
        string loadString = File.ReadAllText(Path.Combine(Application.persistentDataPath, "Player.json"));
        pm = JsonUtility.FromJson<PlayerModel>(loadString);
        AcilisKatlariEklePlayer();
    }

    /// <summary>
    /// For each of the first KatSayisi slots with a level other than -1, instantiates Resources
    /// prefab "katlar/kat" + level under that slot. If the slot also has a weapon, instantiates
    /// "silahlar/silah" + id under the floor's first child, which acts as the weapon mount. For
    /// example, level 2 with weapon 1 loads katlar/kat2 and silahlar/silah1.
    /// </summary>
    private void AcilisKatlariEklePlayer()
    {
        for (int i = 0; i < pm.KatSayisi; i++)
        {
            if (i >= pm.KatSayisi)
            {
                kat_ekleme_noktasi[i] = null;
            }
            else
            {
                if (pm.Katlar[i] != -1)
                {
                    string konum = "katlar/kat" + pm.Katlar[i];
                    GameObject obj = (GameObject) Resources.Load(konum);
                    GameObject kat = Instantiate(obj,
                        kat_ekleme_noktasi[i].transform.position, Quaternion.identity);
                    kat.transform.parent = kat_ekleme_noktasi[i].transform;

                    if (pm.Silahlar[i] != -1)
                    {
                        string konumSilah = "silahlar/silah" + pm.Silahlar[i];
                        GameObject objSilah = (GameObject) Resources.Load(konumSilah);
                        GameObject kutuSilah = Instantiate(objSilah,
                            kat.transform.GetChild(0).position, Quaternion.identity);
                        kutuSilah.transform.parent = kat.transform.GetChild(0).transform;
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
        }

        // Only the first touch, and only in the frame it begins, triggers a selection attempt.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                RaykestBul();
                KulelerTiklandi();
            }
        }
    }

    /// <summary>
    /// Casts with a zero direction and zero distance, so it only hits a 2D collider lying under the
    /// screen point. The point is Input.mousePosition converted to world space with the main
    /// camera.
    /// </summary>
    private void RaykestBul()
    {
        hit = Physics2D.Raycast(
            new Vector2(
                Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                Camera.main.ScreenToWorldPoint(Input.mousePosition).y)
            , Vector2.zero, 0f);
    }

    /// <summary>
    /// A hit only counts if the object is tagged "Ben". Its parent's name is split on "-", and the
    /// second piece is the slot index. For example, a parent named "A-3" selects slot 3. The
    /// highlight of every floor is switched off before the tapped one is lit, so only one floor
    /// shows as selected.
    /// </summary>
    private void KulelerTiklandi()
    {
        if (hit)
        {
            GameObject obj = hit.transform.gameObject;
            string name = obj.name;

            if (obj.transform.tag == "Ben")
            {
                KuleleriPasifEt();
                ArkaPlanAktif(obj);
                // A parent name without a hyphen leaves gelen with one element, and gelen[1]
                // throws.
                string[] gelen = obj.transform.parent.name.Split(new[] {"-"}, System.StringSplitOptions.None);
                SonrakiUpgrade(gelen[1]);
                
                kuleSecildimi = true;
                SilahfiyatGoster();
                MaskeleriAyarla();
            }
        }
    }
    

    /// <summary>
    /// Enables the SpriteRenderer on the child named "ana_aktif_bg"; Find throws if that child is
    /// missing.
    /// </summary>
    private void ArkaPlanAktif(GameObject go)
    {
        string name = go.name;
        aktifresmi =  go.transform.Find("ana_aktif_bg").gameObject;
        aktifresmi.GetComponent<SpriteRenderer>().enabled = true;
    }
    
    private void ArkaPlanPasif(GameObject go)
    {
        aktifresmi =  go.transform.Find("ana_aktif_bg").gameObject;
        aktifresmi.GetComponent<SpriteRenderer>().enabled = false;
    }

    /// <summary>
    /// Turns off the third child of each slot's floor instance, which is taken to be the same
    /// highlight that ArkaPlanAktif turns on. Empty slots are skipped by the childCount check.
    /// </summary>
    private void KuleleriPasifEt()
    {
        for (int i = 0; i < kat_ekleme_noktasi.Length; i++)
        {
            if (kat_ekleme_noktasi[i].transform.childCount>0)
            {
                kat_ekleme_noktasi[i].transform.GetChild(0).GetChild(2).transform.GetComponent<SpriteRenderer>().enabled= false;
            }
        }
    }

    /// <summary>
    /// Shows only child katId of KatBig; an index at or past childCount throws.
    /// </summary>
    private void KatBigPaneliIlkAcilis(int katId)
    {
        int pCount = KatBig.transform.childCount;
        for (var i = 0; i < pCount; i++)
        {
            KatBig.transform.GetChild(i).gameObject.SetActive(false);
        }

        KatBig.transform.GetChild(katId).gameObject.SetActive(true);
    }

    /// <summary>
    /// In each mini item the first child is the selection marker; all are hidden, then the one for
    /// katId is shown.
    /// </summary>
    private void KatSmallPaneliIlkAcilis(int katId)
    {
        int pCount = KatMini.transform.childCount;
        for (var i = 0; i < pCount; i++)
        {
            KatMini.transform.GetChild(i).gameObject.transform.GetChild(0).transform.gameObject.SetActive(false);
        }

        KatMini.transform.GetChild(katId).gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
    }

    public void KatBarAyarla(int katId)
    {
        float g = katlarGucPara[katId].guc;
        // (100 / 100) is integer division equal to 1, so the fill is just guc / MaxKatGucu;
        // Image.fillAmount clamps it to 0..1.
        float barmax = (g / MaxKatGucu) * (100 / 100);

        katlarBarMaske.GetComponent<Image>().fillAmount = barmax;
    }

    /// <summary>
    /// Switches the big preview, the mini marker and the power bar to floor type katId together;
    /// this does not change the tower itself.
    /// </summary>
    public void KatlarMiniBtn(int katId)
    {
        KatBigPaneliIlkAcilis(katId);
        KatSmallPaneliIlkAcilis(katId);
        KatBarAyarla(katId);
    }

    private void SilahBigPaneliIlkAcilis(int silahId)
    {
        int pCount = SilahBig.transform.childCount;
        for (var i = 0; i < pCount; i++)
        {
            SilahBig.transform.GetChild(i).gameObject.SetActive(false);
        }

        SilahBig.transform.GetChild(silahId).gameObject.SetActive(true);
    }

    private void SilahSmallPaneliIlkAcilis(int silahId)
    {
        int pCount = SilahMini.transform.childCount;
        for (var i = 0; i < pCount; i++)
        {
            SilahMini.transform.GetChild(i).gameObject.transform.GetChild(0).transform.gameObject.SetActive(false);
        }

        SilahMini.transform.GetChild(silahId).gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
    }

    /// <summary>
    /// Fill = weapon guc / MaxSilahHasarGucu, e.g. guc 30 with max 60 gives 0.5.
    /// </summary>
    public void SilahHasarBarAyarla(int silahId)
    {
        float g = silahlarGucPara[silahId].guc;
        float barmax = (g / MaxSilahHasarGucu) * (100 / 100);

        silahlarHasarBarMaske.GetComponent<Image>().fillAmount = barmax;
    }
    public void SilahHizBarAyarla(int silahId)
    {
        // Same as the damage bar but uses the weapon's hiz against MaxSilahHizGucu.
        float g = silahlarGucPara[silahId].hiz;
        float barmax = (g / MaxSilahHizGucu) * (100 / 100);

        silahlarHizBarMaske.GetComponent<Image>().fillAmount = barmax;
    }

    /// <summary>
    /// Shows the chosen weapon's price. The buy mask stays active when no floor is selected or the
    /// chosen weapon is already fitted on the selected slot. For example, if slot 1 holds weapon 2
    /// and weapon 2 is chosen, buying is blocked.
    /// </summary>
    public void SilahfiyatGoster()
    {
        float p = silahlarGucPara[secilenSilahId].para;
        silahlarBuyParaText.GetComponent<TextMeshProUGUI>().text = p.ToString();
        
        if (kuleSecildimi)
        {
            if (secilenSilahId == pm.Silahlar[aktifKule])
            {
                btnSilahAlMaske.SetActive(true);
            }
            else
            {
                btnSilahAlMaske.SetActive(false);
            }
        }
        else
        {
            btnSilahAlMaske.SetActive(true);
        }
        
    }
    
    /// <summary>
    /// Stores the choice first, because SilahfiyatGoster and SilahEkle both read secilenSilahId
    /// rather than a parameter.
    /// </summary>
    public void SilahlarMiniBtn(int silahId)
    {   
        secilenSilahId = silahId;
        SilahBigPaneliIlkAcilis(silahId);
        SilahSmallPaneliIlkAcilis(silahId);
        SilahHasarBarAyarla(silahId);
        SilahHizBarAyarla(silahId);
        SilahfiyatGoster();
    }
    
    private void BonusBigPaneliIlkAcilis(int bonusId)
    {
        int pCount = BonusBig.transform.childCount;
        for (var i = 0; i < pCount; i++)
        {
            BonusBig.transform.GetChild(i).gameObject.SetActive(false);
        }

        BonusBig.transform.GetChild(bonusId).gameObject.SetActive(true);
    }

    private void BonusSmallPaneliIlkAcilis(int bonusId)
    {
        int pCount = BonusMini.transform.childCount;
        for (var i = 0; i < pCount; i++)
        {
            BonusMini.transform.GetChild(i).gameObject.transform.GetChild(0).transform.gameObject.SetActive(false);
        }

        BonusMini.transform.GetChild(bonusId).gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
    } 
    
    private void BonusMiniTextPaneliIlkAcilis(int bonusId)
    {
        int pCount = BonusTextMini.transform.childCount;
        for (var i = 0; i < pCount; i++)
        {
            BonusTextMini.transform.GetChild(i).gameObject.SetActive(false);
        }

        BonusTextMini.transform.GetChild(bonusId).gameObject.SetActive(true);
    } 
    
    private void BonusBigTextPaneliIlkAcilis(int bonusId)
    {
        int pCount = BonusTextBig.transform.childCount;
        for (var i = 0; i < pCount; i++)
        {
            BonusTextBig.transform.GetChild(i).gameObject.SetActive(false);
        }

        BonusTextBig.transform.GetChild(bonusId).gameObject.SetActive(true);
    }
    
    /// <summary>
    /// secilenBonusId is set before BonusFiyatGoster, which reads the field.
    /// </summary>
    public void BonuslarMiniBtn(int bonusId)
    {   
        secilenBonusId = bonusId;
        BonusBigPaneliIlkAcilis(bonusId);
        BonusSmallPaneliIlkAcilis(bonusId);
        BonusMiniTextPaneliIlkAcilis(bonusId);
        BonusBigTextPaneliIlkAcilis(bonusId);
        BonusFiyatGoster(bonusId);
       
    }

    /// <summary>
    /// The price comes from secilenBonusId; the bonusId argument is not read, so callers set the
    /// field first.
    /// </summary>
    public void BonusFiyatGoster(int bonusId)
    {
        float p = bonuslarGucPara[secilenBonusId].para;
        bonuslarBuyParaText.GetComponent<TextMeshProUGUI>().text = p.ToString();
    }
    
    /// <summary>
    /// Shows the stored counts for the four bonus keys; a missing key shows 0.
    /// </summary>
    private void BonusGoster()
    {
        BonusKorumaText.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetFloat("koruma").ToString();
        BonusIksirText.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetFloat("iksir").ToString();
        BonusDondurmaText.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetFloat("dondurma").ToString();
        BonusBombaText.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetFloat("bomba").ToString();
    }

    /// <summary>
    /// Shows the tower panel and its indicator object and hides the other two; the weapon and bonus
    /// variants follow the same pattern.
    /// </summary>
    public void PanelKuleAktive()
    {
        SoundManager.Instance.ButtonSesiCal();
        PanelKule.SetActive(true);
        PanelSilah.SetActive(false);
        PanelBonus.SetActive(false);
        
        PanelKuleBtn.GetComponent<Image>().color = new Color(255f, 255f, 255f, 1f);
        PanelSilahBtn.GetComponent<Image>().color = new Color(255f,255f,255f,1f);
        PanelBonusBtn.GetComponent<Image>().color = new Color(255f,255f,255f,1f);
        
        PanelKuleKupru.SetActive(true);
        PanelsilahKupru.SetActive(false);
        PanelBonusKupru.SetActive(false);
    }

    public void PanelSilahAktive()
    {
        SoundManager.Instance.ButtonSesiCal();
        PanelKule.SetActive(false);
        PanelSilah.SetActive(true);
        PanelBonus.SetActive(false);
        
        PanelKuleBtn.GetComponent<Image>().color = new Color(255f, 255f, 255f, 1f);
        PanelSilahBtn.GetComponent<Image>().color = new Color(255f,255f,255f,1f);
        PanelBonusBtn.GetComponent<Image>().color = new Color(255f,255f,255f,1f);
        
        PanelKuleKupru.SetActive(false);
        PanelsilahKupru.SetActive(true);
        PanelBonusKupru.SetActive(false);
    }
    
    public void PanelBonusAktive()
    {
        SoundManager.Instance.ButtonSesiCal();
        PanelKule.SetActive(false);
        PanelSilah.SetActive(false);
        PanelBonus.SetActive(true);
        
        PanelKuleBtn.GetComponent<Image>().color = new Color(255f, 255f, 255f, 1f);
        PanelSilahBtn.GetComponent<Image>().color = new Color(255f,255f,255f,15f);
        PanelBonusBtn.GetComponent<Image>().color = new Color(255f,255f,255f,1f);
        
        PanelKuleKupru.SetActive(false);
        PanelsilahKupru.SetActive(false);
        PanelBonusKupru.SetActive(true);
    }

    /// <summary>
    /// Shows the price of the next floor, read with the current count as index. For example, with 2
    /// floors the text shows katlarEklemePara[2]. With 0 floors, or with 6 or more, t stays 0, and
    /// KatEklemeKapasite then replaces the text with "Max" at 6 or more.
    /// </summary>
    private void SonrakiKatFiyat()
    {
        int t = 0;
        if (pm.KatSayisi < 6)
        {
            btnKatEkleMaske.SetActive(false);
            if (pm.KatSayisi == 1)
            {
                t = katlarEklemePara[pm.KatSayisi];
            }else if (pm.KatSayisi == 2)
            {
                t = katlarEklemePara[pm.KatSayisi];
            }else if (pm.KatSayisi == 3)
            {
                t = katlarEklemePara[pm.KatSayisi];
            }else if (pm.KatSayisi == 4)
            {
                t = katlarEklemePara[pm.KatSayisi];
            }else if (pm.KatSayisi == 5)
            {
                t = katlarEklemePara[pm.KatSayisi];
            }
        }

        katEkleParaText.GetComponent<TextMeshProUGUI>().text = t.ToString();
        
        KatEklemeKapasite();
    }

    /// <summary>
    /// Six floors is the cap: below it the add button is unblocked, at or above it the button is
    /// masked and the price reads "Max".
    /// </summary>
    private void KatEklemeKapasite()
    {
        if (pm.KatSayisi < 6)
        {
            btnKatEkleMaske.SetActive(false);
        }
        else
        {
            btnKatEkleMaske.SetActive(true);
            katEkleParaText.GetComponent<TextMeshProUGUI>().text = "Max";
        }
    }

    /// <summary>
    /// Selects slot id and shows the price of the next level for its floor. When the current level
    /// is the last entry in katlarGucPara, it shows "Max" and activates the max mask instead.
    /// </summary>
    private void SonrakiUpgrade(string id)
    {
        // int.Parse throws on text that is not a number.
        var numid = int.Parse(id);
        aktifKule = numid;

        if (pm.Katlar[aktifKule] + 1 < katlarGucPara.Count)
        {
            float t = katlarGucPara[pm.Katlar[numid] + 1].para;
            katYukseltParaText.GetComponent<TextMeshProUGUI>().text = t.ToString();
            btnKatYukseltMaske.SetActive(false);
            btnKatYukseltMaxMaske.SetActive(false);
        }
        else
        {
            katYukseltParaText.GetComponent<TextMeshProUGUI>().text = "Max";
            btnKatYukseltMaske.SetActive(false);
            btnKatYukseltMaxMaske.SetActive(true);
        }


    }

    /// <summary>
    /// Used after an upgrade clears the selection: the upgrade price reads "0" and the button stays
    /// masked until a floor is tapped again.
    /// </summary>
    private void UpgradeResetText()
    {
        katYukseltParaText.GetComponent<TextMeshProUGUI>().text = "0";
        btnKatYukseltMaske.SetActive(true);
    }

    /// <summary>
    /// Adds a level-0 floor into the next empty slot. The price is read with the count before
    /// incrementing, so the amount checked and the amount charged are the same entry. At six floors
    /// the call does nothing, with no sound or panel.
    /// </summary>
    public void KatEkle()
    {
        if (pm.KatSayisi < 6)
        {
            if (para >= katlarEklemePara[pm.KatSayisi])
            {
                // pm.Katlar must have an entry at index KatSayisi, which the six-element save
                // array provides for counts up to 5.
                pm.Katlar[pm.KatSayisi] = 0;

                string konum = "katlar/kat" + 0;
                GameObject obj = (GameObject) Resources.Load(konum);
                GameObject kat = Instantiate(obj,
                    kat_ekleme_noktasi[pm.KatSayisi].transform.position, Quaternion.identity);
                kat.transform.parent = kat_ekleme_noktasi[pm.KatSayisi].transform;

                ParaEksilt(katlarEklemePara[pm.KatSayisi]);

                pm.KatSayisi += 1;
                
                // Saved before the UI refresh so the file matches the new floor even if a later
                // step throws.
                PlayerKaydet();
                SonrakiKatFiyat();
                KatEklemeKapasite();
                BasariliIslemSesiCal();
            }
            else
            {
                PanelParaYetersiz.SetActive(true);
                BasarisizliIslemSesiCal();
            }
        }
    }

    /// <summary>
    /// Replaces the selected floor's instance with the next level's prefab. The old weapon lived
    /// under the destroyed floor, so the saved weapon is instantiated again under the new floor's
    /// mount. The charge uses katlarGucPara[katid], the same entry the balance was checked against.
    /// </summary>
    public void KatYukselt()
    {
        if (kuleSecildimi)
        {
            if (pm.Katlar[aktifKule] + 1 < katlarGucPara.Count)
            {
                if (para >= katlarGucPara[pm.Katlar[aktifKule] + 1].para)
                {
                    // Destroy is deferred to the end of the frame, so the old floor remains a
                    // child of the slot until then.
                    Destroy(kat_ekleme_noktasi[aktifKule].transform.GetChild(0).gameObject);

                    int katid = pm.Katlar[aktifKule] + 1;
                    string konum = "katlar/kat" + katid;
                    GameObject obj = (GameObject) Resources.Load(konum);
                    GameObject kat = Instantiate(obj,
                        kat_ekleme_noktasi[aktifKule].transform.position, Quaternion.identity);
                    kat.transform.parent = kat_ekleme_noktasi[aktifKule].transform;

                    pm.Katlar[aktifKule] = katid;

                    if (pm.Silahlar[aktifKule] != -1)
                    {
                        string konumSilah = "silahlar/silah" + pm.Silahlar[aktifKule];
                        GameObject objSilah = (GameObject) Resources.Load(konumSilah);
                        GameObject kutuSilah = Instantiate(objSilah,
                            kat.transform.GetChild(0).position, Quaternion.identity);
                        kutuSilah.transform.parent = kat.transform.GetChild(0).transform;
                    }

                    PlayerKaydet();

                    // Selection is dropped after an upgrade, so a further upgrade or weapon
                    // purchase needs a new tap.
                    kuleSecildimi = false;
                    UpgradeResetText();
                    ParaEksilt(katlarGucPara[katid].para);
                    
                    SilahfiyatGoster();
                    MaskeleriAyarla();
                    BasariliIslemSesiCal();
                }
                else
                {
                    PanelParaYetersiz.SetActive(true);
                    BasarisizliIslemSesiCal();
                }
            }
        }
    }

    /// <summary>
    /// Fits the chosen weapon onto the selected floor, replacing any weapon already there. Nothing
    /// happens if no floor is selected or the chosen weapon is already fitted.
    /// </summary>
    public void SilahEkle()
    {
        

        // pm.Silahlar[aktifKule] is read before kuleSecildimi, which works because aktifKule
        // starts at 0, a valid index.
        if (secilenSilahId != pm.Silahlar[aktifKule] && kuleSecildimi)
        {
            if (para >= silahlarGucPara[secilenSilahId].para)
            {
                if (pm.Silahlar[aktifKule] != -1)
                {
                    // The existing weapon is the first child of the mount, i.e.
                    // floor.GetChild(0).GetChild(0); it is removed before the new one is placed
                    // under the same mount.
                    Destroy(kat_ekleme_noktasi[aktifKule].transform.GetChild(0).GetChild(0).GetChild(0).gameObject);
                }

                pm.Silahlar[aktifKule] = secilenSilahId;

                string konum = "silahlar/silah" + secilenSilahId;
                GameObject obj = (GameObject) Resources.Load(konum);
                GameObject kutuSilah = Instantiate(obj,
                    kat_ekleme_noktasi[aktifKule].transform.GetChild(0).GetChild(0).position, Quaternion.identity);
                kutuSilah.transform.parent = kat_ekleme_noktasi[aktifKule].transform.GetChild(0).GetChild(0).transform;

                ParaEksilt(silahlarGucPara[secilenSilahId].para);

                PlayerKaydet();
                // Refreshes the weapon panels; since the chosen weapon now matches the fitted one,
                // SilahfiyatGoster masks the buy button.
                SilahlarMiniBtn(secilenSilahId);
                BasariliIslemSesiCal();
            }
            else
            {
                PanelParaYetersiz.SetActive(true);
                BasarisizliIslemSesiCal();
            }
        }
    }

    /// <summary>
    /// Adds one of the chosen bonus to its PlayerPrefs count: 0 is koruma, 1 iksir, 2 dondurma, 3
    /// bomba. An id outside 0 to 3 changes no count, though the price is still deducted.
    /// </summary>
    public void BonusEkle()
    {
        if (para >= bonuslarGucPara[secilenBonusId].para)
        {
            if (secilenBonusId == 0)
            {
                PlayerPrefs.SetFloat("koruma", PlayerPrefs.GetFloat("koruma")+1f);
            } else if (secilenBonusId == 1)
            {
                PlayerPrefs.SetFloat("iksir", PlayerPrefs.GetFloat("iksir")+1f);
            } else if (secilenBonusId == 2)
            {
                PlayerPrefs.SetFloat("dondurma", PlayerPrefs.GetFloat("dondurma")+1f);
            } else if (secilenBonusId == 3)
            {
                PlayerPrefs.SetFloat("bomba", PlayerPrefs.GetFloat("bomba")+1f);
            }
            ParaEksilt(bonuslarGucPara[secilenBonusId].para);
            BonusGoster();
            BasariliIslemSesiCal();
        }
        else
        {
            PanelParaYetersiz.SetActive(true);
            BasarisizliIslemSesiCal();
        }
    }

    /// <summary>
    /// Lowers the balance and saves it at once, then starts the text animation. ParaSayAnim counts
    /// from the old balance (para + p) down to the new one. For example, 2000 minus 500 saves 1500,
    /// and the text runs from 2000 to 1500 over paraSayDuration seconds.
    /// </summary>
    private void ParaEksilt(float p)
    {
        para = para - p;
        PlayerPrefs.SetFloat("para", para);
        
        paraSayDuration = 0.5f;
        ParaSay(p);
    }
    private void ParaGoster() 
    {
        // GetFloat returns 0 when "para" was never set.
        para = PlayerPrefs.GetFloat("para");
        genelParaText.GetComponent<TextMeshProUGUI>().text = para.ToString();
        shopGenelParaText.GetComponent<TextMeshProUGUI>().text = para.ToString();
    }

    /// <summary>
    /// paraAra is the new balance and targetAra the old one; Lerp from targetAra to start moves the
    /// shown number downward each frame. Overlapping purchases start separate coroutines that write
    /// the same texts, and each one finishes by writing its own paraAra.
    /// </summary>
    private IEnumerator ParaSayAnim(int target)
    {
        //Create a variable that's equal to the current value on the coin UI
        int paraAra = (int)para;
        //Then make another variable equal to this new current value + target(whatever the goal value is)
        int targetAra = paraAra + target;

        int start = paraAra;

        //make sure as we count up, we reset the timer!
        for (float timer = 0; timer < paraSayDuration; timer += Time.deltaTime)
        {
            //this piece is basically to calculate the percent of the coin we are at in time so that the start
            //nummber can Lerp(or speed up to) the targber number we selected
            float progress = timer / paraSayDuration;

            //Finally we create a variable for our TotalCoins amount and we change it to our percent multiplied by our targetNUmber
            int totalCoinAra = (int)Mathf.Lerp(targetAra, start, progress);
            // Both coin texts are kept in step so the header and the shop panel show the same
            // number.
            genelParaText.GetComponent<TextMeshProUGUI>().text = totalCoinAra.ToString();
            shopGenelParaText.GetComponent<TextMeshProUGUI>().text = totalCoinAra.ToString();
            yield return null;
        }

        //after the coins are counted up/down to our goal, we set the displayed text equal to our new total
        genelParaText.GetComponent<TextMeshProUGUI>().text = paraAra.ToString();
        shopGenelParaText.GetComponent<TextMeshProUGUI>().text = paraAra.ToString();
    }
    
    //we create a public function that allows us to pass numbers from other scripts to the total coins UI!
    public void ParaSay(float para)
    {
        //here we call the function that creates this effect over time! 
        StartCoroutine(ParaSayAnim((int)para));
    }
    /// <summary>
    /// Loads the scene synchronously, with no loading panel or sound.
    /// </summary>
    public void PlayGame()
    {
        SceneManager.LoadScene("level");
    }

    public void EditLevel()
    {
        SceneManager.LoadScene("olustur");
    }

    /// <summary>
    /// Triggers the exit animations, then ChancePage waits 0.55 seconds before loading the "start"
    /// scene, giving those animations time to play.
    /// </summary>
    public void GotoHome()
    {
        SoundManager.Instance.ButtonSesiCal();
        upPanelAnim.GetComponent<Animator>().SetTrigger("ust");
        centerPanelAnim.GetComponent<Animator>().SetTrigger("center");
        kuleAnim.GetComponent<Animator>().SetTrigger("kule");
        ChancePage("start");
    }
    
    /// <summary>
    /// Loading runs in a coroutine so the button sound and animations are not blocked.
    /// </summary>
    public void ChancePage(string page)
    {
        SoundManager.Instance.ButtonSesiCal();
        StartCoroutine(levelYuklseScyn(page));
    }
    
  
    IEnumerator levelYuklseScyn(string lvlAd){
        
        
        //Bir süre endbeklemek için
        yield return new WaitForSeconds(0.55f);
        
        // The loading panel and its two animators are shown before the async load starts.
        PanelLoading.SetActive(true);
        
        loadingSilahAnim.GetComponent<Animator>().SetBool("start",true);
        loadingMermiAnim.GetComponent<Animator>().SetBool("start",true);
        
        yield return null;
        
        
        //bir bekleme yaptıktan sonra levle yüklemek
         AsyncOperation asyncLoad =  SceneManager.LoadSceneAsync(lvlAd);


         // With activation held, Unity reports progress up to 0.9 until activation is allowed. The
         // loop therefore switches scenes only when loading reaches 0.9 and at least 0.8 seconds
         // have been counted in the loop, so the loading panel stays visible for a minimum time.
         asyncLoad.allowSceneActivation = false;
         while (!sayfaYuklendimi )
         {
             
             // Counts only the frames spent in this loop; the 0.55-second wait before it is not
             // included.
             timeLoadSahne += Time.deltaTime;
             if (asyncLoad.progress >= 0.9f && timeLoadSahne >= 0.8f)
             {
                 sayfaYuklendimi = true;
                 asyncLoad.allowSceneActivation = true;
             }
             
             Debug.Log(asyncLoad.progress);
             Debug.Log("Time = " + timeLoadSahne);
             yield return null;
         }
         
         Debug.Log("Time = " + timeLoadSahne);
         
    }

    /// <summary>
    /// These three methods show an info panel and the failure sound; CloseInfoPanels hides them all
    /// together with the low-coin and failed-action panels.
    /// </summary>
    public void InfoMaxKat()
    {
        PanelMaxKat.SetActive(true);
        BasarisizliIslemSesiCal();
    }
    
    public void InfoKuleSec()
    {
        PanelKeleSec.SetActive(true);
        BasarisizliIslemSesiCal();
    }
    
    public void InfoMaxKule()
    {
        PanelMaxKule.SetActive(true);
        BasarisizliIslemSesiCal();
    }

    public void CloseInfoPanels()
    {
        PanelParaYetersiz.SetActive(false);
        PanelMaxKat.SetActive(false);
        PanelKeleSec.SetActive(false);
        PanelBasarisiz.SetActive(false);
        PanelMaxKule.SetActive(false);
    }

    /// <summary>
    /// The sale panel starts hidden (Start deactivates it) and is toggled by these two methods.
    /// </summary>
    public void OpenSatis()
    {
        SoundManager.Instance.ButtonSesiCal();
        PanelSatis.SetActive(true);
    }

    public void CloseSatis()
    {
        SoundManager.Instance.ButtonSesiCal();
        PanelSatis.SetActive(false);
    }

    /// <summary>
    /// Plays only when the sound setting is on; it reuses the one AudioSource, so a new sound cuts
    /// off one still playing.
    /// </summary>
    private void BasariliIslemSesiCal()
    {
        if (SoundManager.Instance.soundaktifmi)
        {
            sesNesnesi.clip = BasariliIslemSesi;
            sesNesnesi.Play ();
        }
    }

    private void BasarisizliIslemSesiCal()
    {
        if (SoundManager.Instance.soundaktifmi)
        {
            sesNesnesi.clip = BasarisizliIslemSesi;
            sesNesnesi.Play ();
        }
    }
}
