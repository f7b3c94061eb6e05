/*
 * Tests the level editor scene "olustur". It shows one row per level, taken from LevelsData.json
 * or from the bundled levels when that file is missing. Each row has dropdowns for the floor
 * count, the floor levels and the weapons, and can be saved, extended, or replaced by pasted JSON.
 * Ac loads the scene and runs one more frame so the rows' listeners exist before any select
 * command. Kayitli re-reads the file on every access, so it always shows what was last saved.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OlusturTests : OyunTesti
{
    /// <summary>
    /// Reads the file fresh on every access, so a comparison sees the current state on disk.
    /// </summary>
    string Kayitli
    {
        get { return File.ReadAllText(Path.Combine(kayit, "LevelsData.json")); }
    }

    /// <summary>
    /// The editor after a first start has written the save.
    /// </summary>
    static void Ac()
    {
        Oyun.Kur("olustur");
        // The rows made in Levelekleme's Start get their own Start (DrapDoun's listener) a frame later.
        Oyun.Kare();
    }

    static int Deger(string yol)
    {
        return Bul(yol).GetComponent<Dropdown>().value;
    }

    static string No(int satir)
    {
        // Row numbers shown to the user start at 1, so row 3 shows "4".
        return Bul("itemsPanel/" + satir + "/no").GetComponent<Text>().text;
    }

    [Fact]
    public void HerLevelIcinNumaraliSatirListeler()
    {
        Ac();
        Assert.Equal(10, Bul("itemsPanel").transform.childCount);
        Assert.Equal("4", No(3));
        // The floor-count dropdown holds the top floor's index: a value of 2 shows slots 0 to 2
        // and hides slot 3.
        Assert.Equal(2, Deger("itemsPanel/3/0"));
        Assert.Equal(new[] { 1, 1, 0 }, new[] { Deger("itemsPanel/3/PanelTower/0"), Deger("itemsPanel/3/PanelTower/1"), Deger("itemsPanel/3/PanelTower/2") });
        Assert.Equal(new[] { 4, 5, 0 }, new[] { Deger("itemsPanel/3/PanelWepon/0"), Deger("itemsPanel/3/PanelWepon/1"), Deger("itemsPanel/3/PanelWepon/2") });
        Assert.False(Aktif("itemsPanel/3/PanelTower/3"));
        Assert.False(Aktif("itemsPanel/3/PanelWepon/5"));
        Assert.Equal(14, Deger("itemsPanel/9/PanelWepon/0"));
        // Row 9's tower uses all six slots.
        Assert.True(Aktif("itemsPanel/9/PanelWepon/5"));
        Assert.False(Aktif("sevedText"));
        Assert.False(Aktif("degerleriAl"));

        // Before the levels are ever saved, the editor shows the bundled ones.
        File.Delete(Path.Combine(kayit, "LevelsData.json"));
        Ac();
        Assert.Equal(10, Bul("itemsPanel").transform.childCount);
    }

    [Fact]
    public void KatSayisiSlotlariGosterirGizler()
    {
        Ac();
        // Value 4 shows slots 0 to 4, and value 0 leaves only slot 0 visible.
        Komut("select itemsPanel/3/0 4");
        Assert.True(Aktif("itemsPanel/3/PanelTower/4"));
        Assert.True(Aktif("itemsPanel/3/PanelWepon/4"));
        Assert.False(Aktif("itemsPanel/3/PanelTower/5"));
        Komut("select itemsPanel/3/0 0");
        Assert.True(Aktif("itemsPanel/3/PanelTower/0"));
        Assert.False(Aktif("itemsPanel/3/PanelTower/1"));
        Assert.False(Aktif("itemsPanel/3/PanelWepon/1"));
    }

    [Fact]
    public void SecenekDisindakiSayiVeBozukKomutBirSatirYazipHicbirSeyiDegistirmez()
    {
        Ac();
        // An out-of-range or missing number prints one line and changes nothing. A valid select
        // prints nothing.
        Assert.Equal("no option 5 on itemsPanel/0/PanelTower/0: it has 0..4\n", Komut("select itemsPanel/0/PanelTower/0 5"));
        Assert.StartsWith("no option", Komut("select itemsPanel/0/0 -1"));
        Assert.Equal("bad number: select itemsPanel/0/PanelWepon/0\n", Komut("select itemsPanel/0/PanelWepon/0"));
        Assert.Equal("bad number: scroll itemsPanel abc\n", Komut("scroll itemsPanel abc"));
        Assert.Equal("bad number: wait x\n", Komut("wait x"));
        Komut("click SaveLevels");
        // The save taken after the bad commands still holds level 0's original values.
        Assert.StartsWith("{\"Levels\":[{\"LevelNo\":0,\"KatSayisi\":0,\"Katlar\":[0,", Kayitli);
        Assert.Equal("", Komut("select itemsPanel/0/PanelWepon/0 14"));
    }

    [Fact]
    public void EklenenSatirSonuncudanSonraNumaralanir()
    {
        Ac();
        Komut("click SaveLevels");
        Komut("click AddItem");
        Assert.Equal(11, Bul("itemsPanel").transform.childCount);
        Assert.Equal("11", No(10));
        // The saved marker is hidden again once the rows change after a save.
        Assert.False(Aktif("sevedText"));
        // A new row shows all six slots and says six floors.
        Assert.Equal(5, Deger("itemsPanel/10/0"));
        Assert.True(Aktif("itemsPanel/10/PanelWepon/5"));
    }

    [Fact]
    public void KaydetSatirlariSirasiylaYazarVeLevelOnuKurar()
    {
        Ac();
        Komut("select itemsPanel/0/0 1");
        Komut("select itemsPanel/0/PanelTower/1 3");
        Komut("select itemsPanel/0/PanelWepon/1 7");
        Komut("select itemsPanel/3/0 0");
        Komut("click AddItem");
        Komut("click SaveLevels");
        Assert.True(Aktif("sevedText"));
        LevelDataList levels = JsonUtility.FromJson<LevelDataList>(Kayitli);
        Assert.Equal(11, levels.Levels.Count);
        Assert.Equal(1, levels.Levels[0].KatSayisi);
        // Level 0's count of 1 keeps two slots; the rest are written as -1.
        Assert.Equal(new[] { 0, 3, -1, -1, -1, -1 }, levels.Levels[0].Katlar);
        Assert.Equal(new[] { 0, 7, -1, -1, -1, -1 }, levels.Levels[0].Silahlar);
        // Slots hidden by a lower floor count are written unused.
        Assert.Equal(new[] { 1, -1, -1, -1, -1, -1 }, levels.Levels[3].Katlar);
        Assert.Equal(new[] { 4, -1, -1, -1, -1, -1 }, levels.Levels[3].Silahlar);
        Assert.Equal(new[] { 6, 7, 8, -1, -1, -1 }, levels.Levels[4].Silahlar);
        Assert.Equal(5, levels.Levels[10].KatSayisi);

        // The editor opened again reads the new values back.
        Oyun.Kur("olustur");
        Assert.Equal(11, Bul("itemsPanel").transform.childCount);
        Assert.Equal(3, Deger("itemsPanel/0/PanelTower/1"));
        Assert.False(Aktif("itemsPanel/3/PanelTower/1"));

        // Level 1 now has the edited enemy tower: two floors, the second kat3 with weapon 7.
        PlayerPrefs.SetInt("levelcpu", 1);
        Oyun.Kur("level");
        Assert.Equal(Tablo.KatGucPara[3, 0], Bul("dusman-kat-1/0").GetComponent<dusman_kat_deneme>().live_strong);
        Assert.NotNull(Bul("dusman-kat-1/0/0/0").GetComponent<SilahLazer>());
        Assert.NotNull(Bul("dusman-kat-0/0/0/0").GetComponent<Silah0>());
        Assert.Equal(0, Bul("dusman-kat-2").transform.childCount);
    }

    [Fact]
    public void JsonPaneliSatirlariGosterirYapistirilaniYazar()
    {
        Ac();
        Komut("select itemsPanel/0/PanelWepon/0 9");
        Komut("click DegerleriAlPanelAc");
        Assert.True(Aktif("degerleriAl"));
        string metin = Bul("degerleriAlText").GetComponent<TMP_InputField>().text;
        // The panel shows the rows as they are now, including the unsaved change of weapon to 9.
        Assert.StartsWith("{\"Levels\":[{\"LevelNo\":0,\"KatSayisi\":0,\"Katlar\":[0,-1,-1,-1,-1,-1],\"Silahlar\":[9,-1,-1,-1,-1,-1]}", metin);
        Assert.Equal(10, JsonUtility.FromJson<LevelDataList>(metin).Levels.Count);

        // Text that is not a level list is not saved: the file and the rows stay.
        string eski = Kayitli;
        // Both a cut-off list and an object without Levels are rejected. The file, the rows and
        // the saved marker stay as they were.
        foreach (string bozuk in new[] { "{\"Levels\":[", "{}" })
        {
            Komut("type degerleriAlText " + bozuk);
            Cikti(() => Komut("click SaveLevelsFromTextInput"), true);
            Assert.Equal(eski, Kayitli);
            Assert.Equal(10, Bul("itemsPanel").transform.childCount);
            Assert.False(Aktif("sevedText"));
        }

        string yeni = "{\"Levels\":[{\"KatSayisi\":2,\"Katlar\":[4,3,2,-1,-1,-1],\"Silahlar\":[13,12,11,-1,-1,-1]},"
            + "{\"KatSayisi\":0,\"Katlar\":[1,-1,-1,-1,-1,-1],\"Silahlar\":[6,-1,-1,-1,-1,-1]}]}";
        Komut("type degerleriAlText " + yeni);
        Komut("click SaveLevelsFromTextInput");
        // Valid text is written to the file exactly as typed, even without LevelNo, and the rows
        // are rebuilt from it: two rows.
        Assert.Equal(yeni, Kayitli);
        Assert.True(Aktif("sevedText"));
        Assert.Equal(2, Bul("itemsPanel").transform.childCount);
        Assert.Equal("2", No(1));
        Assert.Equal(12, Deger("itemsPanel/0/PanelWepon/1"));
        // Level 0's count of 2 hides slot 3.
        Assert.False(Aktif("itemsPanel/0/PanelTower/3"));
        Assert.Equal(6, Deger("itemsPanel/1/PanelWepon/0"));

        Komut("click DegerleriAlPanelKapat");
        Assert.False(Aktif("degerleriAl"));
        Komut("click GoToShop");
        // GoToShop leaves the editor, so its rows no longer exist, and the shop scene is loaded.
        Assert.Null(Bul("itemsPanel"));
        Assert.NotNull(Bul("GameMenager").GetComponent<ShopMenager>());
    }
}
