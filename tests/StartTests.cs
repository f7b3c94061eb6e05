/*
 * Exercises the start scene. It covers first-run save creation and its preservation, the level
 * list built from stored scores, the kept scroll position, the settings switches, the how-to-play
 * pages, the language arrows, the share and store links, and the sound manager across scenes.
 * Tests drive the scene with Kur, Komut and Bekle. They read back PlayerPrefs, the save files in
 * the temporary folder, scene objects and captured console output. Sounds are checked through
 * lines on standard error, and share and open actions through lines on standard output.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : OyunTesti
{
    static string Yazi(string yol)
    {
        return Bul(yol).GetComponent<TextMeshProUGUI>().text;
    }

    [Fact]
    public void IlkAcilisKayitlariYazarIkinciAcilisKorur()
    {
        Oyun.Kur("start");
        // The first start writes all three save files, an empty score list and the default tower
        // of two floors, with 2500 coins and 3 bombs.
        Assert.True(File.Exists(Path.Combine(kayit, "Player.json")));
        Assert.True(File.Exists(Path.Combine(kayit, "LevelsData.json")));
        Assert.Equal("{\"LevelScores\":[]}", File.ReadAllText(Path.Combine(kayit, "LevelScore.json")));
        PlayerModel pm = JsonUtility.FromJson<PlayerModel>(File.ReadAllText(Path.Combine(kayit, "Player.json")));
        Assert.Equal(2, pm.KatSayisi);
        Assert.Equal("2500", Yazi("para"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("bomba"));

        PlayerPrefs.SetFloat("para", 120);
        // A one-floor save and 120 coins written by hand survive the second start untouched.
        File.WriteAllText(Path.Combine(kayit, "Player.json"), "{\"KatSayisi\":1,\"Katlar\":[0],\"Silahlar\":[0]}");
        Oyun.Kur("start");
        Assert.Equal("120", Yazi("para"));
        Assert.Contains("\"KatSayisi\":1", File.ReadAllText(Path.Combine(kayit, "Player.json")));
    }

    [Fact]
    public void LevelListesiYildizlariAcikVeKilitliLevelleriGosterir()
    {
        Oyun.Kur("start");
        // Scores are written after the first start has created the file, so the second start reads
        // them: level 1 with three stars and level 2 with one.
        File.WriteAllText(Path.Combine(kayit, "LevelScore.json"),
            "{\"LevelScores\":[{\"Level\":1,\"Star\":3,\"Puan\":100},{\"Level\":2,\"Star\":1,\"Puan\":100}]}");
        Oyun.Kur("start");
        Transform liste = Bul("panelItems").transform;
        // There are ten entries. Level 3, the one after the last scored level, is unlocked with a
        // button, while level 4 has none.
        Assert.Equal(10, liste.childCount);
        Assert.True(Aktif("panelItems/0/yildiz3"));
        Assert.True(Aktif("panelItems/1/yildiz1"));
        Assert.False(Aktif("panelItems/1/yildiz2"));
        Assert.Equal("3", liste.GetChild(2).GetChild(0).GetComponent<TextMeshProUGUI>().text);
        Assert.NotNull(liste.GetChild(2).GetComponent<Button>());
        Assert.Null(liste.GetChild(3).GetComponent<Button>());

        // Clicking level 3 stores 3 as levelcpu and starts the loading panel and its animation;
        // the game scene replaces the start scene within a second.
        Komut("click panelItems/2");
        Oyun.Bekle(0.4f);
        Assert.Equal(3, PlayerPrefs.GetInt("levelcpu"));
        Assert.True(Aktif("PanelLoading"));
        Assert.True(Bul("loadingSilahAnim").GetComponent<Animator>().GetBool("start"));
        Oyun.Bekle(1f);
        Assert.Null(Bul("StartMenager"));
        Assert.NotNull(Bul("GameMenager").GetComponent<GameMenager>());
    }

    [Fact]
    public void KaydirmaKonumuSaklanirVeGeriGelir()
    {
        Oyun.Kur("start");
        // The scroll position is saved at once and restored on the next start.
        Komut("scroll panelRegt 0.25");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("levelScrol"));
        Oyun.Kur("start");
        Assert.Equal(0.25f, Bul("panelRegt").GetComponent<ScrollRect>().verticalNormalizedPosition);
    }

    [Fact]
    public void AyarlarSesVeMuzikDugmeleri()
    {
        Oyun.Kur("start");
        AudioSource muzik = Bul("SoundManager/BgmSource").GetComponent<AudioSource>();
        Assert.True(muzik.isPlaying);
        Assert.False(Aktif("PanelSetting"));
        Komut("click SettingPanelOpen");
        Assert.True(Aktif("PanelSetting"));
        // With sound on, the panel shows the sesOff switch; one click swaps the switch, stores 0
        // and turns the manager's flag off.
        Assert.True(Aktif("sesOff"));

        Komut("click SesAcKapat");
        Assert.True(Aktif("sesOn"));
        Assert.False(Aktif("sesOff"));
        Assert.Equal(0, PlayerPrefs.GetInt("ses"));
        Assert.False(SoundManager.Instance.soundaktifmi);

        // Music toggles the same way and stops the background source; a second click plays it
        // again.
        Komut("click MuzikAcKapat");
        Assert.True(Aktif("muzikOn"));
        Assert.Equal(0, PlayerPrefs.GetInt("muzik"));
        Assert.True(SoundManager.Instance.IsMusicOff());
        Assert.False(muzik.isPlaying);
        Komut("click MuzikAcKapat");
        Assert.True(muzik.isPlaying);

        Komut("click SettingPanelClose");
        Assert.False(Aktif("PanelSetting"));
        Komut("click OnlinePanelOpen");
        Assert.True(Aktif("PanelOnline"));
        Komut("click OnlinePanelClose");
        Assert.False(Aktif("PanelOnline"));

        // The switches are kept: the next launch starts with sound off.
        Oyun.Kur("start");
        Assert.False(SoundManager.Instance.soundaktifmi);
        Assert.True(Bul("SoundManager/BgmSource").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void NasilOynanirSayfalariVeOyna()
    {
        Oyun.Kur("start");
        Assert.False(Aktif("PanelHowtoplay"));
        Komut("click OpenHowtoplay");
        Assert.True(Aktif("resim0"));
        Assert.False(Aktif("LeftBtn"));
        // Four right clicks move from page 0 to page 4, the last, where the right arrow hides and
        // the play button shows.
        for (int i = 0; i < 4; i++)
        {
            Komut("click RightBtn");
        }
        Assert.True(Aktif("resim4"));
        Assert.False(Aktif("resim3"));
        Assert.True(Aktif("Playgame"));
        Assert.False(Aktif("RightBtn"));
        // Going back shows page 3 and hides the play button again.
        Komut("click LeftBtn");
        Assert.True(Aktif("yazi3"));
        Assert.False(Aktif("Playgame"));

        Komut("click RightBtn");
        // Play closes the pages and loads the game through the loading panel.
        Komut("click Playgame");
        Oyun.Bekle(0.4f);
        Assert.False(Aktif("PanelHowtoplay"));
        Assert.True(Aktif("PanelLoading"));
        Oyun.Bekle(1f);
        Assert.Null(Bul("StartMenager"));
    }

    [Fact]
    public void DilOklariDonerekSecerSecilenDilKalir()
    {
        Oyun.Kur("start");
        Komut("click SettingPanelOpen");
        // From the starting language, one left click gives it and two right clicks give tr; the
        // choice survives a restart, as the first line of the scene dump shows.
        Komut("click DilLeftOk");
        Assert.Equal("it", I2.Loc.LocalizationManager.CurrentLanguageCode);
        Komut("click DilRightOk");
        Komut("click DilRightOk");
        Assert.Equal("tr", I2.Loc.LocalizationManager.CurrentLanguageCode);
        Oyun.Kur("start");
        Assert.StartsWith("language tr\n", Oyun.Goster());
    }

    [Fact]
    public void PaylasDegerlendirFacebook()
    {
        Oyun.Kur("start");
        Komut("click SettingPanelOpen");
        // Share, rate and the page link each report their action as a share: or open: line on
        // standard output.
        string cikti = Cikti(() =>
        {
            Komut("click ShareText");
            Komut("click ReteUs");
            Komut("click Facebook");
        });
        Assert.Contains("share: Challenging battle awaits you", cikti);
        Assert.Contains("open: market://details?id=", cikti);
        Assert.Contains("open: https://www.facebook.com/", cikti);
    }

    /// <summary>
    /// From the level list into level 1, where floor 0 fires at the enemy: the click and the shot
    /// as standard error writes them.
    /// </summary>
    static string LeveleGirAtesEt()
    {
        // Sound lines are read from standard error.
        return Cikti(() =>
        {
            Komut("click panelItems/0");
            Oyun.Bekle(1.5f);
            // Selecting floor 0 and then the enemy's floor fires one shot, which plays mermi0.
            Komut("tap kat-0");
            Komut("tap dusman-kat-0");
            Oyun.Bekle(1.5f);
        }, true);
    }

    [Fact]
    public void SoundManagerTekDugmeVeSilahSesleriSesAyarinaUyar()
    {
        Oyun.Kur("start");
        SoundManager ilk = SoundManager.Instance;
        string sesler = LeveleGirAtesEt();
        // Entering the level keeps the same manager instance, and there is only one SoundManager
        // root.
        Assert.Same(ilk, SoundManager.Instance);
        Assert.Single(Host.Roots, kok => kok.name == "SoundManager");
        Assert.Contains("sound: button\n", sesler);
        Assert.Contains("sound: mermi0\n", sesler);

        Oyun.Kur("start");
        Komut("click SettingPanelOpen");
        Komut("click SesAcKapat");
        // With sound switched off, no sound line is written at all, neither for the button nor for
        // the shot.
        Assert.DoesNotContain("sound:", LeveleGirAtesEt());
    }

    [Fact]
    public void KaydirmaSesiIlkSaniyedenSonraVeSesAcikkenCalar()
    {
        Oyun.Kur("start");
        AudioSource tik = Bul("LevelSensor").GetComponent<AudioSource>();
        // A scroll within the first second plays no tick; a scroll after one second does.
        Komut("scroll panelRegt 0");
        Assert.False(tik.isPlaying);
        Oyun.Bekle(1f);
        Komut("scroll panelRegt 1");
        Assert.True(tik.isPlaying);

        // Stopped so the next check sees only a new play; with sound off, a scroll stays silent.
        tik.Stop();
        Komut("click SettingPanelOpen");
        Komut("click SesAcKapat");
        Komut("scroll panelRegt 0");
        Assert.False(tik.isPlaying);
    }
}
