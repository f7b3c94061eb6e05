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
        katSayisi.AddComponent<Dropdown>().value = 5;
        katSayisi.AddComponent<DrapDoun>();
        foreach (string[] panel in new[] { new[] { "PanelTower", "kat" }, new[] { "PanelWepon", "silah" } })
        {
            GameObject go = Nesne(panel[0], le.levelItem);
            for (int n = 0; n < 6; n++)
            {
                Nesne(panel[1] + n, go).AddComponent<Dropdown>();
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
}
