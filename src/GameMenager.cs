/*
 * Runs one level: Awake reads the difficulty and spawns both towers into their slot arrays, and
 * Start sets the music and the text labels. Each Update then runs the bonus cooldown, handles taps
 * that spend freeze or bomb on an enemy floor, and counts the filled slots on both sides. When one
 * side has none, OyunuBitir runs a second later, works out the stars and reports the result. The
 * slot arrays are the shared state: null marks a slot not in use, and a slot with no child is
 * treated as lost. Bonus counts live in PlayerPrefs under the names in bonusAdlari.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level scene controller. It builds the player's tower from Player.json and the enemy tower of
/// level "levelcpu" from LevelsData.json, handles the bonus buttons, counts the level coins and
/// ends the level when one tower is gone.
/// </summary>
public class GameMenager : MonoBehaviour
{
    /// <summary>
    /// Static, and overwritten from PlayerPrefs "zorluk" on every Awake; a missing key gives 0.
    /// </summary>
    public static int zorluk;

    /// <summary>
    /// Player slots by Player.json index; unused ones are set to null in Awake.
    /// </summary>
    [Header("Kat ekleme Noktları ------------------------------------------------------------------------")]
    public GameObject[] kat_ekleme_noktasi;
    /// <summary>
    /// Enemy slots, indexed like the level's Katlar and Silahlar.
    /// </summary>
    public GameObject[] dusman_kat_ekleme_noktasi;
    public GameObject GiftPozisyon;

    [Header("Yazılar ------------------------------------------------------------------------")]
    public GameObject levelParaText;
    public GameObject BonusKorumaText;
    public GameObject BonusIksirText;
    public GameObject BonusDondurmaText;
    public GameObject BonusBombaText;

    /// <summary>
    /// One entry per bonus button, in the order koruma, iksir, dondurma, bomba.
    /// </summary>
    [Header("Bonuslar ------------------------------------------------------------------------")]
    public GameObject[] bonusSecimResimleri;
    /// <summary>
    /// Their fill amount shows how much of the bonus cooldown is left, from 1 down to 0.
    /// </summary>
    public GameObject[] bonusTimerResimleri;
    /// <summary>
    /// Cooldown length, started after each freeze or bomb use.
    /// </summary>
    public float bonusBeklemeSaniye = 5f;
    /// <summary>
    /// Freeze length passed to every enemy weapon hit by the freeze bonus.
    /// </summary>
    public int dondurmaSaniye = 5;
    /// <summary>
    /// -1 means none; otherwise an index into bonusAdlari and bonusSecimResimleri.
    /// </summary>
    public int selectedBonusIndex = -1;

    [Header("Diger Nesneler ------------------------------------------------------------------------")]
    public GameManagerButons gameManagerButons;
    public ReklamMenagerLevel reklamMenagerLevel;

    /// <summary>
    /// PlayerPrefs keys holding each bonus count, in button order.
    /// </summary>
    string[] bonusAdlari = { "koruma", "iksir", "dondurma", "bomba" };
    PlayerModel pm;
    LevelData level;
    float levelPara;
    /// <summary>
    /// Positive while the cooldown runs; BonusSec refuses presses until it reaches 0.
    /// </summary>
    float kalanBeklemeSaniye;
    /// <summary>
    /// Player floors actually spawned, the baseline for the star count.
    /// </summary>
    int kurulanKatSayisi;
    /// <summary>
    /// Set once, so the end is scheduled only once.
    /// </summary>
    bool oyunBitti;
    bool kazandimi;

    void Awake()
    {
        zorluk = PlayerPrefs.GetInt("zorluk");
        // Both towers are spawned in Awake, so the slots are filled before the first Update count;
        // empty slots there would end the level at once.
        KatlariEklePlayer();
        KatlariEkleDusman();
    }

    void Start()
    {
        GameObject.Find("/SoundManager").GetComponent<SoundManager>().MuzikSesiAyarla(0.5f, true);
        BonusGoster();
        levelParaText.GetComponent<TextMeshProUGUI>().text = levelPara.ToString();
    }

    void KatlariEklePlayer()
    {
        string loadString = File.ReadAllText(Path.Combine(Application.persistentDataPath, "Player.json"));
        pm = JsonUtility.FromJson<PlayerModel>(loadString);
        // Player.json's KatSayisi is a count; slots past it stay empty and are dropped.
        for (int i = 0; i < kat_ekleme_noktasi.Length; i++)
        {
            // With KatSayisi 3 and six slots, slots 3 to 5 become null; a slot within the count
            // whose floor id is -1 stays non-null but empty, so KatSay never counts it.
            if (i >= pm.KatSayisi)
            {
                kat_ekleme_noktasi[i] = null;
            }
            else if (pm.Katlar[i] != -1)
            {
                // A weapon id of -1 means the floor is built without a weapon; floor ids pick the
                // prefab from the "katlar" Resources folder.
                KatEkle(kat_ekleme_noktasi[i], "katlar/kat" + pm.Katlar[i], pm.Silahlar[i] != -1 ? "silahlar/silah" + pm.Silahlar[i] : null);
                kurulanKatSayisi++;
            }
        }
    }

    void KatlariEkleDusman()
    {
        string json = File.ReadAllText(Path.Combine(Application.persistentDataPath, "LevelsData.json"));
        LevelDataList levelData = JsonUtility.FromJson<LevelDataList>(json);
        // "levelcpu" is 1-based: level 1 reads Levels[0].
        level = levelData.Levels[PlayerPrefs.GetInt("levelcpu") - 1];
        // Here KatSayisi is the editor's dropdown index, so the level has KatSayisi + 1 floors.
        for (int n = 0; n < dusman_kat_ekleme_noktasi.Length; n++)
        {
            // With KatSayisi 2, slots 0 to 2 get floors and later slots become null; every enemy
            // floor gets a weapon.
            if (n > level.KatSayisi)
            {
                dusman_kat_ekleme_noktasi[n] = null;
            }
            else
            {
                KatEkle(dusman_kat_ekleme_noktasi[n], "dusman/katlar/kat" + level.Katlar[n], "dusman/silahlar/silah" + level.Silahlar[n]);
            }
        }
    }

    void KatEkle(GameObject nokta, string katYolu, string silahYolu)
    {
        // The floor prefab is spawned at the slot and parented to it, which is what KatSay later
        // counts.
        GameObject kat = (GameObject)Instantiate(Resources.Load(katYolu), nokta.transform.position, Quaternion.identity);
        kat.transform.parent = nokta.transform;
        if (silahYolu != null)
        {
            // The weapon is placed at and parented to the floor's first child.
            GameObject silah = (GameObject)Instantiate(Resources.Load(silahYolu), kat.transform.GetChild(0).position, Quaternion.identity);
            silah.transform.parent = kat.transform.GetChild(0).transform;
        }
    }

    void Update()
    {
        BonusTimerAyarla();
        // Runs only while GameManagerButons.isPause is true, once per tap, on the first touch's
        // Began phase.
        if (GameManagerButons.isPause && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
        {
            DusmanaBonus();
        }
        if (!oyunBitti)
        {
            // A floor's death destroys its slot, so a side is gone once none of its slots holds a
            // floor.
            if (KatSay(dusman_kat_ekleme_noktasi) == 0)
            {
                // The enemy side is checked first, so if both towers fall in the same frame, the
                // level counts as won.
                oyunBitti = true;
                kazandimi = true;
                // The delay lets the last coin popup reach CoinSay first.
                Invoke("OyunuBitir", 1f);
            }
            else if (KatSay(kat_ekleme_noktasi) == 0)
            {
                oyunBitti = true;
                kazandimi = false;
                Invoke("OyunuBitir", 1f);
            }
        }
    }

    /// <summary>
    /// Null slots and slots with no children are not counted.
    /// </summary>
    int KatSay(GameObject[] noktalar)
    {
        int sayi = 0;
        foreach (GameObject go in noktalar)
        {
            if (go != null && go.transform.childCount > 0)
            {
                sayi++;
            }
        }
        return sayi;
    }

    void OyunuBitir()
    {
        // Clears the static flag before the result is shown.
        GameManagerButons.isPause = false;
        if (kazandimi)
        {
            int ayakta = KatSay(kat_ekleme_noktasi);
            // Example with 5 floors built: 5 standing give 3 stars, 3 standing give 2 (6 >= 5),
            // and 2 standing give 1 (4 < 5).
            int star = 1;
            if (ayakta == kurulanKatSayisi)
            {
                star = 3;
            }
            else if (ayakta * 2 >= kurulanKatSayisi)
            {
                star = 2;
            }
            // Passes the level number and the enemy's KatSayisi index along with the coins.
            gameManagerButons.Kazandiniz(star, levelPara, PlayerPrefs.GetInt("levelcpu"), level.KatSayisi);
        }
        else
        {
            gameManagerButons.Kaybettiniz(levelPara, level.KatSayisi);
        }
        reklamMenagerLevel.OyunBitti();
    }

    /// <summary>
    /// Freeze (2) and bomb (3) are spent on a tapped enemy floor; shield and potion are spent by
    /// the player's weapons.
    /// </summary>
    void DusmanaBonus()
    {
        // Any other selection, including -1, ignores the tap.
        if (selectedBonusIndex != 2 && selectedBonusIndex != 3)
        {
            return;
        }
        // A zero-length ray at the touched world point returns the collider under it.
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0f);
        if (!hit || hit.transform.tag != "Dusman")
        {
            return;
        }
        if (selectedBonusIndex == 2)
        {
            // Each freeze component under the tapped floor is frozen for dondurmaSaniye.
            foreach (DusmanKuesiniDondurEkKod silah in hit.transform.GetComponentsInChildren<DusmanKuesiniDondurEkKod>())
            {
                silah.DusmanKuleyiDondur(dondurmaSaniye);
            }
        }
        else
        {
            // The bomb is spawned at the first filled player floor, and the tapped floor is set as
            // its target.
            GameObject bomba = (GameObject)Instantiate(Resources.Load("efekler/bomba"), EnAltKat().position, Quaternion.identity);
            bomba.GetComponent<BonusBombaEfek>().hedef = hit.transform;
        }
        // The key is read before selectedBonusIndex is reset, since -1 would be out of range.
        string bonusAdi = bonusAdlari[selectedBonusIndex];
        TimerBgTemizle();
        TimerlerBaslat();
        selectedBonusIndex = -1;
        // Spends one bonus from the saved count, then refreshes the labels.
        PlayerPrefs.SetFloat(bonusAdi, PlayerPrefs.GetFloat(bonusAdi) - 1);
        BonusGoster();
    }

    /// <summary>
    /// Returns the floor in the first filled player slot in array order, or this object's transform
    /// when none is left.
    /// </summary>
    Transform EnAltKat()
    {
        foreach (GameObject go in kat_ekleme_noktasi)
        {
            if (go != null && go.transform.childCount > 0)
            {
                return go.transform.GetChild(0);
            }
        }
        return transform;
    }

    /// <summary>
    /// Bonus buttons: 0 koruma, 1 iksir, 2 dondurma, 3 bomba. A press is refused while the bonus
    /// count is 0 or the timers run; pressing the selected one again deselects it.
    /// </summary>
    public void BonusSec(int index)
    {
        // A saved count of 0 or less, or a running cooldown, blocks the press.
        if (PlayerPrefs.GetFloat(bonusAdlari[index]) <= 0 || kalanBeklemeSaniye > 0)
        {
            return;
        }
        // Kept before the reset, so pressing the selected button again leaves nothing selected.
        bool secilimiydi = selectedBonusIndex == index;
        TimerBgTemizle();
        selectedBonusIndex = -1;
        if (!secilimiydi)
        {
            selectedBonusIndex = index;
            bonusSecimResimleri[index].SetActive(true);
        }
    }

    public void TimerBgTemizle()
    {
        foreach (GameObject go in bonusSecimResimleri)
        {
            go.SetActive(false);
        }
    }

    public void TimerlerBaslat()
    {
        // The cooldown images start full.
        kalanBeklemeSaniye = bonusBeklemeSaniye;
        TimerResimleriDoldur(1);
    }

    void BonusTimerAyarla()
    {
        if (kalanBeklemeSaniye <= 0)
        {
            return;
        }
        kalanBeklemeSaniye -= Time.deltaTime;
        // With a 5-second cooldown, 3 seconds left gives a fill of 0.6; once time passes zero the
        // fill is set to 0, and the next frame returns early.
        TimerResimleriDoldur(kalanBeklemeSaniye > 0 ? kalanBeklemeSaniye / bonusBeklemeSaniye : 0);
    }

    void TimerResimleriDoldur(float doluluk)
    {
        foreach (GameObject go in bonusTimerResimleri)
        {
            go.GetComponent<Image>().fillAmount = doluluk;
        }
    }

    public void BonusGoster()
    {
        // A missing PlayerPrefs key reads as 0.
        BonusKorumaText.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetFloat("koruma").ToString();
        BonusIksirText.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetFloat("iksir").ToString();
        BonusDondurmaText.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetFloat("dondurma").ToString();
        BonusBombaText.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetFloat("bomba").ToString();
    }

    public void CoinSay(float puan)
    {
        // Adds up the level's coins and shows the running total.
        levelPara += puan;
        levelParaText.GetComponent<TextMeshProUGUI>().text = levelPara.ToString();
    }
}
