using System.Collections.Generic;
using UnityEngine;
using static Yapi;

/// <summary>
/// The scenes by name, and the objects every scene holds: the camera and the persistent
/// SoundManager and ReklamStart (their Awake drops the duplicates).
/// </summary>
public static class Sahneler
{
    /// <summary>
    /// Effect clips SoundManager.Cal plays by name; the hit effects play their own name.
    /// </summary>
    public static readonly string[] SesAdlari =
    {
        "mermi0", "kristal", "mermi_alevtopu", "bumerang_mermi", "mermi_buyuktop", "buz_mermi",
        "elektrik_ic", "lazer_mermi", "mavitop", "mermi_mayintopu", "mor_mermi", "roket",
        "mermi_testere", "yesil_mermi", "bonusbomba", "katpatlama",
        "mermi0_patlama", "alevtopu_patlama", "bumerangmermi", "buyuktopmermi", "mermi_buz_patlama",
        "mermi4_electric", "lasermermi", "mermi_mavi_top_patlama", "mormermi", "roket_patlama",
        "testeremermi", "yesilmermi", "bonus_patlama"
    };

    public static void Kaydet()
    {
        Host.RegisterScene("start", StartSahnesi.Kur);
        Host.RegisterScene("shop", ShopSahnesi.Kur);
        Host.RegisterScene("level", LevelSahnesi.Kur);
        Host.RegisterScene("olustur", OlusturSahnesi.Kur);
        Host.RegisterScene("deneme", DenemeSahnesi.Kur);
        Prefabler.Kaydet();
        SavasPrefabler.Kaydet();
        IndirmePrefabler.Kaydet();
        DenemeSahnesi.Kaydet();
    }

    public static void Ortak()
    {
        Oyun.Duzen = null;
        GameObject kamera = Nesne("Main Camera");
        kamera.tag = "MainCamera";
        kamera.AddComponent<Camera>();

        GameObject ses = Nesne("SoundManager");
        Ses(ses, "button");
        Ses(Nesne("BgmSource", ses));
        SoundManager sm = ses.AddComponent<SoundManager>();
        sm.background = new AudioClip("background");
        sm.sesler = new List<AudioClip>();
        foreach (string ad in SesAdlari)
        {
            sm.sesler.Add(new AudioClip(ad));
        }

        // Test ad ids; the ad stand-ins load for any non-empty id.
        ReklamStart reklam = Nesne("ReklamStart").AddComponent<ReklamStart>();
        reklam.Video_Android = "video-android";
        reklam.Video_IOS = "video-ios";
        reklam.FullScrean_Android = "fullscrean-android";
        reklam.FullScrean_IOS = "fullscrean-ios";
        reklam.unity_video_adroid = "unity-video-android";
        reklam.unity_video_ios = "unity-video-ios";
    }
}
