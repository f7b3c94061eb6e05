/*
 * Runs the start scene, stores levelcpu in PlayerPrefs and seeds Random, then builds deneme and
 * drives it with Komut, Oyun.Bekle and Oyun.Kare. Objects are reached by path with Bul or counted
 * by name with Say. The checks cover tapping a floor and then an enemy, which aims the floor's
 * turret and fires it each second, and the spare turret picking an enemy floor and switching when
 * that floor dies. They also cover the spare turret starting with no enemy floor, the enemy bullet
 * striking a floor, a one-floor save at levelcpu 10, and the level list printed while deneme is
 * built.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The prototype scene: Game_Maneger's floors, the BenSilah1_yedek turret, the two bullets in
/// flight and the level generator, beside the level of "levelcpu" (2: two enemy floors).
/// </summary>
public class DenemeTests : OyunTesti
{
    /// <summary>
    /// levelcpu and the seed are set before deneme is built, so every test gets the same level and
    /// random choices; the string returned is what Cikti gives back for the build, which the
    /// level-list test parses.
    /// </summary>
    static string Kur()
    {
        Oyun.Kur("start");
        PlayerPrefs.SetInt("levelcpu", 2);
        Random.InitState(7);
        return Cikti(() => Oyun.Kur("deneme"), true);
    }

    /// <summary>
    /// Atan2 gives -180 to 180 degrees; adding 360 and taking % 360 maps a target straight below
    /// (-90) to 270, the 0 to 360 form localEulerAngles.z is compared in.
    /// </summary>
    static float Aci(Transform kimden, Transform kime)
    {
        Vector3 fark = kime.position - kimden.position;
        return (Mathf.Atan2(fark.y, fark.x) * Mathf.Rad2Deg + 360) % 360;
    }

    /// <summary>
    /// Counts only objects in Host.Roots with exactly this name, so a clone placed under a parent
    /// is not counted.
    /// </summary>
    static int Say(string ad)
    {
        return Host.Roots.Count(go => go.name == ad);
    }

    [Fact]
    public void GameManegerKatiSecilirDusmanaDonupHerSaniyeAtesEder()
    {
        Kur();
        // An enemy tapped before any floor locks nothing.
        Assert.DoesNotContain("Exception", Cikti(() => Komut("tap dusman-kat-0/0"), true));
        Komut("tap kat5");
        Assert.True(Aktif("kat5/secim"));
        Komut("tap dusman-kat-0/0");
        Assert.False(Aktif("kat5/secim"));
        Transform taret = Bul("kat5/taret").transform;
        // Precision 1 compares both angles rounded to one decimal place.
        Assert.Equal(Aci(taret, Bul("dusman-kat-0/0").transform), taret.localEulerAngles.z, 1);

        Oyun.Bekle(1f);
        Assert.Equal(1, Say("mermi3(Clone)"));
        Assert.True(Bul("kat5/taret/animasyon").GetComponent<Animator>().GetBool("ates"));
        GameObject ilk = Bul("mermi3(Clone)");
        Oyun.Bekle(1f);
        Assert.Equal(2, Say("mermi3(Clone)"));

        // It dies on the enemy floor, well before its 7 s.
        Oyun.Bekle(4f);
        Assert.True(ilk == null);
        // With the enemy floor at live_strong 0, no mermi3 clone may remain 7 s later, so firing
        // must have stopped.
        Bul("dusman-kat-0/0").GetComponent<dusman_kat_deneme>().live_strong = 0;
        Oyun.Bekle(7f);
        Assert.Equal(0, Say("mermi3(Clone)"));
    }

    [Fact]
    public void YedekTaretDusmanKatiSecerAtesEderHedefYokolunaBaskasini()
    {
        Kur();
        Oyun.Bekle(1.1f);
        Transform agiz = Bul("BenSilah1_yedek/namlu/agiz").transform;
        Assert.Equal(1, agiz.childCount);
        Transform hedef = agiz.GetChild(0).GetComponent<BenMermi0>().hedef;
        Assert.Equal("Dusman", hedef.tag);
        Transform namlu = Bul("BenSilah1_yedek/namlu").transform;
        Assert.Equal(Aci(namlu, hedef), namlu.localEulerAngles.z, 1);

        hedef.GetComponent<dusman_kat_deneme>().live_strong = 0;
        Oyun.Bekle(2f);
        // The last child under agiz is the newest bullet, whose target must differ from the dead
        // one.
        Transform yeni = agiz.GetChild(agiz.childCount - 1).GetComponent<BenMermi0>().hedef;
        Assert.NotNull(yeni);
        Assert.NotEqual(hedef, yeni);
    }

    [Fact]
    public void YedekTaretBasladigindaDusmanKatiYoksaGelenIlkKataAtesEder()
    {
        Oyun.Kur("start");
        PlayerPrefs.SetInt("levelcpu", 2);
        Host.Reset();
        Sahneler.Kaydet();
        Host.LoadScene("deneme");
        GameMenager gm = Bul("GameMenager").GetComponent<GameMenager>();
        GameObject[] katlar = gm.dusman_kat_ekleme_noktasi;
        // Emptying the array before the first Oyun.Kare and restoring it after is what makes the
        // spare turret start with no enemy floor.
        gm.dusman_kat_ekleme_noktasi = new GameObject[0];
        string hata = Cikti(() =>
        {
            Oyun.Kare();
            gm.dusman_kat_ekleme_noktasi = katlar;
            Oyun.Bekle(1.1f);
        }, true);
        Assert.DoesNotContain("Exception", hata);
        Assert.Equal(1, Bul("BenSilah1_yedek/namlu/agiz").transform.childCount);
    }

    [Fact]
    public void DusmanMermi4KatinaGidipVururMermi2BenKatindaOlur()
    {
        Kur();
        Assert.Equal(1, Say("mermi2(Clone)"));
        GameObject dm = Bul("DusmanMermi4");
        Transform kat = Bul("kat-0/0").transform;
        Oyun.Bekle(0.3f);
        Assert.Equal(0, Say("mermi2(Clone)"));
        Assert.True(Bul("DusmanMermi4/ic").transform.localEulerAngles.z > 50);
        Oyun.Bekle(0.5f);
        Assert.True(dm == null);
        // The hit leaves kat-0/0 at 90 and an electric effect under it.
        Assert.Equal(90f, kat.GetComponent<kat_deneme>().live_strong);
        Assert.NotNull(kat.Find("mermi4_electric(Clone)"));
    }

    [Fact]
    public void GucluDusmanMermileriOlenKatiGecipDenemeKatlarinaUlasmaz()
    {
        Oyun.Kur("start");
        // A save with one floor at levelcpu 10; after 20 s kat-0/0 must be gone with no exception
        // in the output.
        File.WriteAllText(Path.Combine(kayit, "Player.json"), "{\"KatSayisi\":1,\"Katlar\":[0],\"Silahlar\":[-1]}");
        PlayerPrefs.SetInt("levelcpu", 10);
        string hata = Cikti(() =>
        {
            Oyun.Kur("deneme");
            Oyun.Bekle(20f);
        }, true);
        Assert.Null(Bul("kat-0/0"));
        Assert.DoesNotContain("Exception", hata);
    }

    [Fact]
    public void LevelOlusturucuNumaraliLevelleriYazar()
    {
        string log = Kur();
        // Each block has LevelNo, KatSayisi 5, six Silahlar values that may be negative and six
        // Katlar values; numbers must run up from 106 with no gaps, and the final count rules out
        // any LevelNo outside a full block.
        MatchCollection levels = Regex.Matches(log, @"\{'LevelNo': (\d+),\n'KatSayisi': 5,\n'Silahlar':\[-?\d+(, -?\d+){5}\],\n'Katlar':\[\d+(, \d+){5}\]\},");
        Assert.InRange(levels.Count, 300, 400);
        for (int i = 0; i < levels.Count; i++)
        {
            Assert.Equal((106 + i).ToString(), levels[i].Groups[1].Value);
        }
        Assert.Equal(levels.Count, Regex.Matches(log, "'LevelNo'").Count);
    }
}
