using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Yapi;

/// <summary>
/// The scenes by name, and the objects every scene holds: the camera and the persistent
/// SoundManager and ReklamStart (their Awake drops the duplicates).
/// </summary>
public static class Sahneler
{
    /// <summary>
    /// Effect clips SoundManager.Cal plays by name, beside the hit effects' own names.
    /// </summary>
    static readonly string[] SesAdlari =
    {
        "mermi0", "kristal", "mermi_alevtopu", "bumerang_mermi", "mermi_buyuktop", "buz_mermi",
        "elektrik_ic", "lazer_mermi", "mavitop", "mermi_mayintopu", "mor_mermi", "roket",
        "mermi_testere", "yesil_mermi", "bonusbomba", "katpatlama"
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
        foreach (string ad in SesAdlari.Concat(SavasPrefabler.Patlamalar))
        {
            sm.sesler.Add(new AudioClip(ad));
        }

        // Test ad ids; the ad stand-ins load for any non-empty id.
        ReklamStart reklam = Nesne("ReklamStart").AddComponent<ReklamStart>();
        reklam.Video_Android = "video-android";
        reklam.FullScrean_Android = "fullscrean-android";
        reklam.unity_video_adroid = "unity-video-android";
    }
}
