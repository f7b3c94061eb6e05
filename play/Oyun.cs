using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: registers the scenes and prefabs, runs the frames and carries out the typed commands.
/// </summary>
public static class Oyun
{
    /// <summary>
    /// Work before each frame that no script of the scene does: the level list's layout in start,
    /// and in deneme, once, the launch of the two bullets already in flight. Each scene builder
    /// sets its own.
    /// </summary>
    public static Action Duzen;

    /// <summary>
    /// The started program paces its frames in real time, as a device does, so downloads can
    /// arrive during a wait; tests run the frames at once.
    /// </summary>
    public static bool GercekZaman;
    static readonly Stopwatch saat = Stopwatch.StartNew();

    public static void Kur(string sahne)
    {
        Host.Reset();
        Sahneler.Kaydet();
        // The game always begins at start, which writes the first save and counts the levels.
        Host.LoadScene("start");
        Kare();
        if (sahne != "start")
        {
            Host.LoadScene(sahne);
            Kare();
        }
    }

    public static void Kare()
    {
        if (Duzen != null)
        {
            Duzen();
        }
        Host.Frame();
        if (GercekZaman)
        {
            saat.Stop();
            int kalan = 20 - (int)saat.ElapsedMilliseconds;
            if (kalan > 0)
            {
                Thread.Sleep(kalan);
            }
            saat.Restart();
        }
    }

    public static void Bekle(float saniye)
    {
        for (int i = 0; i < Math.Round(saniye / 0.02f); i++)
        {
            Kare();
        }
    }

    /// <summary>
    /// Carries out one command line and returns what it prints.
    /// </summary>
    public static string Komut(string satir)
    {
        string[] p = satir.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0)
        {
            return "";
        }
        // select, scroll and wait end with a number, select's a whole one.
        float sayi = 0;
        if ((p[0] == "select" || p[0] == "scroll" || p[0] == "wait")
            && (p.Length != (p[0] == "wait" ? 2 : 3)
                || !float.TryParse(p[p.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out sayi)
                || (p[0] == "select" && sayi != Math.Floor(sayi))))
        {
            return "bad number: " + satir.Trim() + "\n";
        }
        GameObject go = p.Length > 1 && p[0] != "wait" ? Bul(p[1]) : null;
        if (go == null && p.Length > 1 && p[0] != "wait")
        {
            return "not found: " + p[1] + "\n";
        }
        switch (p[0])
        {
            case "click":
                if (go.GetComponent<Button>() != null)
                {
                    go.GetComponent<Button>().onClick.Invoke();
                }
                Kare();
                return "";
            case "tap":
                Host.SetTouch(go.transform.position, TouchPhase.Began);
                Kare();
                Kare();
                return "";
            case "select":
                Dropdown dropdown = go.GetComponent<Dropdown>();
                if (sayi < 0 || sayi >= dropdown.options.Count)
                {
                    return "no option " + sayi + " on " + p[1] + ": it has 0.." + (dropdown.options.Count - 1) + "\n";
                }
                dropdown.value = (int)sayi;
                Kare();
                return "";
            case "type":
                go.GetComponent<TMP_InputField>().text = p.Length > 2 ? p[2] : "";
                Kare();
                return "";
            case "scroll":
                go.GetComponent<ScrollRect>().verticalNormalizedPosition = sayi;
                Kare();
                return "";
            case "wait":
                Bekle(sayi);
                return "";
            case "show":
                return Goster();
        }
        return "unknown command: " + p[0] + "\n";
    }

    /// <summary>
    /// An active object by name, or a path from it through child names or indices (kat-0/0).
    /// </summary>
    public static GameObject Bul(string yol)
    {
        string[] parca = yol.Split('/');
        GameObject go = GameObject.Find(parca[0]);
        for (int i = 1; i < parca.Length && go != null; i++)
        {
            int sira;
            Transform cocuk = int.TryParse(parca[i], out sira)
                ? (sira < go.transform.childCount ? go.transform.GetChild(sira) : null)
                : go.transform.Find(parca[i]);
            go = cocuk != null ? cocuk.gameObject : null;
        }
        return go;
    }

    public static string Goster()
    {
        StringBuilder sb = new StringBuilder("language ").Append(LocalizationManager.CurrentLanguageCode).Append('\n');
        foreach (GameObject kok in Host.Roots)
        {
            Yaz(sb, kok.transform, 0);
        }
        return sb.ToString();
    }

    static void Yaz(StringBuilder sb, Transform t, int derinlik)
    {
        GameObject go = t.gameObject;
        if (!go.activeSelf)
        {
            return;
        }
        sb.Append(' ', derinlik * 2).Append(go.name);
        if (go.GetComponent<SpriteRenderer>() != null && !go.GetComponent<SpriteRenderer>().enabled)
        {
            sb.Append(" hidden");
        }
        if (go.GetComponent<AudioSource>() != null && go.GetComponent<AudioSource>().isPlaying && go.GetComponent<AudioSource>().loop)
        {
            sb.Append(" playing ").Append(go.GetComponent<AudioSource>().clip.name);
        }
        if (go.GetComponent<TextMeshProUGUI>() != null)
        {
            sb.Append(" \"").Append(go.GetComponent<TextMeshProUGUI>().text).Append('"');
        }
        if (go.GetComponent<TextMeshPro>() != null)
        {
            sb.Append(" \"").Append(go.GetComponent<TextMeshPro>().text).Append('"');
        }
        if (go.GetComponent<Text>() != null)
        {
            sb.Append(" \"").Append(go.GetComponent<Text>().text).Append('"');
        }
        if (go.GetComponent<TMP_InputField>() != null)
        {
            sb.Append(" \"").Append(go.GetComponent<TMP_InputField>().text).Append('"');
        }
        if (go.GetComponent<Image>() != null && go.GetComponent<Image>().fillAmount < 1)
        {
            sb.Append(" fill=").Append(go.GetComponent<Image>().fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
        }
        if (go.GetComponent<Dropdown>() != null)
        {
            sb.Append(" value=").Append(go.GetComponent<Dropdown>().value);
        }
        if (go.GetComponent<kat_deneme>() != null)
        {
            sb.Append(" live_strong=").Append(go.GetComponent<kat_deneme>().live_strong.ToString(CultureInfo.InvariantCulture));
        }
        if (go.GetComponent<dusman_kat_deneme>() != null)
        {
            sb.Append(" live_strong=").Append(go.GetComponent<dusman_kat_deneme>().live_strong.ToString(CultureInfo.InvariantCulture));
        }
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            Yaz(sb, t.GetChild(i), derinlik + 1);
        }
    }
}
