using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Yapi;

/// <summary>
/// Scene "olustur": the level editor, one row of floor and weapon dropdowns a level, the saved
/// label and the JSON panel.
/// </summary>
public static class OlusturSahnesi
{
    public static void Kur()
    {
        Sahneler.Ortak();
        GameObject kanvas = Nesne("Canvas");
        Levelekleme le = Nesne("Levelekleme", kanvas).AddComponent<Levelekleme>();

        // The rows are copied from this template into itemsPanel: child 0 the floor count
        // (a dropdown index), then six floor levels, six weapon ids and the row number.
        le.levelItem = Nesne("levelItem", Nesne("Sablonlar", null, -100, 0), -100, 0);
        le.levelItem.AddComponent<RectTransform>();
        GameObject katSayisi = Nesne("KatSayisi", le.levelItem);
        // The template shows all six slots, so a new row's floor count says six floors.
        Secenekler(katSayisi.AddComponent<Dropdown>(), "", 6, 1).value = 5;
        katSayisi.AddComponent<DrapDoun>();
        // A floor dropdown offers the shop's floor levels, a weapon dropdown the 15 enemy weapons.
        foreach ((string panel, string ad, int sayi) in new[] { ("PanelTower", "kat", Tablo.KatGucPara.GetLength(0)), ("PanelWepon", "silah", 15) })
        {
            GameObject go = Nesne(panel, le.levelItem);
            for (int n = 0; n < 6; n++)
            {
                Secenekler(Nesne(ad + n, go).AddComponent<Dropdown>(), ad, sayi, 0);
            }
        }
        Nesne("no", le.levelItem).AddComponent<Text>();

        le.itemPanelParent = Nesne("itemPanelParent", kanvas);
        le.itemsPanel = Nesne("itemsPanel", le.itemPanelParent);
        le.sevedText = Yazi("sevedText", kanvas, "Saved", false);
        Buton(kanvas, le.AddItem);
        Buton(kanvas, le.SaveLevels);
        Buton(kanvas, le.DegerleriAlPanelAc);
        Buton(kanvas, le.GoToShop);

        le.degerleriAl = Nesne("degerleriAl", kanvas, 0, 0, false);
        le.degerleriAlText = Nesne("degerleriAlText", le.degerleriAl);
        le.degerleriAlText.AddComponent<TMP_InputField>();
        Buton(le.degerleriAl, le.SaveLevelsFromTextInput);
        Buton(le.degerleriAl, le.DegerleriAlPanelKapat);
    }

    static Dropdown Secenekler(Dropdown dropdown, string onek, int sayi, int ilk)
    {
        for (int i = 0; i < sayi; i++)
        {
            dropdown.options.Add(new Dropdown.OptionData(onek + (ilk + i)));
        }
        return dropdown;
    }
}
