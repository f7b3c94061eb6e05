using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small builders for the scenes and prefabs: what Unity's scene and prefab files held, made in
/// code. Art is a blank placeholder.
/// </summary>
public static class Yapi
{
    /// <summary>
    /// Registers the prefabs onek0 .. onek(sayi - 1), prefab n built by yap(n).
    /// </summary>
    public static void Seri(string onek, int sayi, Func<int, GameObject> yap)
    {
        for (int n = 0; n < sayi; n++)
        {
            int i = n;
            Host.RegisterPrefab(onek + i, () => yap(i));
        }
    }

    public static GameObject Nesne(string ad, GameObject ust = null, float x = 0, float y = 0, bool aktif = true)
    {
        GameObject go = new GameObject(ad);
        if (ust != null)
        {
            go.transform.parent = ust.transform;
        }
        go.transform.position = new Vector3(x, y, 0);
        if (!aktif)
        {
            go.SetActive(false);
        }
        return go;
    }

    public static GameObject Yazi(string ad, GameObject ust, string metin = "", bool aktif = true)
    {
        GameObject go = Nesne(ad, ust, 0, 0, aktif);
        go.AddComponent<TextMeshProUGUI>().text = metin;
        return go;
    }

    public static GameObject Resim(string ad, GameObject ust, bool aktif = true)
    {
        GameObject go = Nesne(ad, ust, 0, 0, aktif);
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// A button named after the method it calls, as the host's click command finds it.
    /// </summary>
    public static GameObject Buton(GameObject ust, UnityAction eylem)
    {
        return Buton(eylem.Method.Name, ust, eylem);
    }

    public static GameObject Buton(string ad, GameObject ust, UnityAction eylem, bool aktif = true)
    {
        GameObject go = Resim(ad, ust, aktif);
        go.AddComponent<Button>().onClick.AddListener(eylem);
        return go;
    }

    public static GameObject Animasyon(string ad, GameObject ust, bool aktif = true)
    {
        GameObject go = Nesne(ad, ust, 0, 0, aktif);
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>
    /// The loading panel of start and shop, with its weapon and bullet animators.
    /// </summary>
    public static (GameObject panel, GameObject silah, GameObject mermi) Yukleme(GameObject kanvas)
    {
        GameObject panel = Nesne("PanelLoading", kanvas);
        return (panel, Animasyon("loadingSilahAnim", panel), Animasyon("loadingMermiAnim", panel));
    }

        public static AudioSource Ses(GameObject go, string klip = null)
    {
        AudioSource kaynak = go.AddComponent<AudioSource>();
        if (klip != null)
        {
            kaynak.clip = new AudioClip(klip);
        }
        return kaynak;
    }

    public static BoxCollider2D Carpan(GameObject go, float genislik, float yukseklik, bool tetik = false)
    {
        BoxCollider2D carpan = go.AddComponent<BoxCollider2D>();
        carpan.size = new Vector2(genislik, yukseklik);
        carpan.isTrigger = tetik;
        return carpan;
    }

    /// <summary>
    /// What the Inspector does: sets a script's public field by name, where the script has it.
    /// </summary>
    public static void Alan(Component betik, string ad, object deger)
    {
        if (betik.GetType().GetField(ad) != null)
        {
            betik.GetType().GetField(ad).SetValue(betik, deger);
        }
    }

    /// <summary>
    /// Weapon root [script] → barrel (Animator, turned to aim; the body animation) → muzzle
    /// (Animator, bullets start here; the bullet animation).
    /// </summary>
    public static GameObject Silah(string ad, Type betikTuru, float atisSaniyesi)
    {
        GameObject silah = Nesne(ad);
        GameObject namlu = Animasyon("namlu", silah);
        namlu.AddComponent<SpriteRenderer>();
        GameObject agiz = Animasyon("agiz", namlu);
        agiz.transform.position = new Vector3(0.5f, 0, 0);
        Component betik = silah.AddComponent(betikTuru);
        Alan(betik, "AtisSaniyesi", atisSaniyesi);
        Alan(betik, "GovdeAnimasyonu", namlu);
        Alan(betik, "MermiAnimasyonu", agiz);
        return silah;
    }
}
