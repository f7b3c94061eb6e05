/*
 * Builds the shop scene around one ShopMenager. It is given the table's limits and prices, the
 * tower anchors, the three tab panels with their galleries, buy buttons and blocking masks, the
 * info panels and the sale panel. The gallery and text counts come from Tablo's row counts, so a
 * table row added there adds a big panel, a mini button and a bonus text here. ReklamMenager is
 * wired last because it takes text fields that ShopMenager received earlier in this method.
 */
using UnityEngine;
using UnityEngine.Events;
using static Yapi;

/// <summary>
/// Scene "shop": the saved tower on six anchors, the tower / weapons / bonuses tabs with their
/// galleries and buy buttons, coins, info panels, the sale panel with the rewarded video.
/// </summary>
public static class ShopSahnesi
{
    /// <summary>
    /// The shop tower stands at x = -4. Its floor i is at y = -3 + 1.2·i, and unlike in the level
    /// scene each anchor is a child of the Kule animation object.
    /// </summary>
    const float KuleX = -4f;
    const float KuleY = -3f;
    const float KatAraligi = 1.2f;

    public static void Kur()
    {
        Sahneler.Ortak();
        GameObject kanvas = Nesne("Canvas");
        GameObject gm = Nesne("GameMenager");
        Ses(gm);
        ShopMenager sm = gm.AddComponent<ShopMenager>();
        sm.MaxKatGucu = Tablo.MaxKatGucu;
        sm.MaxSilahHasarGucu = Tablo.MaxSilahHasarGucu;
        sm.MaxSilahHizGucu = Tablo.MaxSilahHizGucu;
        // The price lists are built by Tablo methods, while the three limits are plain Tablo
        // values.
        sm.katlarEklemePara = Tablo.KatlarEklemePara();
        sm.katlarGucPara = Tablo.KatlarGucPara();
        sm.silahlarGucPara = Tablo.SilahlarGucPara();
        sm.bonuslarGucPara = Tablo.BonuslarGucPara();
        sm.BasariliIslemSesi = new AudioClip("basarili");
        sm.BasarisizliIslemSesi = new AudioClip("basarisiz");

        // The tower: anchors kat-0 (bottom) to kat-5; the shop reads a tapped floor's slot from the name.
        sm.kuleAnim = Animasyon("Kule", null);
        sm.kat_ekleme_noktasi = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            sm.kat_ekleme_noktasi[i] = Nesne("kat-" + i, sm.kuleAnim, KuleX, KuleY + i * KatAraligi);
        }

        sm.upPanelAnim = Animasyon("upPanelAnim", kanvas);
        // Each text object takes its ShopMenager field's name, and Alan uses that same name to
        // assign it. A text name and its field have to stay identical.
        foreach (string ad in new[] { "genelParaText", "BonusKorumaText", "BonusIksirText", "BonusDondurmaText", "BonusBombaText" })
        {
            Alan(sm, ad, Yazi(ad, sm.upPanelAnim));
        }
        Buton(sm.upPanelAnim, sm.GotoHome);
        Buton(sm.upPanelAnim, sm.OpenSatis);

        sm.centerPanelAnim = Animasyon("centerPanelAnim", kanvas);
        GameObject c = sm.centerPanelAnim;
        sm.PanelKuleBtn = Buton(c, sm.PanelKuleAktive);
        sm.PanelSilahBtn = Buton(c, sm.PanelSilahAktive);
        sm.PanelBonusBtn = Buton(c, sm.PanelBonusAktive);
        sm.PanelKuleKupru = Resim("PanelKuleKupru", c);
        sm.PanelsilahKupru = Resim("PanelsilahKupru", c);
        sm.PanelBonusKupru = Resim("PanelBonusKupru", c);

        sm.PanelKule = Nesne("PanelKule", c);
        sm.KatBig = Nesne("KatBig", sm.PanelKule);
        sm.KatMini = Nesne("KatMini", sm.PanelKule);
        // Floor gallery size equals the floor table's row count, the same count the floor prefabs
        // are registered with.
        Galeri(sm.KatBig, sm.KatMini, "KatlarMiniBtn", Tablo.KatGucPara.GetLength(0), sm.KatlarMiniBtn);
        sm.katlarBarMaske = Resim("katlarBarMaske", sm.PanelKule);
        sm.katEkleParaText = Yazi("katEkleParaText", Buton(sm.PanelKule, sm.KatEkle));
        // The upgrade price starts at "0", while the add-floor price text starts with no text.
        sm.katYukseltParaText = Yazi("katYukseltParaText", Buton(sm.PanelKule, sm.KatYukselt), "0");
        // The masks lie over the buy buttons and tell why the purchase is not possible.
        sm.btnKatEkleMaske = Buton(sm.PanelKule, sm.InfoMaxKat);
        sm.btnKatYukseltMaske = Buton(sm.PanelKule, sm.InfoKuleSec);
        // This third mask starts hidden and is the only mask given an explicit name.
        sm.btnKatYukseltMaxMaske = Buton("InfoMaxKule", sm.PanelKule, sm.InfoMaxKule, false);

        sm.PanelSilah = Nesne("PanelSilah", c);
        sm.SilahBig = Nesne("SilahBig", sm.PanelSilah);
        sm.SilahMini = Nesne("SilahMini", sm.PanelSilah);
        Galeri(sm.SilahBig, sm.SilahMini, "SilahlarMiniBtn", Tablo.SilahHizGucPara.GetLength(0), sm.SilahlarMiniBtn);
        sm.silahlarHasarBarMaske = Resim("silahlarHasarBarMaske", sm.PanelSilah);
        sm.silahlarHizBarMaske = Resim("silahlarHizBarMaske", sm.PanelSilah);
        sm.silahlarBuyParaText = Yazi("silahlarBuyParaText", Buton(sm.PanelSilah, sm.SilahEkle));
        sm.btnSilahAlMaske = Buton(sm.PanelSilah, sm.InfoKuleSec);

        sm.PanelBonus = Nesne("PanelBonus", c);
        sm.BonusBig = Nesne("BonusBig", sm.PanelBonus);
        sm.BonusMini = Nesne("BonusMini", sm.PanelBonus);
        // The same count drives the gallery and both text loops, so bonusBig i, bonusMini i and
        // gallery entry i all refer to the same bonus.
        int bonusSayisi = Tablo.BonusParaZamanGuc.GetLength(0);
        Galeri(sm.BonusBig, sm.BonusMini, "BonuslarMiniBtn", bonusSayisi, sm.BonuslarMiniBtn);
        sm.BonusTextBig = Nesne("BonusTextBig", sm.PanelBonus);
        sm.BonusTextMini = Nesne("BonusTextMini", sm.PanelBonus);
        for (int i = 0; i < bonusSayisi; i++)
        {
            Yazi("bonusBig" + i, sm.BonusTextBig);
            Yazi("bonusMini" + i, sm.BonusTextMini);
        }
        sm.bonuslarBuyParaText = Yazi("bonuslarBuyParaText", Buton(sm.PanelBonus, sm.BonusEkle));

        Buton(kanvas, sm.PlayGame);
        Buton(kanvas, sm.EditLevel);
        Buton(kanvas, sm.ResetKAyit);

        (sm.PanelLoading, sm.loadingSilahAnim, sm.loadingMermiAnim) = Yukleme(kanvas);

        sm.PanelParaYetersiz = Nesne("PanelParaYetersiz", kanvas, 0, 0, false);
        sm.PanelMaxKat = Nesne("PanelMaxKat", kanvas, 0, 0, false);
        sm.PanelKeleSec = Nesne("PanelKeleSec", kanvas, 0, 0, false);
        sm.PanelMaxKule = Nesne("PanelMaxKule", kanvas, 0, 0, false);
        sm.PanelBasarisiz = Nesne("PanelBasarisiz", kanvas, 0, 0, false);
        // Each info panel gets its own close button, and every one calls the same CloseInfoPanels.
        foreach (GameObject panel in new[] { sm.PanelParaYetersiz, sm.PanelMaxKat, sm.PanelKeleSec, sm.PanelMaxKule, sm.PanelBasarisiz })
        {
            Buton(panel, sm.CloseInfoPanels);
        }

        // The sale panel: its coin text and the rewarded video (+250 coins).
        sm.PanelSatis = Nesne("PanelSatis", kanvas);
        sm.shopGenelParaText = Yazi("shopGenelParaText", sm.PanelSatis);
        Buton(sm.PanelSatis, sm.CloseSatis);
        ReklamMenager reklam = Nesne("ReklamMenager", kanvas).AddComponent<ReklamMenager>();
        // This reads genelParaText, which Alan assigned above, so this line must stay after that
        // loop.
        reklam.GenelPara = sm.genelParaText;
        reklam.SatisGenelPara = sm.shopGenelParaText;
        reklam.videoAktif = Buton(sm.PanelSatis, reklam.VideoGoster);
        // The coin amount text is a child of the video button.
        reklam.Para = Yazi("Para", reklam.videoAktif);
        reklam.videoPasif = Resim("videoPasif", sm.PanelSatis);
    }

    /// <summary>
    /// A big panel per id and a mini button per id (named "Method-id"), each with child 0 its
    /// selection highlight.
    /// </summary>
    static void Galeri(GameObject big, GameObject mini, string metot, int sayi, UnityAction<int> eylem)
    {
        for (int i = 0; i < sayi; i++)
        {
            // The copied id keeps each mini button's lambda on its own index instead of the loop's
            // final value.
            int id = i;
            Resim(big.name + i, big);
            // Mini buttons are named like "KatlarMiniBtn-3", and each one's child 0 is its
            // "secili" highlight.
            Resim("secili", Buton(metot + "-" + i, mini, () => eylem(id)));
        }
    }
}
