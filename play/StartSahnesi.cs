/*
 * Builds the start scene's object tree in code: a canvas holding a StartMenager, level-button
 * templates, a scrolling level list with a tick sensor, animators, a loading panel, and the
 * settings, online, how-to-play, more-games and super-bonus panels. Each button is wired to a
 * method of the component that owns its panel. Objects made here are handed to several scripts
 * through their fields; for example, the coin text goes to StartMenager and BonusSuper, and the
 * more-games icon goes to MoreGames and StartMenager. Oyun.Duzen is given a delegate that lays out
 * the level list from the current scroll position.
 */
using UnityEngine;
using UnityEngine.UI;
using static Yapi;

/// <summary>
/// Scene "start": the level list, settings, online panel, how to play, languages, sharing, more
/// games and the super bonus.
/// </summary>
public static class StartSahnesi
{
    /// <summary>
    /// World y of the first list row; rows step down by ListeAraligi, and GorunenYukseklik is how
    /// much of the column shows, all in world units.
    /// </summary>
    const float ListeY = 4f;
    const float ListeAraligi = 1f;
    const float GorunenYukseklik = 4f;

    public static void Kur()
    {
        Sahneler.Ortak();
        GameObject kanvas = Nesne("Canvas");
        // The StartMenager fields filled below are how that script reaches every object of this
        // scene.
        StartMenager sm = Nesne("StartMenager", kanvas).AddComponent<StartMenager>();
        sm.para = Yazi("para", kanvas);

        // The level buttons are copied from these templates into panelItems.
        GameObject sablonlar = Nesne("Sablonlar", null, -100, 0);
        // Templates sit at world x -100, beside the visible list.
        sm.item = Nesne("item", sablonlar, -100, 0);
        sm.item.AddComponent<RectTransform>();
        sm.item.AddComponent<Image>();
        sm.item.AddComponent<Button>();
        Yazi("no", sm.item);
        // Three star images per level button, all hidden at first.
        for (int i = 1; i <= 3; i++)
        {
            Resim("yildiz" + i, sm.item, false);
        }
        // Unlike item, this template gets no Button component.
        sm.itemLuck = Nesne("itemLuck", sablonlar, -100, 0);
        sm.itemLuck.AddComponent<RectTransform>();
        sm.itemLuck.AddComponent<Image>();
        Yazi("no", sm.itemLuck);
        // The solid 1 x 0.8 box on each template is what can touch the sensor trigger as the list
        // scrolls.
        foreach (GameObject sablon in new[] { sm.item, sm.itemLuck })
        {
            sablon.tag = "LevelSound";
            Carpan(sablon, 1f, 0.8f);
        }

        sm.panelRegt = Nesne("panelRegt", kanvas);
        ScrollRect kaydirma = sm.panelRegt.AddComponent<ScrollRect>();
        // Every scroll change calls LevelScrolSave with the new position.
        kaydirma.onValueChanged.AddListener(sm.LevelScrolSave);
        sm.panelItems = Nesne("panelItems", sm.panelRegt, 0, ListeY);
        // The scroll tick: a trigger the level buttons pass in the middle of the visible list.
        GameObject sensor = Nesne("LevelSensor", sm.panelRegt, 0, ListeY - GorunenYukseklik / 2);
        // With ListeY 4 and GorunenYukseklik 4, the sensor sits at y 4 - 2 = 2.
        Carpan(sensor, 0.2f, 0.2f, true);
        // Unity reports 2D trigger contacts only when one of the two objects has a Rigidbody2D.
        sensor.AddComponent<Rigidbody2D>();
        Ses(sensor, "tick");
        sensor.AddComponent<LevelKaydirmaSound>();
        // The delegate captures this scroll rect and content object, so a later call lays out the
        // list as it stands then.
        Oyun.Duzen = () => ListeyiDiz(kaydirma, sm.panelItems);

        sm.towerAnim = Animasyon("towerAnim", kanvas);
        sm.centerAnim = Animasyon("centerAnim", kanvas);
        sm.leftAnim = Animasyon("leftAnim", kanvas);
        (sm.PanelLoading, sm.loadingSilahAnim, sm.loadingMermiAnim) = Yukleme(kanvas);
        // Buton without a name names the object after the method, here "GotoShop".
        Buton(kanvas, sm.GotoShop);

        sm.PanelSetting = Nesne("PanelSetting", kanvas);
        // DilAyarları is added first, so the GetComponent calls for its two arrow buttons find it.
        sm.PanelSetting.AddComponent<DilAyarları>();
        NativeTextShare paylas = sm.PanelSetting.AddComponent<NativeTextShare>();
        paylas.shareButton = Buton(sm.PanelSetting, paylas.ShareText).GetComponent<Button>();
        Buton(sm.PanelSetting, paylas.ReteUs);
        Buton(sm.PanelSetting, paylas.Facebook);
        foreach (string ad in new[] { "sesOn", "sesOff", "muzikOn", "muzikOff" })
        {
            // Each image goes into the StartMenager field of the same name; a name with no such
            // field is skipped.
            Alan(sm, ad, Resim(ad, sm.PanelSetting));
        }
        Buton(sm.PanelSetting, sm.SesAcKapat);
        Buton(sm.PanelSetting, sm.MuzikAcKapat);
        Buton(sm.PanelSetting, sm.PanelSetting.GetComponent<DilAyarları>().DilLeftOk);
        Buton(sm.PanelSetting, sm.PanelSetting.GetComponent<DilAyarları>().DilRightOk);
        Buton(sm.PanelSetting, sm.SettingPanelClose);
        Buton(kanvas, sm.SettingPanelOpen);

        // The online panel starts inactive.
        sm.PanelOnline = Nesne("PanelOnline", kanvas, 0, 0, false);
        Buton(sm.PanelOnline, sm.OnlinePanelClose);
        Buton(kanvas, sm.OnlinePanelOpen);

        HowToPlay nasil = Nesne("HowToPlay", kanvas).AddComponent<HowToPlay>();
        nasil.StartMenagerItem = sm.gameObject;
        nasil.PanelHowtoplay = Nesne("PanelHowtoplay", kanvas);
        nasil.Resimler = Nesne("Resimler", nasil.PanelHowtoplay);
        nasil.Yazilar = Nesne("Yazilar", nasil.PanelHowtoplay);
        // Five picture and text pairs for the how-to-play pages.
        for (int i = 0; i < 5; i++)
        {
            Resim("resim" + i, nasil.Resimler);
            Yazi("yazi" + i, nasil.Yazilar);
        }
        nasil.LeftOk = Buton("LeftBtn", nasil.PanelHowtoplay, nasil.LeftBtn);
        nasil.RightOk = Buton("RightBtn", nasil.PanelHowtoplay, nasil.RightBtn);
        nasil.PlayOk = Buton("Playgame", nasil.PanelHowtoplay, nasil.Playgame);
        Buton(nasil.PanelHowtoplay, nasil.CloseHowtoplay);
        Buton(kanvas, nasil.OpenHowtoplay);

        MoreGames oyunlar = Nesne("MoreGames", kanvas).AddComponent<MoreGames>();
        // The icon starts inactive; MoreGames and StartMenager both hold it.
        oyunlar.GamesIcon = Buton("OpenGames", kanvas, oyunlar.OpenGames, false);
        sm.MoreGamesIcon = oyunlar.GamesIcon;
        oyunlar.PanelGames = Nesne("PanelGames", kanvas, 0, 0, false);
        oyunlar.GameEklenmeAlani = Nesne("GameEklenmeAlani", oyunlar.PanelGames);
        Buton(oyunlar.PanelGames, oyunlar.CloseGames);

        GameObject superGo = Nesne("BonusSuper", kanvas);
        Ses(superGo);
        BonusSuper bonus = superGo.AddComponent<BonusSuper>();
        // The bonus panel updates the same coin text the start screen shows.
        bonus.genelParaText = sm.para;
        bonus.PanelBonusSuper = Nesne("PanelBonusSuper", kanvas);
        bonus.paraText = Yazi("paraText", bonus.PanelBonusSuper);
        // The four bonus images start hidden.
        bonus.kalkanImg = Resim("kalkanImg", bonus.PanelBonusSuper, false);
        bonus.iksirImg = Resim("iksirImg", bonus.PanelBonusSuper, false);
        bonus.dondurmaImg = Resim("dondurmaImg", bonus.PanelBonusSuper, false);
        bonus.atestopuImg = Resim("atestopuImg", bonus.PanelBonusSuper, false);
        Buton(bonus.PanelBonusSuper, bonus.VideoGoster);
    }

    /// <summary>
    /// Unity's layout group and scroll rect: the buttons stand in a column, and the scroll position
    /// (1 top, 0 bottom) moves the column past the visible part.
    /// </summary>
    static void ListeyiDiz(ScrollRect kaydirma, GameObject icerik)
    {
        Transform t = icerik.transform;
        // Overflow: how far the column runs past the visible part, never below 0; 10 buttons give
        // 10 * 1 - 4 = 6, while 3 buttons give 0, so they never move.
        float tasan = Mathf.Max(0, t.childCount * ListeAraligi - GorunenYukseklik);
        // Position 1 gives no shift; position 0.25 with overflow 6 shifts everything up by 0.75 *
        // 6 = 4.5, putting button 0 at y 8.5 and button 9 at y -0.5.
        float kayma = (1 - kaydirma.verticalNormalizedPosition) * tasan;
        for (int i = 0; i < t.childCount; i++)
        {
            // Sets world position directly, so every button stands at x 0 whatever its parent.
            t.GetChild(i).position = new Vector3(0, ListeY - i * ListeAraligi + kayma, 0);
        }
    }
}
