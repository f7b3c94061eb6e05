using System;
using TMPro;
using UnityEngine;
using static Yapi;

/// <summary>
/// The battle's prefabs: the enemy floors dusman/katlar/kat&lt;level&gt; and weapons
/// dusman/silahlar/silah&lt;id&gt;, every bullet with its hit effect, the bonus and floor-death effects
/// and the coin popup.
/// </summary>
public static class SavasPrefabler
{
    /// <summary>
    /// Enemy weapon id → its script; id 14 is the ice variant.
    /// </summary>
    static readonly Type[] DusmanSilahlari =
    {
        typeof(Silah0), typeof(SilahAlevTopu), typeof(SilahBumerang), typeof(SilahBuyuktop), typeof(SilahElektrik),
        typeof(SilahBuz), typeof(SilahKristal), typeof(SilahLazer), typeof(SilahMaviTop), typeof(SilahMayintopu),
        typeof(SilahMor), typeof(SilahRoket), typeof(SilahTestere), typeof(Silahyesiliksir), typeof(Silah6)
    };

    /// <summary>
    /// Bullets: path, the weapon id whose power they carry, their script and the script of their
    /// spinning inner child, if any. Player bullets (tag Mermi) first, then the enemy's (Mermi_Dusman).
    /// </summary>
    static readonly (string yol, int silah, Type betik, Type ic)[] Mermiler =
    {
        ("mermiler/mermi0", 0, typeof(BenMermi0), null),
        ("mermiler/mermi_alevtopu", 1, typeof(BenMermi_alevtopu), null),
        ("mermiler/mermi_bumerang", 2, typeof(BenMermi_bumerang), null),
        ("mermiler/mermi_buyuktop", 3, typeof(BenMermi_buyuktop), null),
        ("mermiler/mermi_elektrik", 4, typeof(BenMermi_elektrik), typeof(BenMermi_elektrik_ic)),
        ("mermiler/mermi_buz", 5, typeof(BenMermi_buz), null),
        ("mermiler/mermiKristal", 6, typeof(BenMermiKristal), null),
        ("mermiler/mermi_laser", 7, typeof(BenMermi_laser), null),
        ("mermiler/mermi_mavitop", 8, typeof(BenMermi_mavitop), typeof(BenMermi_mavitop_ic1)),
        ("mermiler/mermi_mayintopu", 9, typeof(BenMermi_mayintopu), typeof(BenMermi_mayintopu_ic)),
        ("mermiler/mermi_mor", 10, typeof(BenMermi_mor), null),
        ("mermiler/mermi_roket", 11, typeof(BenMermi_roket), null),
        ("mermiler/mermi_testere", 12, typeof(BenMermi_testere), null),
        ("mermiler/mermi_yesiliksir", 13, typeof(BenMermi_yesiliksir), null),
        ("dusman/mermiler/dusman_mermi0", 0, typeof(DusmanMermi0), null),
        ("dusman/mermiler/dusman_mermi_alevtopu", 1, typeof(DusmanMermiAlevtopu), null),
        ("dusman/mermiler/dusman_mermi_bumerang", 2, typeof(DusmanMermiBumerang), null),
        ("dusman/mermiler/dusman_mermi_buyuktop", 3, typeof(DusmanMermiBuyuktop), null),
        ("dusman/mermiler/dusman_mermi_elektrik", 4, typeof(DusmanMermiElektrik), typeof(DusmanMermi4_ic)),
        ("dusman/mermiler/dusman_mermi_buz", 5, typeof(DusmanMermiBuz), null),
        ("dusman/mermiler/dusman_mermi_kristal", 6, typeof(DusmanMermiKristal), null),
        ("dusman/mermiler/dusman_mermi_laser", 7, typeof(DusmanMermiLazer), null),
        ("dusman/mermiler/dusman_mermi_mavitop", 8, typeof(DusmanMermiMavitop), typeof(DusmanMermiMavitop_ic)),
        ("dusman/mermiler/dusman_mermi_mayintopu", 9, typeof(DusmanMermiMayintopu), typeof(DusmanMermiMayintopu_ic)),
        ("dusman/mermiler/dusman_mermi_mor", 10, typeof(DusmanMermiMor), null),
        ("dusman/mermiler/dusman_mermi_roket", 11, typeof(DusmanMermiRoket), null),
        ("dusman/mermiler/dusman_mermi_testere", 12, typeof(DusmanMermiTestere), null),
        ("dusman/mermiler/dusman_mermi_yesiliksir", 13, typeof(DusmanMermiYesiliksir), null),
        ("dusman/mermiler/dusman_mermi5", 5, typeof(DusmanMermiBuz), null)
    };

    /// <summary>
    /// Hit effects dusman/patlama/&lt;name&gt;, each playing the sound of its own name.
    /// </summary>
    public static readonly string[] Patlamalar =
    {
        "mermi0_patlama", "alevtopu_patlama", "bumerangmermi", "buyuktopmermi", "mermi_buz_patlama",
        "mermi4_electric", "lasermermi", "mermi_mavi_top_patlama", "mormermi", "roket_patlama",
        "testeremermi", "yesilmermi", "bonus_patlama"
    };

    /// <summary>
    /// Effects and popups by path.
    /// </summary>
    static readonly (string yol, Func<GameObject> yap)[] Efektler =
    {
        ("dusman/patlama/topagzi", () => Gecici("topagzi", 0.3f)),
        ("dusman/patlama/topagzi_gri", () => Gecici("topagzi_gri", 0.3f)),
        ("efekler/katpatlama", () => Patlama("katpatlama")),
        ("efekler/koruma", () =>
        {
            // Wider and taller than the floor, so an enemy bullet enters it a step before the floor.
            GameObject koruma = Nesne("koruma");
            koruma.AddComponent<KorumaEfekti>().yoketSaniye = Tablo.BonusParaZamanGuc[0, 1];
            Carpan(koruma, 4f, 1.6f, true);
            return koruma;
        }),
        ("efekler/iylestir", () =>
        {
            GameObject iylestir = Nesne("iylestir");
            iylestir.AddComponent<IlestirmeEfekti>().kendiniYoket = 1;
            return iylestir;
        }),
        ("efekler/bomba", () =>
        {
            GameObject bomba = Nesne("bomba");
            bomba.AddComponent<Rigidbody2D>();
            Carpan(bomba, 0.3f, 0.3f, true);
            Ses(bomba);
            bomba.AddComponent<BonusBombaEfek>().power = Tablo.BonusParaZamanGuc[3, 2];
            return bomba;
        }),
        ("kulepuan", () =>
        {
            GameObject puan = Nesne("kulepuan");
            puan.AddComponent<TextMeshPro>();
            puan.AddComponent<KulePuan>().spead = 1;
            return puan;
        })
    };

    public static void Kaydet()
    {
        Seri("dusman/katlar/kat", Tablo.KatGucPara.GetLength(0), Kat);
        Seri("dusman/silahlar/silah", DusmanSilahlari.Length, DusmanSilahi);
        foreach (var m in Mermiler)
        {
            Host.RegisterPrefab(m.yol, () => SilahMermisi(m.yol, m.silah, m.betik, m.ic));
        }
        foreach (string ad in Patlamalar)
        {
            Host.RegisterPrefab("dusman/patlama/" + ad, () => Patlama(ad));
        }
        foreach (var efekt in Efektler)
        {
            Host.RegisterPrefab(efekt.yol, efekt.yap);
        }
    }

    /// <summary>
    /// Enemy floor root (tag Dusman, collider, strength, the old turning script) → 0 weapon mount,
    /// 1 body (Animator "basla" when targeted), 2 low-health marker (hidden).
    /// </summary>
    static GameObject Kat(int seviye)
    {
        GameObject kat = Nesne("kat" + seviye);
        kat.tag = "Dusman";
        Carpan(kat, 2f, 1f);
        kat.AddComponent<dusman_kat_deneme>().live_strong = Tablo.KatGucPara[seviye, 0];
        kat.AddComponent<Dusman_Katlari>();
        Nesne("silahYeri", kat, 0, 0.3f);
        Animasyon("govde", kat).AddComponent<SpriteRenderer>();
        Nesne("dusukCan", kat, 0, 0, false).AddComponent<SpriteRenderer>();
        return kat;
    }

    /// <summary>
    /// Enemy weapon: the freeze flag beside its script. Id 14 fires as fast as the ice weapon 5.
    /// </summary>
    static GameObject DusmanSilahi(int id)
    {
        GameObject silah = Silah("silah" + id, DusmanSilahlari[id], Tablo.SilahHizGucPara[id == 14 ? 5 : id, 0]);
        silah.AddComponent<DusmanKuesiniDondurEkKod>();
        return silah;
    }

    /// <summary>
    /// Bullet root: tag, body, small trigger, sound source, sprite and script; returns the script.
    /// </summary>
    public static Component Mermi(string ad, string etiket, Type betik)
    {
        GameObject mermi = Nesne(ad);
        mermi.tag = etiket;
        mermi.AddComponent<Rigidbody2D>();
        Carpan(mermi, 0.2f, 0.2f, true);
        Ses(mermi);
        mermi.AddComponent<SpriteRenderer>();
        return mermi.AddComponent(betik);
    }

    /// <summary>
    /// A weapon's bullet: the firing weapon's power, and the spinning inner child, if any.
    /// </summary>
    static GameObject SilahMermisi(string yol, int silah, Type betik, Type ic)
    {
        Component mermi = Mermi(yol.Substring(yol.LastIndexOf('/') + 1), yol.StartsWith("dusman/") ? "Mermi_Dusman" : "Mermi", betik);
        Alan(mermi, "power", Tablo.SilahHizGucPara[silah, 1]);
        if (ic != null)
        {
            GameObject icNesne = Nesne("ic", mermi.gameObject);
            Ses(icNesne);
            icNesne.AddComponent(ic);
        }
        return mermi.gameObject;
    }

    static GameObject Gecici(string ad, float saniye)
    {
        GameObject go = Nesne(ad);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<KendiniYoket>().Saniye = saniye;
        return go;
    }

    static GameObject Patlama(string ad)
    {
        GameObject go = Gecici(ad, 1f);
        Ses(go);
        go.AddComponent<Mermi_patlama>().patlama = ad;
        return go;
    }
}
