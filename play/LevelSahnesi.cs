/*
 * Builds the level scene in a fixed order: the shared objects first, then one GameMenager object
 * that carries both GameMenager and GameManagerButons, and around it the floor anchors, the HUD,
 * the panels and the level ad manager, each handed to the field that reads it. Every panel is
 * created inactive and hangs under the one Canvas. The win and lose coin texts are given to both
 * GameManagerButons and ReklamMenagerLevel, so both write to the same Text objects.
 */
using UnityEngine;
using UnityEngine.UI;
using static Yapi;

/// <summary>
/// Scene "level": the two towers' anchors, the bullet borders, the HUD with the level coins and the
/// four bonus buttons, the pause, win, lose and "to be continued" panels, the gift and the ads.
/// </summary>
public static class LevelSahnesi
{
    /// <summary>
    /// Player anchors sit at x = -6 and enemy anchors at x = +6. Floor i is at y = -3 + 1.2·i, so
    /// kat-0 is at -3 and kat-5 at 3.
    /// </summary>
    const float KuleX = 6f;
    const float KuleY = -3f;
    const float KatAraligi = 1.2f;

    public static void Kur()
    {
        // This has to run first. Ortak sets Oyun.Duzen to null, so a level loaded after deneme
        // does not run deneme's one-shot launch. It also creates the camera, SoundManager and
        // ReklamStart.
        Sahneler.Ortak();

        // Borders far outside the towers: bullets that miss die there.
        float[,] sinirlar = { { -15, 0, 1, 30 }, { 15, 0, 1, 30 }, { 0, 10, 30, 1 }, { 0, -10, 30, 1 } };
        // Each row holds x, y, width and height. Row 0, for example, is a strip 1 wide and 30 tall
        // at x = -15, and rows 2 and 3 are 30-wide strips at y = ±10.
        for (int i = 0; i < sinirlar.GetLength(0); i++)
        {
            GameObject sinir = Nesne("sinir-" + i, null, sinirlar[i, 0], sinirlar[i, 1]);
            Carpan(sinir, sinirlar[i, 2], sinirlar[i, 3], true);
            sinir.AddComponent<BosMermileriYoket>();
        }

        GameObject go = Nesne("GameMenager");
        GameMenager gm = go.AddComponent<GameMenager>();
        GameManagerButons gb = go.AddComponent<GameManagerButons>();
        gm.gameManagerButons = gb;
        gm.bonusBeklemeSaniye = 5;
        // Bonus row 2 is the freeze bonus, matching BonusDondurmaText below. Column 1 is its
        // duration, as the shield uses for its lifetime. The cast drops any fraction, so 7.9
        // becomes 7.
        gm.dondurmaSaniye = (int)Tablo.BonusParaZamanGuc[2, 1];

        // One floor per anchor: the player's on the left, the enemy's on the right, bottom up.
        gm.kat_ekleme_noktasi = new GameObject[6];
        gm.dusman_kat_ekleme_noktasi = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Other code finds these anchors by name, for example deneme's
            // GameObject.Find("kat-0") and the kat-0/0 path of Oyun.Bul. Renaming them breaks
            // those lookups.
            gm.kat_ekleme_noktasi[i] = Nesne("kat-" + i, null, -KuleX, KuleY + i * KatAraligi);
            gm.dusman_kat_ekleme_noktasi[i] = Nesne("dusman-kat-" + i, null, KuleX, KuleY + i * KatAraligi);
        }

        GameObject kanvas = Nesne("Canvas");
        GameObject hud = Nesne("Hud", kanvas);
        gm.levelParaText = Yazi("levelParaText", hud);
        gm.GiftPozisyon = Nesne("GiftPozisyon", hud, -6, 5);
        Buton(hud, gb.Pause);
        GameObject[] sayilar = new GameObject[4];
        gm.bonusSecimResimleri = new GameObject[4];
        gm.bonusTimerResimleri = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each lambda gets its own copy of the index. If the lambdas captured i directly,
            // every button would call BonusSec(4) once the loop ended.
            int bonus = i;
            GameObject buton = Buton("BonusSec-" + i, hud, () => gm.BonusSec(bonus));
            sayilar[i] = Yazi("sayi", buton);
            gm.bonusSecimResimleri[i] = Resim("secim", buton, false);
            gm.bonusTimerResimleri[i] = Resim("timer", buton);
            // Each timer starts empty, so Oyun.Goster lists it as fill=0 until a bonus fills it.
            gm.bonusTimerResimleri[i].GetComponent<Image>().fillAmount = 0;
        }
        // The button order fixes which bonus each count text belongs to: 0 shield, 1 potion, 2
        // freeze, 3 bomb.
        gm.BonusKorumaText = sayilar[0];
        gm.BonusIksirText = sayilar[1];
        gm.BonusDondurmaText = sayilar[2];
        gm.BonusBombaText = sayilar[3];

        // A gift that flies to its place on the HUD.
        GameObject hediye = Nesne("Gift", null, 0, 3);
        hediye.AddComponent<SpriteRenderer>();
        hediye.AddComponent<Gift>().spead = 1;

        gb.PusePanel = Nesne("PusePanel", kanvas, 0, 0, false);
        Buton(gb.PusePanel, gb.Play);
        Buton(gb.PusePanel, gb.RePlay);
        Buton(gb.PusePanel, gb.GotoShop);
        Buton(gb.PusePanel, gb.GotoHome);

        ReklamMenagerLevel reklam = Nesne("ReklamMenagerLevel").AddComponent<ReklamMenagerLevel>();
        // The ad manager gets the whole GameMenager object, not only the component.
        reklam.GameMen = go;
        gm.reklamMenagerLevel = reklam;

        gb.WinPanel = Nesne("WinPanel", kanvas, 0, 0, false);
        gb.star1 = Resim("star1", gb.WinPanel);
        gb.star2 = Resim("star2", gb.WinPanel);
        gb.star3 = Resim("star3", gb.WinPanel);
        gb.winParaText = Yazi("winParaText", gb.WinPanel, "0");
        // This Text is shared, so GameManagerButons and the ad manager both write the win coin
        // total into it.
        reklam.ToplamPara = gb.winParaText;
        // The video button starts hidden. The win and lose panels each get their own button, but
        // both call the same VideoGoster.
        reklam.videoAktif = Buton("VideoGoster", gb.WinPanel, reklam.VideoGoster, false);
        gb.playNextButton = Buton(gb.WinPanel, gb.PlayNext);
        Buton(gb.WinPanel, gb.RePlay);
        Buton(gb.WinPanel, gb.GotoShop);
        Buton(gb.WinPanel, gb.GotoHome);

        gb.LoosePanel = Nesne("LoosePanel", kanvas, 0, 0, false);
        gb.looseParaText = Yazi("looseParaText", gb.LoosePanel, "0");
        reklam.ToplamParaGameOver = gb.looseParaText;
        reklam.videoAktifGameOver = Buton("VideoGoster", gb.LoosePanel, reklam.VideoGoster, false);
        Buton(gb.LoosePanel, gb.RePlay);
        Buton(gb.LoosePanel, gb.GotoShop);
        Buton(gb.LoosePanel, gb.GotoHome);

        gb.DevamiGalecek = Nesne("DevamiGalecek", kanvas, 0, 0, false);
        gb.devamiGelecekText = Yazi("devamiGelecekText", gb.DevamiGalecek, "To be continued");
        Buton(gb.DevamiGalecek, gb.GotoHome);

        gb.winSound = new AudioClip("win");
        gb.louseSound = new AudioClip("louse");
        gb.star_1_sound = new AudioClip("star_1");
        gb.star_2_sound = new AudioClip("star_2");
        gb.star_3_sound = new AudioClip("star_3");
    }
}
