/*
 * Tests the start screen's two downloads, the "more games" list and the super bonus offer, against
 * a local HTTP server that the test runs itself. The constructor finds a free loopback port,
 * starts an HttpListener on it, serves it on a background task and sets WWW_ORIGIN to it. Each
 * test calls Cevap to register response bodies by path before it loads the scene. Cevap and the
 * server loop share the cevaplar dictionary, so both lock it. Bekle then runs frames while real
 * time passes, until the downloaded content shows up in the scene or in the captured log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The start screen's downloads (more games, super bonus), answered by a loopback server of the
/// test's own that WWW_ORIGIN points every URL at.
/// </summary>
public class IndirmeTests : OyunTesti, IDisposable
{
    // A 2x2 PNG.
    static readonly byte[] Ikon = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEElEQVR4nGP4z8AARAwQCgAf7gP9i18U1AAAAABJRU5ErkJggg==");

    /// <summary>
    /// Serves the paths registered in cevaplar; it is stopped in Dispose, which ends the Cevapla
    /// loop.
    /// </summary>
    readonly HttpListener sunucu = new HttpListener();
    /// <summary>
    /// Maps a request's absolute path to its response body. It is written from the test thread and
    /// read from the server task, so every access takes a lock on it.
    /// </summary>
    readonly Dictionary<string, byte[]> cevaplar = new Dictionary<string, byte[]>();

    public IndirmeTests()
    {
        // Binding to port 0 makes the OS pick a free port. The listener is stopped right away so
        // HttpListener can bind that same port.
        TcpListener bos = new TcpListener(IPAddress.Loopback, 0);
        bos.Start();
        int port = ((IPEndPoint)bos.LocalEndpoint).Port;
        bos.Stop();
        sunucu.Prefixes.Add("http://127.0.0.1:" + port + "/");
        sunucu.Start();
        // The server loop runs on the thread pool, so the test thread is free to run game frames
        // while requests are answered.
        Task.Run(Cevapla);
        Environment.SetEnvironmentVariable("WWW_ORIGIN", "http://127.0.0.1:" + port);
        // Resets a static flag of ReklamStart. Statics keep their values from the previous test,
        // so each test must start from a known state.
        ReklamStart.admobReveded = false;
    }

    void IDisposable.Dispose()
    {
        // Clears the origin first, so later tests that run without this server do not point at a
        // stopped port.
        Environment.SetEnvironmentVariable("WWW_ORIGIN", null);
        // Stopping the listener makes the pending GetContextAsync throw, which ends Cevapla
        // through its catch.
        sunucu.Stop();
        // The Dispose visible here is the inherited one, because this class's own Dispose is an
        // explicit interface member.
        Dispose();
    }

    async Task Cevapla()
    {
        // Loops once per request until the listener stops.
        while (sunucu.IsListening)
        {
            HttpListenerContext istek;
            try
            {
                istek = await sunucu.GetContextAsync();
            }
            catch (Exception)
            {
                // A throw here means the listener was stopped, so the loop ends quietly instead of
                // faulting the task.
                return;
            }
            byte[] govde;
            lock (cevaplar)
            {
                // A path that was never registered, or was removed, leaves govde null and gets a
                // 404.
                cevaplar.TryGetValue(istek.Request.Url.AbsolutePath, out govde);
            }
            istek.Response.StatusCode = govde == null ? 404 : 200;
            // A 404 gets an empty body, so OutputStream.Write never receives null.
            istek.Response.OutputStream.Write(govde ?? new byte[0]);
            // Close sends the response; without it the game's request would never complete.
            istek.Response.Close();
        }
    }

    void Cevap(string yol, string metin)
    {
        lock (cevaplar)
        {
            // A null text stands for "serve the PNG", so every image path gets the same 2x2 icon.
            cevaplar[yol] = metin == null ? Ikon : Encoding.UTF8.GetBytes(metin);
        }
    }

    /// <summary>
    /// Frames, with real time passing for the downloads, until the condition holds (at most 5 s).
    /// </summary>
    static void Bekle(Func<bool> kosul)
    {
        // The 5000 ms limit is wall-clock time, not game time. On timeout Bekle just returns, and
        // the caller's assertion reports the failure.
        Stopwatch sure = Stopwatch.StartNew();
        while (!kosul() && sure.ElapsedMilliseconds < 5000)
        {
            // The short sleep gives the background downloads real time to progress between frames.
            Thread.Sleep(2);
            Oyun.Kare();
        }
    }

    /// <summary>
    /// Builds start and runs frames until the log holds iz; returns the log.
    /// </summary>
    static string Baslat(string iz)
    {
        // Collects everything written to Console.Error while the scene starts, which is where the
        // game logs download results.
        StringWriter hata = new StringWriter();
        TextWriter eski = Console.Error;
        Console.SetError(hata);
        try
        {
            Oyun.Kur("start");
            // Frames run until the expected text appears in the log, or until Bekle's 5 s limit.
            Bekle(() => hata.ToString().Contains(iz));
        }
        finally
        {
            // The old writer is restored even if the scene fails to load, so later tests still
            // write to the real error stream.
            Console.SetError(eski);
        }
        Assert.Contains(iz, hata.ToString());
        return hata.ToString();
    }

    static string Bonus(int aktif, int tur)
    {
        // For example, Bonus(1, 5) gives {"aktif":1,"tur":5,"onek":"+","bonus":40,"kod":"kod1"}.
        // The test below expects onek and bonus to appear together as "+40".
        return "{\"aktif\":" + aktif + ",\"tur\":" + tur + ",\"onek\":\"+\",\"bonus\":40,\"kod\":\"kod1\"}";
    }

    [Fact]
    public void DahaFazlaOyunSimgesiVeOyunDugmeleri()
    {
        // The list declares three games and three image URLs but only two links, and /c.png is
        // never registered.
        Cevap("/games.txt", "{\"aktif\":1,\"icon\":\"http://x.example/ikon.png\",\"games\":3,"
            + "\"url\":[\"http://x.example/a.png\",\"http://x.example/b.png\",\"http://x.example/c.png\"],"
            + "\"link\":[\"com.a\",\"com.b oyun/2\"]}");
        Cevap("/ikon.png", null);
        Cevap("/a.png", null);
        Cevap("/b.png", null);
        Oyun.Kur("start");
        Transform alan = Bul("MoreGames").GetComponent<MoreGames>().GameEklenmeAlani.transform;
        Bekle(() => alan.childCount > 0);
        // Only two game buttons are built from this list.
        Assert.Equal(2, alan.childCount);
        // The button is inactive until its image has downloaded.
        Assert.False(alan.GetChild(0).gameObject.activeSelf);

        Bekle(() => Aktif("OpenGames") && alan.GetChild(0).gameObject.activeSelf
            && alan.GetChild(1).gameObject.activeSelf);
        Assert.NotNull(alan.GetChild(1).GetComponent<Image>().sprite);
        Assert.NotNull(Bul("OpenGames").GetComponent<Image>().sprite);

        Komut("click OpenGames");
        Assert.True(Aktif("GameEklenmeAlani/1"));
        string cikti = Cikti(() => Komut("click GameEklenmeAlani/1"));
        // The link is escaped into the market URL: the space becomes %20 and the slash %2F.
        Assert.Equal("open: market://details?id=com.b%20oyun%2F2\n", cikti.Replace("\r", ""));
        Komut("click CloseGames");
        Assert.False(Aktif("PanelGames"));
    }

    [Fact]
    public void DahaFazlaOyunPasifVeyaHataliysaHicbirSeyKurulmaz()
    {
        Cevap("/games.txt", "{\"aktif\":0,\"icon\":\"http://x.example/ikon.png\",\"games\":1,"
            + "\"url\":[\"http://x.example/ikon.png\"],\"link\":[\"com.a\"]}");
        Cevap("/ikon.png", null);
        // "basarili" shows that the list was fetched. The 0.2 s wait then gives it time to build
        // anything, which the test expects it not to do.
        Baslat("basarili");
        Oyun.Bekle(0.2f);
        Assert.Equal(0, Bul("MoreGames").GetComponent<MoreGames>().GameEklenmeAlani.transform.childCount);
        Assert.False(Aktif("OpenGames"));

        lock (cevaplar)
        {
            // With no entry the server answers 404, and the game should log that and build
            // nothing.
            cevaplar.Remove("/games.txt");
        }
        string log = Baslat("ERROR");
        Assert.Contains("ERROR: 404", log);
        Assert.Equal(0, Bul("MoreGames").GetComponent<MoreGames>().GameEklenmeAlani.transform.childCount);
        Assert.False(Aktif("OpenGames"));
    }

    [Fact]
    public void SuperBonusVideoIzleyincePara()
    {
        Cevap("/bonus-android.txt", Bonus(1, 5));
        Oyun.Kur("start");
        Bekle(() => Aktif("PanelBonusSuper"));
        Assert.Equal("+40", Bul("paraText").GetComponent<TextMeshProUGUI>().text);
        Assert.False(Aktif("kalkanImg"));

        Komut("click VideoGoster");
        Oyun.Bekle(0.5f);
        Assert.False(Aktif("PanelBonusSuper"));
        // The start screen's 2500 coins plus the bonus of 40 give 2540.
        Assert.Equal(2540f, PlayerPrefs.GetFloat("para"));
        Assert.Equal("2540", Bul("para").GetComponent<TextMeshProUGUI>().text);
        // The offer's kod is stored under its own key, which is how a claimed offer is recognised
        // on later starts.
        Assert.Equal("kod1", PlayerPrefs.GetString("kod1"));

        // The claimed offer never comes back.
        Baslat("Super Bonus");
        Oyun.Bekle(0.5f);
        Assert.False(Aktif("PanelBonusSuper"));
        Assert.Equal(2540f, PlayerPrefs.GetFloat("para"));
    }

    [Theory]
    [InlineData(1, "kalkanImg", "koruma")]
    [InlineData(2, "iksirImg", "iksir")]
    [InlineData(3, "dondurmaImg", "dondurma")]
    [InlineData(4, "atestopuImg", "bomba")]
    public void SuperBonusTuruResmiVeSayaci(int tur, string resim, string sayac)
    {
        // Each bonus type tur from 1 to 4 has its own picture and its own PlayerPrefs counter.
        Cevap("/bonus-android.txt", Bonus(1, tur));
        Oyun.Kur("start");
        Bekle(() => Aktif("PanelBonusSuper"));
        Assert.True(Aktif(resim));
        Komut("click VideoGoster");
        Oyun.Bekle(0.5f);
        // The counter starts at 3 and the bonus adds 40, so 3 + 40 = 43. The coins stay at 2500
        // because the reward goes to the counter.
        Assert.Equal(43f, PlayerPrefs.GetFloat(sayac));
        Assert.Equal(2500f, PlayerPrefs.GetFloat("para"));
    }
}
