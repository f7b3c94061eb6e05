/*
 * Level editor panel that builds one UI row per level from LevelsData.json, lets rows be added,
 * and serializes all rows back to JSON in persistentDataPath. Each row prefab is read by child
 * position. Child 0 is the KatSayisi Dropdown, children 1 and 2 hold six Dropdowns each for katlar
 * and silahlar, and child 3 is the number Text. JsonYukle and SaveLevelsString apply the same slot
 * rule, using slots 0 through the KatSayisi Dropdown's value. A text panel shows the current JSON
 * and can save pasted JSON in its place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using TMPro;
using UnityEngine.SceneManagement;

public class Levelekleme : MonoBehaviour
{
    public GameObject levelItem;
    public GameObject itemsPanel;
    public GameObject itemPanelParent;
    /// <summary>
    /// Shown after a file write and hidden when a row is added.
    /// </summary>
    public GameObject sevedText;

    public GameObject degerleriAl;
    public GameObject degerleriAlText;

    /// <summary>
    /// Holds the last loaded list; SaveLevelsString builds its own list from the rows and does not
    /// read this field.
    /// </summary>
    LevelDataList levelData;

    // Start is called before the first frame update
    void Start()
    {
        JsonYukle();
    }

    void JsonYukle()
    {
        // Clears existing rows so a reload does not stack a second copy of every level.
        foreach (Transform child in itemsPanel.transform)
        {
            Destroy(child.gameObject);
        }


        // Until LevelsData.json is saved under persistentDataPath, the bundled levels are shown.
        string yol = Path.Combine(Application.persistentDataPath, "LevelsData.json");
        string dataAsJson = File.Exists(yol) ? File.ReadAllText(yol) : Resources.Load<TextAsset>("json/LevelsData").text;

        levelData = JsonUtility.FromJson<LevelDataList>(dataAsJson);


        for (int i = 0; i < levelData.Levels.Count; i++)
        {
            GameObject itemL = Instantiate(levelItem, levelItem.transform.position, Quaternion.identity);
            // Assigning transform.parent keeps the world transform, so localScale is set back to 1
            // so the row matches the panel.
            itemL.transform.parent = itemsPanel.transform;
            RectTransform LUN_transform = itemL.GetComponent<RectTransform>();
            LUN_transform.localScale = new Vector3(1, 1, 1);


            Text noText = itemL.transform.GetChild(3).gameObject.GetComponent<Text>();

            // Rows are numbered from 1 by list order, not by any stored level number.
            noText.text = (i + 1).ToString();
            Dropdown katSayisiDropdown = itemL.transform.GetChild(0).gameObject.GetComponent<Dropdown>();
            // The stored KatSayisi is used directly as the Dropdown index.
            katSayisiDropdown.value = levelData.Levels[i].KatSayisi;

            GameObject katlar = itemL.transform.GetChild(1).gameObject;

            for (int n = 0; n < 6; n++)
            {

                // A value v uses slots 0 to v; for example, 4 fills five slots and hides slot 5.
                if (n <= katSayisiDropdown.value)
                {
                    Dropdown kat = katlar.transform.GetChild(n).GetComponent<Dropdown>();
                    kat.value = levelData.Levels[i].Katlar[n];
                }
                else
                {
                    katlar.transform.GetChild(n).gameObject.SetActive(false);
                }
            }

            GameObject silahlar = itemL.transform.GetChild(2).gameObject;
            for (int n = 0; n < 6; n++)
            {

                if (n <= katSayisiDropdown.value)
                {
                    Dropdown silah = silahlar.transform.GetChild(n).GetComponent<Dropdown>();
                    silah.value = levelData.Levels[i].Silahlar[n];
                }
                else
                {
                    silahlar.transform.GetChild(n).gameObject.SetActive(false);
                }
            }
            
        }

    }

    public void SaveLevels()
    {
        string v_veri = SaveLevelsString();

        SaveLevelsData(v_veri);
        
    }

    /// <summary>
    /// Writes the text in the input field when it reads as a level list, then reloads the panel
    /// from the file; other text is not saved.
    /// </summary>
    public void SaveLevelsFromTextInput()
    {
        string v_veri = degerleriAlText.GetComponent<TMP_InputField>().text;
        // The ?. operator turns a null parse result into a null Levels check, so both cases return
        // before anything is written.
        if (JsonUtility.FromJson<LevelDataList>(v_veri)?.Levels == null)
        {
            return;
        }

        SaveLevelsData(v_veri);
        JsonYukle();
    }

    /// <summary>
    /// Overwrites the whole file, and from then on JsonYukle reads this file in place of the
    /// bundled resource.
    /// </summary>
    void SaveLevelsData(string CPUjson)
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "LevelsData.json"), CPUjson);
        sevedText.SetActive(true);
    }

    private string SaveLevelsString()
    {
        LevelDataList levelData = new LevelDataList();
        levelData.Levels = new List<LevelData>();

        for (int i = 0; i < itemsPanel.transform.childCount; i++)
        {
            LevelData itemData = new LevelData();
            // Slots beyond the chosen count keep -1 in both arrays.
            itemData.Katlar = new int[] { -1, -1, -1, -1, -1, -1 };
            itemData.Silahlar = new int[] { -1, -1, -1, -1, -1, -1 };
            GameObject item = itemsPanel.transform.GetChild(i).gameObject;

            
            // Rows are read in hierarchy order, so saved order follows the panel's child order.
            int secilenKatSayisi = item.transform.GetChild(0).GetComponent<Dropdown>().value;
            itemData.KatSayisi = secilenKatSayisi;

            //ÖNCE KATLARI AL
            for (int n = 0; n < 6; n++)
            {

                if (n <= secilenKatSayisi)
                {
                    itemData.Katlar[n] = item.transform.GetChild(1).GetChild(n).GetComponent<Dropdown>().value;
                }
                else
                {
                    itemData.Katlar[n] = -1;
                }
            }
            // KATLARI ALDIKTAN SONRA SILAHLARI AL

            for (int n = 0; n < 6; n++)
            {

                if (n <= secilenKatSayisi)
                {
                    itemData.Silahlar[n] = item.transform.GetChild(2).GetChild(n).GetComponent<Dropdown>().value;
                }
                else
                {
                    itemData.Katlar[n] = -1;
                }
            }
            
            levelData.Levels.Add(itemData);


        }


        String CPUjson = JsonUtility.ToJson(levelData);
        return CPUjson;
    }

    public void AddItem()
    {
        GameObject itemL = Instantiate(levelItem, levelItem.transform.position, Quaternion.identity);
        itemL.transform.parent = itemsPanel.transform;
        RectTransform LUN_transform = itemL.GetComponent<RectTransform>();
        LUN_transform.localScale = new Vector3(1, 1, 1);

        Text noText = itemL.transform.GetChild(3).gameObject.GetComponent<Text>();

        // childCount is read after parenting, so with three existing rows the new one is numbered
        // 4.
        noText.text = itemsPanel.transform.childCount.ToString();
        // The rows now include one that is not in the file, so the saved notice is hidden.
        sevedText.SetActive(false);
    }

    public void GoToShop()
    {
        SceneManager.LoadScene("shop");
    }

    public void DegerleriAlPanelAc()
    {
        degerleriAl.SetActive(true);
        degerleriAlText.GetComponent<TMP_InputField>().text = string.Empty;
        // Shows the JSON for the rows as they stand now, including edits that have not been saved.
        degerleriAlText.GetComponent<TMP_InputField>().text = SaveLevelsString();

    }

    public void DegerleriAlPanelKapat()
    {
        degerleriAl.SetActive(false);
    }
}
