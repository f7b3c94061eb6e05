using System;
using UnityEngine;
using static Yapi;

/// <summary>
/// Scene "deneme", the prototype that no script loads: the level scene plus the earlier level
/// controller Game_Maneger with its six floors, a BenSilah1_yedek turret, the level generator, and
/// one DusmanMermi4 and one Mermi2 already in flight.
/// </summary>
public static class DenemeSahnesi
{
    static readonly string[] KatAdlari = { "kat_Zemin", "kat1", "kat2", "kat3", "kat4", "kat5" };

    /// <summary>
    /// The prototype's bullets by Resources path.
    /// </summary>
    static readonly (string yol, Type betik, string etiket)[] Mermiler =
    {
        ("mermi1", typeof(MermiAlevTopu), "Mermi"),
        ("mermi3", typeof(MermiAlevTopu), "Mermi"),
        ("mermi4", typeof(MermiAlevTopu), "Mermi"),
        ("mermi2", typeof(Mermi2), "Mermi_Dusman")
    };

    public static void Kaydet()
    {
        foreach (var m in Mermiler)
        {
            Host.RegisterPrefab(m.yol, () => SavasPrefabler.Mermi(m.yol, m.etiket, m.betik).gameObject);
        }
    }

    public static void Kur()
    {
        LevelSahnesi.Kur();

        // Floors right of the enemy's tower, where no bullet of the level passes (an enemy bullet
        // that hit one would look for kat_deneme on it): tag Ben, child 0 the selection highlight,
        // child 1 the turret with its Animator (child 0) and muzzle (child 1).
        Game_Maneger eski = Nesne("Game_Maneger").AddComponent<Game_Maneger>();
        eski.katlar = new GameObject[KatAdlari.Length];
        for (int i = 0; i < KatAdlari.Length; i++)
        {
            GameObject kat = Nesne(KatAdlari[i], null, 12, -3 + i * 1.2f);
            kat.tag = "Ben";
            Carpan(kat, 2f, 1f);
            Resim("secim", kat, false);
            GameObject taret = Nesne("taret", kat, 12, -3 + i * 1.2f);
            Animasyon("animasyon", taret);
            Nesne("namluAgzi", taret, 12.8f, -3 + i * 1.2f);
            eski.katlar[i] = kat;
        }

        GameObject yedek = Silah("BenSilah1_yedek", typeof(BenSilah1_yedek), 1f);
        yedek.transform.position = new Vector3(-12, 5, 0);

        Nesne("LevelOlusturemKodu").AddComponent<LevelOlusturemKodu>();

        // No script fires these two, so the host does the shooter's part before their Start.
        Oyun.Duzen = () =>
        {
            Oyun.Duzen = null;
            Transform hedef = GameObject.Find("kat-0").transform.GetChild(0);
            GameObject dm = SavasPrefabler.Mermi("DusmanMermi4", "Mermi_Dusman", typeof(DusmanMermi4)).gameObject;
            dm.transform.position = new Vector3(0, hedef.position.y, 0);
            dm.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
            dm.GetComponent<DusmanMermi4>().hedef = hedef;
            Nesne("ic", dm, 0, hedef.position.y).AddComponent<DusmanMermi4_ic>();
            Vector3 kat1 = eski.katlar[1].transform.position;
            UnityEngine.Object.Instantiate(Resources.Load("mermi2"), new Vector3(kat1.x - 3, kat1.y, 0), Quaternion.identity);
        };
    }
}
