using System;
using UnityEngine;
using static Yapi;

/// <summary>
/// The player's prefabs: the floors katlar/kat&lt;level&gt; and the weapons silahlar/silah&lt;id&gt;,
/// with their power and fire interval from the shop's table.
/// </summary>
public static class Prefabler
{
    /// <summary>
    /// Weapon id → its script.
    /// </summary>
    static readonly Type[] BenSilahlari =
    {
        typeof(BenSilah0), typeof(BenSilah_alevtopu), typeof(BenSilahBumerang), typeof(BenSilahBuyukTop),
        typeof(BenSilah_elektrik), typeof(BenSilah_buz), typeof(BenSilahKristal), typeof(BenSilahLaser),
        typeof(BenSilah_mavitop), typeof(BenSilahMayintopu), typeof(BenSilahMor), typeof(BenSilah_roket),
        typeof(BenSilah_testere), typeof(BenSilahYesiliksir)
    };

    public static void Kaydet()
    {
        Seri("katlar/kat", Tablo.KatGucPara.GetLength(0), Kat);
        Seri("silahlar/silah", BenSilahlari.Length, id => Silah("silah" + id, BenSilahlari[id], Tablo.SilahHizGucPara[id, 0]));
    }

    /// <summary>
    /// Floor root (tag Ben, collider, strength) → 0 weapon mount, 1 body, 2 ana_aktif_bg (selection
    /// glow, off), 3 low-health marker (hidden).
    /// </summary>
    static GameObject Kat(int seviye)
    {
        GameObject kat = Nesne("kat" + seviye);
        kat.tag = "Ben";
        Carpan(kat, 2f, 1f);
        kat.AddComponent<kat_deneme>().live_strong = Tablo.KatGucPara[seviye, 0];
        Nesne("silahYeri", kat, 0, 0.3f);
        Nesne("govde", kat).AddComponent<SpriteRenderer>();
        Nesne("ana_aktif_bg", kat).AddComponent<SpriteRenderer>().enabled = false;
        Nesne("dusukCan", kat, 0, 0, false).AddComponent<SpriteRenderer>();
        return kat;
    }
}
