/*
 * Drives the shop scene end to end. Each test starts the game, optionally overwrites the saved
 * tower and coins, opens the shop through its button, then clicks, taps and waits. It asserts on
 * scene objects, on the Player.json save and on PlayerPrefs. Ac sets the coins after the start so
 * the first-run defaults cannot replace them, and writes the tower before the shop opens so the
 * shop reads it. Oyuncu rereads the save from disk, so its assertions check what was written
 * rather than what is held in memory. Prices and balances are exact numbers, so each test's
 * starting coins fix the arithmetic it expects.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : OyunTesti
{
    /// <summary>
    /// Start (first run writes the default save: two level-0 floors with weapon 0, 2500 coins),
    /// then the given save, then the shop through its button.
    /// </summary>
    ShopMenager Ac(float para = 2500, int[] katlar = null, int[] silahlar = null)
    {
        Oyun.Kur("start");
        // Set after Kur so the first run's default of 2500 is replaced before the shop reads the
        // balance.
        PlayerPrefs.SetFloat("para", para);
        if (katlar != null)
        {
            // Katlar holds each floor's level and Silahlar each floor's weapon, indexed by floor,
            // with -1 marking an empty slot.
            PlayerModel pm = new PlayerModel { Katlar = katlar, Silahlar = silahlar };
            foreach (int k in katlar)
            {
                // KatSayisi counts the non-empty floors: for { 0, 2, 1, -1, -1, -1 } it adds 1
                // three times and ends at 3.
                pm.KatSayisi += k != -1 ? 1 : 0;
            }
            File.WriteAllText(Path.Combine(kayit, "Player.json"), JsonUtility.ToJson(pm));
        }
        Komut("click GotoShop");
        // Waits out the scene change so the shop's manager exists before it is looked up.
        Oyun.Bekle(1.5f);
        return Bul("GameMenager").GetComponent<ShopMenager>();
    }

    PlayerModel Oyuncu()
    {
        return JsonUtility.FromJson<PlayerModel>(File.ReadAllText(Path.Combine(kayit, "Player.json")));
    }

    static string Yazi(string yol)
    {
        return Bul(yol).GetComponent<TextMeshProUGUI>().text;
    }

    static float Dolu(string yol)
    {
        return Bul(yol).GetComponent<Image>().fillAmount;
    }

    static bool Parliyor(string kat)
    {
        // A floor counts as selected when its highlight sprite renderer is enabled.
        return Bul(kat + "/0/ana_aktif_bg").GetComponent<SpriteRenderer>().enabled;
    }

    [Fact]
    public void KayitliKuleParaVeBonuslarlaAcilir()
    {
        Oyun.Kur("start");
        // Set after the first start has written its defaults, so the shop shows 5 for this bonus
        // while bomba keeps its default of 3.
        PlayerPrefs.SetFloat("koruma", 5);
        Ac(777, new[] { 0, 2, 1, -1, -1, -1 }, new[] { 0, 5, -1, -1, -1, -1 });
        // Strength follows the floor level in these tests: 100 at level 0, 200 at level 2 and 400
        // at level 4.
        Assert.Equal(200f, Bul("kat-1/0").GetComponent<kat_deneme>().live_strong);
        Assert.NotNull(Bul("kat-1/0/0/0").GetComponent<BenSilah_buz>());
        Assert.NotNull(Bul("kat-0/0/0/0").GetComponent<BenSilah0>());
        // Floor 2 is built but its weapon is -1, so its weapon holder stays empty; floor 3's level
        // is -1, so nothing is built under it at all.
        Assert.Equal(0, Bul("kat-2/0/0").transform.childCount);
        Assert.Equal(0, Bul("kat-3").transform.childCount);
        Assert.Equal("777", Yazi("genelParaText"));
        Assert.Equal("5", Yazi("BonusKorumaText"));
        Assert.Equal("3", Yazi("BonusBombaText"));
    }

    [Fact]
    public void SekmelerVeGaleriler()
    {
        Ac();
        Assert.True(Aktif("PanelKule"));
        Assert.False(Aktif("PanelSilah"));
        // Choosing a mini button shows only its own big view and moves the secili marker onto it.
        Komut("click KatlarMiniBtn-2");
        Assert.True(Aktif("KatBig2"));
        Assert.False(Aktif("KatBig0"));
        Assert.True(Aktif("KatlarMiniBtn-2/secili"));
        Assert.False(Aktif("KatlarMiniBtn-0/secili"));
        Assert.Equal(0.5f, Dolu("katlarBarMaske"));

        Komut("click PanelSilahAktive");
        Assert.True(Aktif("PanelsilahKupru"));
        Assert.False(Aktif("PanelKule"));
        Komut("click SilahlarMiniBtn-3");
        Assert.True(Aktif("SilahBig3"));
        Assert.False(Aktif("SilahBig0"));
        // Fill amounts are computed ratios, so they are compared to three decimal places.
        Assert.Equal(0.8f, Dolu("silahlarHasarBarMaske"), 3);
        Assert.Equal(1.5f / 1.8f, Dolu("silahlarHizBarMaske"), 3);
        Assert.Equal("500", Yazi("silahlarBuyParaText"));

        Komut("click PanelBonusAktive");
        Assert.False(Aktif("PanelSilah"));
        Komut("click BonuslarMiniBtn-3");
        Assert.True(Aktif("BonusBig3"));
        Assert.True(Aktif("bonusBig3"));
        Assert.True(Aktif("bonusMini3"));
        Assert.False(Aktif("bonusMini0"));
        Assert.Equal("400", Yazi("bonuslarBuyParaText"));
    }

    [Fact]
    public void KatEklenirKaydedilirParaYetmezsePanelAcilir()
    {
        Ac(1000);
        // The add price grows with the tower: 600 at two floors, 800 at three and 1200 at five.
        Assert.Equal("600", Yazi("katEkleParaText"));
        // 1000 - 600 leaves 400; the new floor is saved at level 0 and KatSayisi becomes 3.
        Komut("click KatEkle");
        Assert.Equal(100f, Bul("kat-2/0").GetComponent<kat_deneme>().live_strong);
        Assert.Equal(3, Oyuncu().KatSayisi);
        Assert.Equal(0, Oyuncu().Katlar[2]);
        Assert.Equal(400f, PlayerPrefs.GetFloat("para"));
        Assert.Equal("800", Yazi("katEkleParaText"));

        // The next price of 800 exceeds the 400 left, so the not-enough-money panel opens and
        // neither the tower nor the balance changes.
        Komut("click KatEkle");
        Assert.True(Aktif("PanelParaYetersiz"));
        Assert.Equal(0, Bul("kat-3").transform.childCount);
        Assert.Equal(400f, PlayerPrefs.GetFloat("para"));
    }

    [Fact]
    public void AltinciKattaFiyatMaxOlur()
    {
        // Five floors are filled and the sixth slot is empty, with exactly the 1200 that the sixth
        // floor costs.
        ShopMenager sm = Ac(1200, new[] { 0, 0, 0, 0, 0, -1 }, new[] { 0, 0, 0, 0, 0, -1 });
        Assert.Equal("1200", Yazi("katEkleParaText"));
        Komut("click KatEkle");
        Assert.Equal(1, Bul("kat-5").transform.childCount);
        // With all six floors built, the price text becomes Max and the add button is masked; the
        // whole balance has been spent.
        Assert.Equal("Max", Yazi("katEkleParaText"));
        Assert.True(sm.btnKatEkleMaske.activeSelf);
        Assert.Equal(0f, PlayerPrefs.GetFloat("para"));
    }

    [Fact]
    public void KatSecilirYukseltilirEnUsttaMaxMaskesi()
    {
        // Floor 0 starts at level 3 with weapon 7, and floor 1 at level 0.
        ShopMenager sm = Ac(2500, new[] { 3, 0, -1, -1, -1, -1 }, new[] { 7, 0, -1, -1, -1, -1 });
        // Tapping a floor selects it, lights only its highlight and shows that floor's upgrade
        // price: 500 from level 0 and 2000 from level 3.
        Komut("tap kat-1/0");
        Assert.True(Parliyor("kat-1"));
        Assert.False(Parliyor("kat-0"));
        Assert.Equal("500", Yazi("katYukseltParaText"));
        Komut("tap kat-0/0");
        Assert.True(Parliyor("kat-0"));
        Assert.False(Parliyor("kat-1"));
        Assert.Equal("2000", Yazi("katYukseltParaText"));

        // Upgrading floor 0 to level 4 rebuilds it in place, still as one child, with strength 400
        // and a BenSilahLaser weapon. The save records level 4 and the 2000 charge leaves 500.
        Komut("click KatYukselt");
        Assert.Equal(1, Bul("kat-0").transform.childCount);
        Assert.Equal(400f, Bul("kat-0/0").GetComponent<kat_deneme>().live_strong);
        Assert.NotNull(Bul("kat-0/0/0/0").GetComponent<BenSilahLaser>());
        Assert.Equal(4, Oyuncu().Katlar[0]);
        Assert.Equal(500f, PlayerPrefs.GetFloat("para"));

        // The max mask stays hidden right after the upgrade; tapping the floor again shows Max and
        // the mask, because level 4 is the top.
        Assert.False(sm.btnKatYukseltMaxMaske.activeSelf);
        Komut("tap kat-0/0");
        Assert.Equal("Max", Yazi("katYukseltParaText"));
        Assert.True(sm.btnKatYukseltMaxMaske.activeSelf);
    }

    [Fact]
    public void SecilenKataSilahAlinirMaskeSecimVeTakiliSilahta()
    {
        ShopMenager sm = Ac();
        Komut("click PanelSilahAktive");
        // The buy-weapon button is masked while no floor is selected and while the chosen weapon
        // is the one the floor already carries; choosing weapon 5 unmasks it at a price of 450.
        Assert.True(sm.btnSilahAlMaske.activeSelf);
        Komut("tap kat-1/0");
        Komut("click SilahlarMiniBtn-0");
        Assert.True(sm.btnSilahAlMaske.activeSelf);
        Komut("click SilahlarMiniBtn-5");
        Assert.False(sm.btnSilahAlMaske.activeSelf);
        Assert.Equal("450", Yazi("silahlarBuyParaText"));

        // Only the selected floor 1 gets the new weapon and floor 0 keeps weapon 0. The save
        // records 5, and 2500 - 450 leaves 2050.
        Komut("click SilahEkle");
        Assert.Equal(1, Bul("kat-1/0/0").transform.childCount);
        Assert.NotNull(Bul("kat-1/0/0/0").GetComponent<BenSilah_buz>());
        Assert.NotNull(Bul("kat-0/0/0/0").GetComponent<BenSilah0>());
        Assert.Equal(5, Oyuncu().Silahlar[1]);
        Assert.Equal(2050f, PlayerPrefs.GetFloat("para"));
        // Masked again, because weapon 5 is now the floor's own weapon.
        Assert.True(sm.btnSilahAlMaske.activeSelf);
    }

    [Fact]
    public void BonusAlinir()
    {
        Ac();
        Komut("click PanelBonusAktive");
        Komut("click BonuslarMiniBtn-2");
        // Bonus 2 raises dondurma from its default of 3 to 4 for 300 coins, and bomba stays at 3.
        Komut("click BonusEkle");
        Assert.Equal(4f, PlayerPrefs.GetFloat("dondurma"));
        Assert.Equal("4", Yazi("BonusDondurmaText"));
        Assert.Equal("3", Yazi("BonusBombaText"));
        Assert.Equal(2200f, PlayerPrefs.GetFloat("para"));
    }

    [Fact]
    public void ParaYazilariYeniBakiyeyeSayarBakiyeSaklanir()
    {
        ShopMenager sm = Ac();
        // Adding a floor costs 600; the coin text counts down from 2500 to 1900 over time instead
        // of jumping.
        Komut("click KatEkle");
        Oyun.Bekle(0.2f);
        int arada = int.Parse(Yazi("genelParaText"));
        // At 0.2 s the shown value lies strictly between the old and new balance, and by 0.6 s it
        // has settled on 1900.
        Assert.InRange(arada, 1901, 2499);
        Oyun.Bekle(0.4f);
        Assert.Equal("1900", Yazi("genelParaText"));
        Assert.Equal("1900", sm.shopGenelParaText.GetComponent<TextMeshProUGUI>().text);

        // Going to the home scene and back still shows 1900, so the spent balance was stored.
        Komut("click GotoHome");
        Oyun.Bekle(1.5f);
        Komut("click GotoShop");
        Oyun.Bekle(1.5f);
        Assert.Equal("1900", Yazi("genelParaText"));
    }

    [Fact]
    public void OdulluVideoParaEklerUnityReklamiYenidenHazirlanir()
    {
        Ac();
        // After a short wait the sale panel opens, and the rewarded video offers 250 coins.
        Oyun.Bekle(0.1f);
        Komut("click OpenSatis");
        Assert.True(Aktif("VideoGoster"));
        Assert.Equal("250", Yazi("VideoGoster/Para"));
        // AdMob has nothing more to show from here on: the Unity ad takes over.
        ReklamStart.Instance.Video_Android = "";
        Komut("click VideoGoster");
        Oyun.Bekle(0.2f);
        // 2500 + 250 = 2750, and both coin texts show the new balance.
        Assert.Equal(2750f, PlayerPrefs.GetFloat("para"));
        Assert.Equal("2750", Yazi("genelParaText"));
        Assert.Equal("2750", Yazi("shopGenelParaText"));

        // A second reward brings the balance to 3000 and leaves the video button showing.
        Komut("click VideoGoster");
        Oyun.Bekle(0.2f);
        Assert.Equal(3000f, PlayerPrefs.GetFloat("para"));
        Assert.True(Aktif("VideoGoster"));

        // Once this ad id is emptied as well, the button hides and the inactive placeholder
        // appears.
        ReklamStart.Instance.unity_video_adroid = "";
        Komut("click VideoGoster");
        Oyun.Bekle(0.2f);
        Assert.False(Aktif("VideoGoster"));
        Assert.True(Aktif("videoPasif"));

        // The shop's own balance took the reward too.
        Komut("click PanelBonusAktive");
        Komut("click BonusEkle");
        Assert.Equal(3050f, PlayerPrefs.GetFloat("para"));
    }

    [Fact]
    public void BilgiVeSatisPanelleriAcilipKapanir()
    {
        // All six floors are built at level 4.
        Ac(2500, new[] { 4, 0, 0, 0, 0, 0 }, new[] { 0, 0, 0, 0, 0, 0 });
        foreach (string[] bilgi in new[]
        {
            new[] { "InfoKuleSec", "PanelKeleSec" }, new[] { "InfoMaxKat", "PanelMaxKat" }, new[] { "InfoMaxKule", "PanelMaxKule" }
        })
        {
            // The max-tower info is clicked only after a floor has been selected.
            if (bilgi[0] == "InfoMaxKule")
            {
                Komut("tap kat-0/0");
            }
            Komut("click " + bilgi[0]);
            Assert.True(Aktif(bilgi[1]));
            // One close button hides each of the info panels.
            Komut("click CloseInfoPanels");
            Assert.False(Aktif(bilgi[1]));
        }
        Assert.False(Aktif("PanelSatis"));
        Komut("click OpenSatis");
        Assert.True(Aktif("PanelSatis"));
        Komut("click CloseSatis");
        Assert.False(Aktif("PanelSatis"));
    }

    [Fact]
    public void KayitSifirlanir()
    {
        Oyun.Kur("start");
        // Zeroed after the first start so that the reset's return to 3 bombs is visible.
        PlayerPrefs.SetFloat("bomba", 0);
        Ac(5, new[] { 3, 0, 0, -1, -1, -1 }, new[] { 9, -1, -1, -1, -1, -1 });
        // A floor is selected before the reset; floor 2 no longer exists afterwards.
        Komut("tap kat-2/0");
        // The reset writes two level-0 floors with weapon 0, 2000 coins and 3 bombs, whatever the
        // save held before.
        Komut("click ResetKAyit");
        PlayerModel pm = Oyuncu();
        Assert.Equal(2, pm.KatSayisi);
        Assert.Equal(new[] { 0, 0, -1, -1, -1, -1 }, pm.Katlar);
        Assert.Equal(new[] { 0, 0, -1, -1, -1, -1 }, pm.Silahlar);
        Assert.Equal(2000f, PlayerPrefs.GetFloat("para"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("bomba"));

        // The shop shows the reset tower, coins and bonuses, and the next buy is charged from them.
        Assert.Equal(1, Bul("kat-0").transform.childCount);
        Assert.Equal(100f, Bul("kat-0/0").GetComponent<kat_deneme>().live_strong);
        Assert.Equal(0, Bul("kat-2").transform.childCount);
        Assert.Equal("2000", Yazi("genelParaText"));
        Assert.Equal("3", Yazi("BonusBombaText"));
        Assert.Equal("600", Yazi("katEkleParaText"));
        // Upgrading with the stale selection of the removed floor must write no exception to
        // standard error and must leave the saved levels unchanged.
        Assert.DoesNotContain("Exception", Cikti(() => Komut("click KatYukselt"), true));
        Assert.Equal(new[] { 0, 0, -1, -1, -1, -1 }, Oyuncu().Katlar);
        // The next floor costs 600 from the reset 2000, which leaves 1400, and it is built as
        // floor 2.
        Komut("click KatEkle");
        Assert.Equal(1400f, PlayerPrefs.GetFloat("para"));
        Assert.Equal(1, Bul("kat-2").transform.childCount);
    }

    [Fact]
    public void AnaSayfaOynaVeDuzenleSahneleriYukler()
    {
        Ac();
        Komut("click GotoHome");
        // The loading panel appears only after about half a second, and the start scene replaces
        // the shop within another second.
        Oyun.Bekle(0.5f);
        Assert.False(Aktif("PanelLoading"));
        Oyun.Bekle(0.1f);
        Assert.True(Aktif("PanelLoading"));
        Oyun.Bekle(1f);
        Assert.True(Aktif("StartMenager"));
        Assert.Null(Bul("KatEkle"));

        Ac();
        // Play and edit switch scenes with no wait: the shop is gone at once and the game or
        // level-editor manager is present.
        Komut("click PlayGame");
        Assert.Null(Bul("KatEkle"));
        Assert.NotNull(Bul("GameMenager").GetComponent<GameMenager>());
        Ac();
        Komut("click EditLevel");
        Assert.Null(Bul("GameMenager"));
        Assert.NotNull(Bul("Levelekleme").GetComponent<Levelekleme>());
    }

    [Fact]
    public void SecimsizYadaParasizAlisYapilmazYukseltmeSecimiBirakir()
    {
        // 600 coins cover one upgrade from level 0, which costs 500, and nothing more.
        Ac(600);
        // With no floor selected, the upgrade does nothing.
        Komut("click KatYukselt");
        Assert.Equal(600f, PlayerPrefs.GetFloat("para"));
        Assert.Equal(0, Oyuncu().Katlar[0]);
        Komut("tap kat-0/0");
        Komut("click KatYukselt");
        // The second click is ignored because the first upgrade released the selection; the price
        // text then reads 0.
        Komut("click KatYukselt");
        Assert.Equal(100f, PlayerPrefs.GetFloat("para"));
        Assert.Equal("0", Yazi("katYukseltParaText"));

        // The upgrade let go of the floor: no weapon is bought until one is tapped again.
        Komut("click PanelSilahAktive");
        // Weapon 12 is chosen with no floor selected, so no purchase is tried and the money panel
        // stays closed.
        Komut("click SilahlarMiniBtn-12");
        Komut("click SilahEkle");
        Assert.False(Aktif("PanelParaYetersiz"));
        Komut("tap kat-1/0");
        // With floor 1 tapped the purchase is tried; the 100 coins fall short, and the weapons and
        // the balance stay as they were.
        Komut("click SilahEkle");
        Assert.True(Aktif("PanelParaYetersiz"));
        Assert.NotNull(Bul("kat-1/0/0/0").GetComponent<BenSilah0>());
        // The range compares only the weapons of the first two floors.
        Assert.Equal(new[] { 0, 0 }, Oyuncu().Silahlar[..2]);
        Assert.Equal(100f, PlayerPrefs.GetFloat("para"));
    }
}
