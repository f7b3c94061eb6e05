using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on a fresh save folder, through the host's own builders and commands.
/// </summary>
public abstract class OyunTesti : IDisposable
{
    protected readonly string kayit;

    protected OyunTesti()
    {
        kayit = Path.Combine(Path.GetTempPath(), "oyun-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(kayit);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", kayit);
        Time.timeScale = 1;
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(kayit, true);
    }

    protected static GameObject Bul(string yol)
    {
        return Oyun.Bul(yol);
    }

    protected static string Komut(string satir)
    {
        return Oyun.Komut(satir);
    }

    protected static bool Aktif(string yol)
    {
        GameObject go = Oyun.Bul(yol);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>
    /// What the game writes to standard output (or, with hata, to standard error) while it runs.
    /// </summary>
    protected static string Cikti(Action eylem, bool hata = false)
    {
        TextWriter eski = hata ? Console.Error : Console.Out;
        StringWriter yeni = new StringWriter();
        if (hata)
        {
            Console.SetError(yeni);
        }
        else
        {
            Console.SetOut(yeni);
        }
        try
        {
            eylem();
        }
        finally
        {
            if (hata)
            {
                Console.SetError(eski);
            }
            else
            {
                Console.SetOut(eski);
            }
        }
        return yeni.ToString();
    }
}
