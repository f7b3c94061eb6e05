/*
 * Tests the level scene: building both towers from the save files, player and enemy weapons, the
 * four bonuses, win and lose panels with coins and stars, pause and the related buttons, and the
 * ads. Kur first loads the start scene so the save files exist, then overwrites Player.json and,
 * if needed, LevelsData.json in kayit, sets levelcpu and opens the level. Floors are reached by
 * hierarchy paths such as "kat-0/0" for the player and "dusman-kat-1/0" for the enemy. Can reads a
 * floor's health from whichever side's component the floor has. Expected health, damage and fire
 * intervals come from the game's own Tablo tables rather than from literals.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : OyunTesti
{
    // Bullet and hit effect of each player weapon id, and whether its hit shakes the floor.
    static readonly (string mermi, string patlama, bool sallar)[] BenMermileri =
    {
        ("mermi0", "mermi0_patlama", false), ("mermi_alevtopu", "alevtopu_patlama", true),
        ("mermi_bumerang", "bumerangmermi", true), ("mermi_buyuktop", "buyuktopmermi", true),
        ("mermi_elektrik", "mermi4_electric", false), ("mermi_buz", "mermi_buz_patlama", true),
        ("mermiKristal", "mermi0_patlama", true), ("mermi_laser", "lasermermi", true),
        ("mermi_mavitop", "mermi_mavi_top_patlama", true), ("mermi_mayintopu", "mermi_mavi_top_patlama", true),
        ("mermi_mor", "mormermi", true), ("mermi_roket", "roket_patlama", true),
        ("mermi_testere", "testeremermi", false), ("mermi_yesiliksir", "yesilmermi", true)
    };

    // The same for the enemy weapon ids; 14 fires the ice bullet dusman_mermi5.
    static readonly (string mermi, string patlama)[] DusmanMermileri =
    {
        ("dusman_mermi0", "mermi0_patlama"), ("dusman_mermi_alevtopu", "alevtopu_patlama"),
        ("dusman_mermi_bumerang", "bumerangmermi"), ("dusman_mermi_buyuktop", "buyuktopmermi"),
        ("dusman_mermi_elektrik", "mermi4_electric"), ("dusman_mermi_buz", "mermi_buz_patlama"),
        ("dusman_mermi_kristal", "mermi0_patlama"), ("dusman_mermi_laser", "lasermermi"),
        ("dusman_mermi_mavitop", "mermi_mavi_top_patlama"), ("dusman_mermi_mayintopu", "mermi_mavi_top_patlama"),
        ("dusman_mermi_mor", "mormermi"), ("dusman_mermi_roket", "roket_patlama"),
        ("dusman_mermi_testere", "testeremermi"), ("dusman_mermi_yesiliksir", "yesilmermi"),
        ("dusman_mermi5", "mermi_buz_patlama")
    };

    /// <summary>
    /// For example, Kule({4}, {0}) gives "Katlar":[4],"Silahlar":[0]. Both arrays are indexed by
    /// floor, and -1 as a weapon means the floor has none.
    /// </summary>
    static string Kule(int[] katlar, int[] silahlar)
    {
        return "\"Katlar\":[" + string.Join(",", katlar) + "],\"Silahlar\":[" + string.Join(",", silahlar) + "]";
    }

    /// <summary>
    /// The first start writes the saves; then the player's tower and, when given, one enemy tower
    /// for every level replace them, and the level opens.
    /// </summary>
    void Kur(int[] katlar = null, int[] silahlar = null, int[] dusmanKatlar = null, int[] dusmanSilahlar = null, int level = 1)
    {
        // Runs the start scene first so the save files exist before they are overwritten.
        Oyun.Kur("start");
        if (katlar != null)
        {
            // Player.json stores the number of floors itself, so a one-floor tower gets KatSayisi
            // 1.
            File.WriteAllText(Path.Combine(kayit, "Player.json"), "{\"KatSayisi\":" + katlar.Length + "," + Kule(katlar, silahlar) + "}");
        }
        if (dusmanKatlar != null)
        {
            // A level stores the index of its top floor, so two floors ({0,0}) give KatSayisi 1.
            // The editor tests show the same rule.
            string seviye = "{\"KatSayisi\":" + (dusmanKatlar.Length - 1) + "," + Kule(dusmanKatlar, dusmanSilahlar) + "}";
            // The same tower is written for all 10 levels, so any levelcpu from 1 to 10 opens it.
            File.WriteAllText(Path.Combine(kayit, "LevelsData.json"), "{\"Levels\":[" + string.Join(",", Enumerable.Repeat(seviye, 10)) + "]}");
        }
        // levelcpu picks the level the scene builds. After a win, PlayNext raises it from 1 to 2.
        PlayerPrefs.SetInt("levelcpu", level);
        Oyun.Kur("level");
    }

    static float Can(string capa)
    {
        GameObject kat = Bul(capa + "/0");
        // A player floor has kat_deneme and an enemy floor has dusman_kat_deneme, so whichever is
        // present supplies live_strong.
        return kat.GetComponent<kat_deneme>() != null ? kat.GetComponent<kat_deneme>().live_strong : kat.GetComponent<dusman_kat_deneme>().live_strong;
    }

    static string Yazi(string yol)
    {
        return Bul(yol).GetComponent<TextMeshProUGUI>().text;
    }

    /// <summary>
    /// Runs frames until the condition holds, at most the given seconds; true if it held.
    /// </summary>
    static bool Bekle(Func<bool> kosul, float saniye)
    {
        // Each frame is counted as 0.02 s, so 2 s is about 100 frames. The condition is checked
        // before each frame and once more after the last.
        for (int i = 0; i < saniye / 0.02f; i++)
        {
            if (kosul())
            {
                return true;
            }
            Oyun.Kare();
        }
        return kosul();
    }

    static bool AltindaVar(string yol, string ad)
    {
        // Finds only a direct child spawned from a prefab, which Unity names with the "(Clone)"
        // suffix.
        return Bul(yol).transform.Find(ad + "(Clone)") != null;
    }

    [Fact]
    public void LevelIkiKuleyiBonuslariParayiVeMuzigiKurar()
    {
        // No Player.json is written here, so the player's tower is the one the first start saved:
        // two floors of health 100.
        Kur(level: 10);
        Assert.Equal(100, Can("kat-0"));
        Assert.Equal("silah0(Clone)", Bul("kat-1/0/0/0").name);
        Assert.Null(Bul("kat-2/0"));
        // Level 10 of the shipped levels: floor levels 4,3,3,2,2,1 with weapons 14,11,8,7,4,0.
        int[] katlar = { 4, 3, 3, 2, 2, 1 };
        int[] silahlar = { 14, 11, 8, 7, 4, 0 };
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(Tablo.KatGucPara[katlar[i], 0], Can("dusman-kat-" + i));
            Assert.Equal("silah" + silahlar[i] + "(Clone)", Bul("dusman-kat-" + i + "/0/0/0").name);
        }
        for (int i = 0; i < 4; i++)
        {
            // Each of the four bonuses starts with a count of 3, and none is selected.
            Assert.Equal("3", Yazi("BonusSec-" + i + "/sayi"));
            Assert.False(Aktif("BonusSec-" + i + "/secim"));
        }
        Assert.Equal("0", Yazi("levelParaText"));
        AudioSource muzik = Bul("SoundManager/BgmSource").GetComponent<AudioSource>();
        Assert.True(muzik.isPlaying);
        Assert.Equal(0.5f, muzik.volume);
        Assert.False(Aktif("WinPanel") || Aktif("LoosePanel") || Aktif("PusePanel") || Aktif("DevamiGalecek"));

        Oyun.Bekle(1.1f);
        // After about a second the gift has moved to its marked position.
        Assert.Equal(Bul("GiftPozisyon").transform.position, Bul("Gift").transform.position);
    }

    [Fact]
    public void OyuncununHerSilahiSecilenDusmanKatiniVurupPatlatir()
    {
        // The output collected from all weapon runs is checked once at the end and must not
        // contain "Exception".
        string hata = Cikti(() =>
        {
            for (int id = 0; id < BenMermileri.Length; id++)
            {
                // Seeding per weapon makes each run repeat the same random choices.
                UnityEngine.Random.InitState(id);
                // A single level-4 floor with weapon id faces two enemy floors that have weapon 0.
                Kur(new[] { 4 }, new[] { id }, new[] { 0, 0 }, new[] { 0, 0 });
                (string mermi, string patlama, bool sallar) = BenMermileri[id];
                // A tap selects the floor and turns on its highlight.
                Komut("tap kat-0");
                Assert.True(Bul("kat-0/0/ana_aktif_bg").GetComponent<SpriteRenderer>().enabled);
                // A second tap, the finger then held still, deselects it.
                Host.SetTouch(Bul("kat-0").transform.position, TouchPhase.Began);
                Oyun.Kare();
                Host.SetTouch(Bul("kat-0").transform.position, TouchPhase.Stationary);
                Oyun.Kare();
                Assert.False(Bul("kat-0/0/ana_aktif_bg").GetComponent<SpriteRenderer>().enabled);
                // A tap on the floor and then on an enemy floor sets that floor as the target, and
                // the highlight goes off.
                Komut("tap kat-0");
                Komut("tap dusman-kat-1");
                Assert.False(Bul("kat-0/0/ana_aktif_bg").GetComponent<SpriteRenderer>().enabled);

                // The first shot waits a full interval after the target is chosen.
                float hiz = Tablo.SilahHizGucPara[id, 0];
                // The first bullet must not appear within hiz minus 0.1 s, and it must appear
                // within 0.3 s after that.
                Assert.False(Bekle(() => Bul(mermi + "(Clone)") != null, hiz - 0.1f), mermi);
                Assert.True(Bekle(() => Bul(mermi + "(Clone)") != null, 0.3f), mermi);
                // The barrel turns to the target (the blue ball aims 2 above it).
                Transform namlu = Bul("kat-0/0/0/0/0").transform;
                // Weapon 8 is the blue ball, which aims 2 units above the floor's centre.
                Vector3 fark = Bul("dusman-kat-1/0").transform.position + new Vector3(0, id == 8 ? 2 : 0, 0) - namlu.position;
                // The barrel's z rotation must match the target's angle to within 1 degree.
                Assert.Equal(Mathf.Atan2(fark.y, fark.x) * Mathf.Rad2Deg, namlu.rotation.eulerAngles.z, 1f);
                Assert.True(Bekle(() => Can("dusman-kat-1") < 100, 2f), mermi);
                // One hit removes exactly the weapon's damage from the table: a floor at 100 drops
                // to 100 minus SilahHizGucPara[id, 1].
                Assert.Equal(100 - Tablo.SilahHizGucPara[id, 1], Can("dusman-kat-1"));
                Assert.True(AltindaVar("dusman-kat-1/0", patlama), patlama);
                Oyun.Kare();
                // A shaking hit pushes the floor right past x = 6.001 for one frame. The extra
                // frame gives that move time to show.
                Assert.Equal(sallar, Bul("dusman-kat-1/0").transform.position.x > 6.001f);

                bool isaret = false;
                Assert.True(Bekle(() =>
                {
                    // The low-health marker can be brief, so it is sampled on every frame until
                    // the floor is gone.
                    isaret |= Aktif("dusman-kat-1/0/dusukCan");
                    return Bul("dusman-kat-1") == null;
                }, 15f), mermi);
                Assert.True(isaret);
                Oyun.Kare();
                Assert.NotNull(Bul("kulepuan(Clone)"));
                Assert.NotNull(Bul("katpatlama(Clone)"));
                // The destroyed floor's coin popup adds 10 coins to the level total.
                Assert.Equal("10", Yazi("levelParaText"));
                // The other enemy floor was never targeted and still has full health.
                Assert.Equal(100, Can("dusman-kat-0"));
            }
        }, true);
        Assert.DoesNotContain("Exception", hata);
    }

    [Fact]
    public void DusmanSilahlariGecikmedenSonraAyaktakiOyuncuKatiniVurupPatlatir()
    {
        string hata = Cikti(() =>
        {
            for (int id = 0; id < DusmanMermileri.Length; id++)
            {
                UnityEngine.Random.InitState(id);
                // Two weaponless player floors face one enemy level-4 floor that carries weapon
                // id.
                Kur(new[] { 0, 0 }, new[] { -1, -1 }, new[] { 4 }, new[] { id });
                (string mermi, string patlama) = DusmanMermileri[id];
                // Id 14 fires the same ice bullet as id 5, so the damage is read from row 5.
                float guc = Tablo.SilahHizGucPara[id == 14 ? 5 : id, 1];
                string hedef = null;
                Assert.True(Bekle(() => Bul(mermi + "(Clone)") != null, 2.5f), mermi);
                Assert.True(Bekle(() =>
                {
                    // The enemy picks one of the two floors at random, so the target is found by
                    // whichever floor lost health first.
                    hedef = Can("kat-0") < 100 ? "kat-0" : Can("kat-1") < 100 ? "kat-1" : null;
                    return hedef != null;
                }, 3f), mermi);
                Assert.Equal(100 - guc, Can(hedef));
                Assert.True(AltindaVar(hedef + "/0", patlama), patlama);

                bool isaret = false;
                Assert.True(Bekle(() =>
                {
                    isaret |= Aktif(hedef + "/0/dusukCan");
                    return Bul(hedef) == null;
                }, 20f), mermi);
                Assert.True(isaret);
                Assert.NotNull(Bul("katpatlama(Clone)"));
                // The other floor still stands and becomes the next target.
                string diger = hedef == "kat-0" ? "kat-1" : "kat-0";
                // After that floor falls, the enemy shoots the one that remains.
                Assert.True(Bekle(() => Can(diger) < 100, 3f), mermi);
            }
        }, true);
        Assert.DoesNotContain("Exception", hata);
    }

    [Fact]
    public void ZorlukDusmaninIlkAtisiniGeciktirir()
    {
        UnityEngine.Random.InitState(5);
        // Loads the start scene so the save files exist before zorluk is set. Kur loads start
        // again but keeps the PlayerPrefs value.
        Oyun.Kur("start");
        PlayerPrefs.SetInt("zorluk", 5);
        Kur(new[] { 0 }, new[] { -1 }, new[] { 0 }, new[] { 0 });
        // Difficulty 5 waits 3 to 5 seconds before the first shot, 0 only 0.1.
        Assert.False(Bekle(() => Bul("dusman_mermi0(Clone)") != null, 3f));
        Assert.True(Bekle(() => Bul("dusman_mermi0(Clone)") != null, 3.2f));

        PlayerPrefs.SetInt("zorluk", 0);
        // Reloading only the level scene uses difficulty 0, and the first shot comes within 1.2 s.
        Oyun.Kur("level");
        Assert.True(Bekle(() => Bul("dusman_mermi0(Clone)") != null, 1.2f));
    }

    [Fact]
    public void KalkanDusmanMermileriniDurdurupBitinceIksirYarimCanVerir()
    {
        // The floor's weapon takes the tap that spends a shield or a potion.
        Kur(new[] { 0 }, new[] { 0 }, new[] { 0 }, new[] { 0 });
        Komut("click BonusSec-0");
        Assert.True(Aktif("BonusSec-0/secim"));
        Komut("tap kat-0");
        // The shield prefab is placed under the floor that was tapped.
        Assert.True(AltindaVar("kat-0/0", "koruma"));
        Assert.Equal("2", Yazi("BonusSec-0/sayi"));
        // The count is stored in PlayerPrefs as well: 3 - 1 = 2.
        Assert.Equal(2f, PlayerPrefs.GetFloat("koruma"));
        Assert.False(Aktif("BonusSec-0/secim"));
        // The cooldown timer starts full and empties over time.
        Assert.Equal(1f, Bul("BonusSec-0/timer").GetComponent<Image>().fillAmount, 2);

        // The shield lasts 10 seconds while the enemy fires every second.
        Assert.False(Bekle(() => Can("kat-0") < 100, 9.5f));
        // The shield does not affect the timer of the other bonus button.
        Assert.Equal(0f, Bul("BonusSec-3/timer").GetComponent<Image>().fillAmount);
        // Once the shield ends, the enemy's shots bring the floor down to 40 or below within 8 s.
        Assert.True(Bekle(() => Can("kat-0") <= 40, 8f));
        Assert.False(AltindaVar("kat-0/0", "koruma"));

        float can = Can("kat-0");
        Komut("click BonusSec-1");
        Komut("tap kat-0");
        // The potion adds 50 to whatever health the floor has.
        Assert.Equal(can + 50, Can("kat-0"));
        Assert.True(AltindaVar("kat-0/0", "iylestir"));
        Assert.Equal("2", Yazi("BonusSec-1/sayi"));
        // Using a bonus clears the selection, leaving selectedBonusIndex at -1.
        Assert.Equal(-1, Bul("GameMenager").GetComponent<GameMenager>().selectedBonusIndex);
    }

    [Fact]
    public void DondurmaDusmanSilahiniDurdururBombaYarimGucAlir()
    {
        Kur(new[] { 4 }, new[] { -1 }, new[] { 0 }, new[] { 0 });
        Komut("click BonusSec-2");
        Komut("tap dusman-kat-0");
        Assert.Equal("2", Yazi("BonusSec-2/sayi"));
        Assert.False(Aktif("BonusSec-2/secim"));
        // Freezing sets donduruldumu on the weapon of the enemy floor.
        Assert.True(Bul("dusman-kat-0/0/0/0").GetComponent<DusmanKuesiniDondurEkKod>().donduruldumu);
        // Frozen for 5 seconds, then it fires again.
        Assert.False(Bekle(() => Bul("dusman_mermi0(Clone)") != null, 4.8f));
        // The player floor is level 4; health below 400 shows that the enemy fired again once the
        // freeze ended.
        Assert.True(Bekle(() => Can("kat-0") < 400, 2f));

        Komut("click BonusSec-3");
        Komut("tap dusman-kat-0");
        // The bomb is spawned as its own object and removed after it hits.
        Assert.NotNull(Bul("bomba(Clone)"));
        Assert.Equal("2", Yazi("BonusSec-3/sayi"));
        Assert.True(Bekle(() => Can("dusman-kat-0") < 100, 2f));
        // The bomb halves the floor's health: 100 becomes 50.
        Assert.Equal(50, Can("dusman-kat-0"));
        Assert.True(AltindaVar("dusman-kat-0/0", "bonus_patlama"));
        Assert.Null(Bul("bomba(Clone)"));
    }

    [Fact]
    public void BonusSayisiSifirkenVeBeklemedeSecilemezIkinciBasisBirakir()
    {
        Oyun.Kur("start");
        // With the shield count set to 0, clicking that button selects nothing.
        PlayerPrefs.SetFloat("koruma", 0);
        Kur(new[] { 0 }, new[] { 0 }, new[] { 0 }, new[] { 0 });
        Komut("click BonusSec-0");
        Assert.False(Aktif("BonusSec-0/secim"));
        Komut("tap kat-0");
        Assert.False(AltindaVar("kat-0/0", "koruma"));

        Komut("click BonusSec-1");
        // A second click on the same button deselects it.
        Komut("click BonusSec-1");
        Assert.False(Aktif("BonusSec-1/secim"));
        Komut("click BonusSec-1");
        // Clicking another bonus moves the selection from 1 to 2.
        Komut("click BonusSec-2");
        Assert.False(Aktif("BonusSec-1/secim"));
        Assert.True(Aktif("BonusSec-2/secim"));
        Komut("tap dusman-kat-0");

        // While the timers run no bonus can be chosen.
        Oyun.Bekle(4.5f);
        // At 4.5 s into the cooldown a click is ignored; at 5 s the button can be chosen again.
        Komut("click BonusSec-3");
        Assert.False(Aktif("BonusSec-3/secim"));
        Oyun.Bekle(0.5f);
        Komut("click BonusSec-3");
        Assert.True(Aktif("BonusSec-3/secim"));
    }

    /// <summary>
    /// Both floors of the first player's tower target the enemy's only floor.
    /// </summary>
    static void IkiKatlaSaldir()
    {
        // Each floor is tapped and then the enemy floor, so both floors fire at it.
        Komut("tap kat-0");
        Komut("tap dusman-kat-0");
        Komut("tap kat-1");
        Komut("tap dusman-kat-0");
    }

    [Fact]
    public void KazanincaParaYildizlarSkorVeSonrakiLevelAcilir()
    {
        UnityEngine.Random.InitState(1);
        // With no arguments, Kur uses the saved player tower and the shipped level 1, which has
        // one enemy floor.
        Kur();
        IkiKatlaSaldir();
        Assert.True(Bekle(() => Bul("dusman-kat-0") == null, 8f));
        Assert.False(Aktif("WinPanel"));
        // The win panel appears up to 1.1 s after the last enemy floor falls, not at once.
        Assert.True(Bekle(() => Aktif("WinPanel"), 1.1f));
        // 10 from the floor's coin popup and 50 for a one-floor enemy tower.
        Assert.Equal("60", Yazi("winParaText"));
        // 2500 + 60 = 2560. The background music stops with the win.
        Assert.Equal(2560f, PlayerPrefs.GetFloat("para"));
        Assert.False(Bul("SoundManager/BgmSource").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("{\"Level\":1,\"Star\":3,", File.ReadAllText(Path.Combine(kayit, "LevelScore.json")));

        // The stars come one by one.
        Oyun.Bekle(2.1f);
        Assert.True(Aktif("star1"));
        Assert.False(Aktif("star2"));
        Oyun.Bekle(0.5f);
        Assert.True(Aktif("star2"));
        Assert.False(Aktif("star3"));
        Oyun.Bekle(0.5f);
        Assert.True(Aktif("star3"));

        // The rewarded video on the panel pays 250 into the coins and the panel's total.
        Assert.True(Aktif("WinPanel/VideoGoster"));
        Komut("click VideoGoster");
        Oyun.Bekle(0.2f);
        // The video adds 250: 60 + 250 = 310 on the panel and 2560 + 250 = 2810 in PlayerPrefs.
        // The button is then hidden, so it pays only once.
        Assert.Equal("310", Yazi("winParaText"));
        Assert.Equal(2810f, PlayerPrefs.GetFloat("para"));
        Assert.False(Aktif("WinPanel/VideoGoster"));

        Komut("click PlayNext");
        Assert.Equal(2, PlayerPrefs.GetInt("levelcpu"));
        // Level 2's enemy tower has at least two floors, which shows the next level was loaded.
        Assert.NotNull(Bul("dusman-kat-1/0"));
        Assert.False(Aktif("WinPanel"));

        Oyun.Kur("start");
        Assert.True(Aktif("panelItems/0/yildiz3"));
        // Level 1 shows three stars on the start screen; level 2 has become a button and level 3
        // has not.
        Assert.NotNull(Bul("panelItems/1").GetComponent<Button>());
        Assert.Null(Bul("panelItems/2").GetComponent<Button>());
    }

    [Fact]
    public void YildizSayisiAyaktakiKatlaraGoreEnIyisiSaklanir()
    {
        Oyun.Kur("start");
        // A saved best of 3 stars for level 1 is written before the level starts.
        File.WriteAllText(Path.Combine(kayit, "LevelScore.json"), "{\"LevelScores\":[{\"Level\":1,\"Star\":3,\"Puan\":100}]}");
        // Two weak floors without weapons against a strong gun; two bombs win after one floor falls.
        Kur(new[] { 0, 0 }, new[] { -1, -1 }, new[] { 0 }, new[] { 9 });
        Komut("click BonusSec-3");
        Komut("tap dusman-kat-0");
        Assert.True(Bekle(() => Bul("kat-0") == null || Bul("kat-1") == null, 9f));
        Komut("click BonusSec-3");
        Komut("tap dusman-kat-0");
        Assert.True(Bekle(() => Aktif("WinPanel"), 3f));
        Oyun.Bekle(3.1f);
        // One of two floors still standing earns two stars, but the file keeps the earlier 3.
        Assert.True(Aktif("star2"));
        Assert.False(Aktif("star3"));
        Assert.Contains("{\"Level\":1,\"Star\":3,", File.ReadAllText(Path.Combine(kayit, "LevelScore.json")));
    }

    [Fact]
    public void YarisindanAzKatAyaktaykenKazanmakTekYildiz()
    {
        Kur(new[] { 0, 0, 0 }, new[] { 0, -1, -1 });
        // Two of the three floors are set to zero health and the enemy to 10, so the win comes
        // with one floor of three standing.
        Bul("kat-1/0").GetComponent<kat_deneme>().live_strong = 0;
        Bul("kat-2/0").GetComponent<kat_deneme>().live_strong = 0;
        Bul("dusman-kat-0/0").GetComponent<dusman_kat_deneme>().live_strong = 10;
        Komut("tap kat-0");
        Komut("tap dusman-kat-0");
        Assert.True(Bekle(() => Aktif("WinPanel"), 4f));
        Oyun.Bekle(3.1f);
        // Fewer than half the floors standing earns only one star.
        Assert.True(Aktif("star1"));
        Assert.False(Aktif("star2"));
    }

    [Fact]
    public void SonLeveldenSonraDevamiGelecekPaneli()
    {
        Kur(null, null, new[] { 0 }, new[] { 0 }, 10);
        // Level 10 is the last of 10, so the win panel has no PlayNext button.
        Assert.Equal(10, ReklamStart.toplamLevelSayisi);
        IkiKatlaSaldir();
        Assert.True(Bekle(() => Aktif("WinPanel"), 9f));
        Assert.False(Aktif("PlayNext"));
        // After 5 s the win panel gives way to DevamiGalecek, whose text appears after a further 7
        // s.
        Oyun.Bekle(5f);
        Assert.False(Aktif("WinPanel"));
        Assert.True(Aktif("DevamiGalecek"));
        Assert.False(Aktif("devamiGelecekText"));
        Oyun.Bekle(7f);
        Assert.True(Aktif("devamiGelecekText"));
    }

    [Fact]
    public void KaybedinceKayipPaneliVeParasi()
    {
        UnityEngine.Random.InitState(2);
        Kur(new[] { 0 }, new[] { -1 }, new[] { 0, 0, 0 }, new[] { 9, 9, 9 });
        bool isaret = false;
        Assert.True(Bekle(() =>
        {
            isaret |= Aktif("kat-0/0/dusukCan");
            return Bul("kat-0") == null;
        }, 8f));
        Assert.True(isaret);
        Assert.True(Bekle(() => Aktif("LoosePanel"), 1.1f));
        Assert.False(Aktif("WinPanel"));
        // No coins collected, 20 for a three-floor enemy tower.
        Assert.Equal("20", Yazi("looseParaText"));
        Assert.Equal(2520f, PlayerPrefs.GetFloat("para"));
    }

    [Fact]
    public void OyunBitinceKulelerDokunusuMagazayaTasimaz()
    {
        Kur();
        IkiKatlaSaldir();
        Assert.True(Bekle(() => Aktif("WinPanel"), 9f));
        Komut("click GotoShop");
        Oyun.Bekle(2f);
        // After the switch to the shop, a tap on the floor prints nothing, and the floor's
        // highlight stays on.
        Assert.Equal("", Cikti(() => Komut("tap kat-0/0"), true));
        Assert.True(Bul("kat-0/0/ana_aktif_bg").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void DuraklatOynatTekrarMagazaVeAnaSayfa()
    {
        Kur();
        Assert.True(Bekle(() => Bul("dusman_mermi0(Clone)") != null, 1.5f));
        Komut("click Pause");
        // Pause freezes time, so the bullet found before pausing stays in the same place for 3 s.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Aktif("PusePanel"));
        Vector3 mermi = Bul("dusman_mermi0(Clone)").transform.position;
        Oyun.Bekle(3f);
        Assert.Equal(mermi, Bul("dusman_mermi0(Clone)").transform.position);
        // Taps are ignored while paused.
        Komut("tap kat-0");
        // A tap while paused does not select the floor.
        Assert.False(Bul("kat-0/0/ana_aktif_bg").GetComponent<SpriteRenderer>().enabled);

        Komut("click Play");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Aktif("PusePanel"));
        // Within a second of resuming, the enemy's shots lower the total health of the two floors.
        Assert.True(Bekle(() => Can("kat-0") + Can("kat-1") < 200, 1f));

        Komut("click Pause");
        Komut("click RePlay");
        // RePlay rebuilds the level, so after one frame both floors are back at 100 each and time
        // runs again.
        Oyun.Kare();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(200, Can("kat-0") + Can("kat-1"));
        Assert.False(Aktif("PusePanel"));

        Komut("click Pause");
        Komut("click GotoShop");
        // Leaving through the pause panel resets timeScale to 1, so the next scene does not start
        // frozen.
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Bul("GameMenager").GetComponent<ShopMenager>());

        Oyun.Kur("level");
        Komut("click Pause");
        Komut("click GotoHome");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Bul("StartMenager"));
    }

    [Fact]
    public void HerBesinciOyunSonundaTamEkranReklam()
    {
        // A tower without floors loses at once.
        Kur(new int[0], new int[0]);
        // The static ad counter is reset so the fifth loss of this test is the one that shows the
        // ad.
        ReklamStart.FullScrean_int = 0;
        for (int i = 1; i <= 5; i++)
        {
            Assert.True(Bekle(() => Aktif("LoosePanel"), 1.2f));
            string cikti = Cikti(() => Oyun.Bekle(1.1f));
            // Each loss raises the counter by one, wrapping at 5, so only the fifth loss prints
            // the interstitial.
            Assert.Equal(i % 5, ReklamStart.FullScrean_int);
            Assert.Equal(i == 5 ? "ad: interstitial\n" : "", cikti);
            Komut("click RePlay");
        }
    }

    [Fact]
    public void UnityVideosuOdulVeriripSonrakiBitisteYineSunulur()
    {
        Oyun.Kur("start");
        // Player.json gets an empty tower so every run ends in a loss.
        File.WriteAllText(Path.Combine(kayit, "Player.json"), "{\"KatSayisi\":0," + Kule(new int[0], new int[0]) + "}");
        // No AdMob video on this device: the Unity Ads video is offered instead.
        Host.Reset();
        // The scene is loaded by hand rather than with Oyun.Kur, so Video_Android can be cleared
        // before the first frame runs.
        Sahneler.Kaydet();
        Host.LoadScene("level");
        ReklamStart.Instance.Video_Android = "";
        Oyun.Kare();
        for (int i = 1; i <= 2; i++)
        {
            Assert.True(Bekle(() => Aktif("LoosePanel/VideoGoster"), 2.5f));
            Komut("click VideoGoster");
            Oyun.Bekle(0.1f);
            Assert.Equal("260", Yazi("looseParaText"));
            // Each video adds 260, giving 2760 and then 3020. The button is hidden after use and
            // offered again after RePlay.
            Assert.Equal(2500 + 260 * i, PlayerPrefs.GetFloat("para"));
            Assert.False(Aktif("LoosePanel/VideoGoster"));
            Komut("click RePlay");
        }
    }
}
