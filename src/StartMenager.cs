/*
 * Runs the start menu: on first launch it seeds the save files and PlayerPrefs defaults, then
 * builds the level grid, restores the grid's scroll position and syncs the sound and music
 * toggles. Start calls these steps in that order, and JsonYukle depends on the LevelScore.json
 * that IlkKayit writes. Choosing a level stores its number in PlayerPrefs, plays the intro
 * animators and starts a coroutine that loads the target scene behind a loading panel. Settings
 * methods keep the "ses" and "muzik" PlayerPrefs, the on/off icons and SoundManager in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMenager : MonoBehaviour
{
    public GameObject para;

    public GameObject panelRegt;
    public GameObject panelItems;
    public GameObject item;
    public GameObject itemLuck;

    [Header("Animasyonlar ------------------------------------------------------------------------")]
    public GameObject towerAnim;
    public GameObject centerAnim;
    public GameObject leftAnim;
    public GameObject loadingSilahAnim;
    public GameObject loadingMermiAnim;

    [Header("Paneller ------------------------------------------------------------------------")]
    public GameObject PanelLoading;
    public GameObject PanelSetting;
    public GameObject MoreGamesIcon;
    public GameObject PanelOnline;

    [Header("Ayarlar ------------------------------------------------------------------------")]
    public GameObject sesOn;
    public GameObject sesOff;
    public GameObject muzikOn;
    public GameObject muzikOff;
    #region Start
    PlayerModel pm;
    LevelDataList levelData;
    LevelScore levelScore;
    /// Sahne değiştiğinde geçen süre
    float timeLoadSahne = 0;
    /// Sahne yüklendimi bilgisi
    bool sayfaYuklendimi = false;
    void Start()
    {
        PanelLoading.SetActive(false);
        PanelSetting.SetActive(false);
        IlkKayit();
        // The coin count is shown as a float string; IlkKayit must run first so a new install
        // shows 2500 and not 0.
        para.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetFloat("para").ToString();
        JsonYukle();
        LevelScrolSet();
        Ayarlar();
        MuzikAyarla();
    }
    void MuzikAyarla()
    {
        // The leading slash makes Find match only a root-level object named SoundManager.
        GameObject soundManager = GameObject.Find("/SoundManager");
        soundManager.GetComponent<SoundManager>().MuzikSesiAyarla(0.5f,true);
    }
    void IlkKayit()
    {
        // GetInt returns 0 for a missing key, so this runs on first launch. The flag is set only
        // after Player.json and LevelsData.json are written, so a failed write of those is retried
        // on the next launch.
        if (PlayerPrefs.GetInt("ilkkayit") !=1)
        {
            // Six slots each; the first two start at 0 and the other four at -1, matching
            // KatSayisi of 2.
            int[] katlar = { 0, 0, -1, -1, -1, -1 };
            int[] silahlar = { 0, 0, -1, -1, -1, -1 };
            pm = new PlayerModel();
            pm.KatSayisi = 2;
            pm.Katlar = katlar;
            pm.Silahlar = silahlar;
            string pmyaz = JsonUtility.ToJson(pm);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "Player.json"), pmyaz);


            // This empty list is replaced at once by the deserialized resource below.
            levelData = new LevelDataList{Levels = new List<LevelData>()};
            string ydosyaYolu = "json/LevelsData";
            TextAsset ld = Resources.Load<TextAsset>(ydosyaYolu);
            // The bundled level definitions are copied unchanged into persistent storage as
            // LevelsData.json.
            levelData = JsonUtility.FromJson<LevelDataList>(ld.text);
            string yaz = JsonUtility.ToJson(levelData);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "LevelsData.json"), yaz);
            
            PlayerPrefs.SetInt("ilkkayit",1);
            PlayerPrefs.SetFloat("para",2500);
            PlayerPrefs.SetFloat("koruma",3);
            PlayerPrefs.SetFloat("iksir", 3);
            PlayerPrefs.SetFloat("dondurma", 3);
            PlayerPrefs.SetFloat("bomba", 3);
            PlayerPrefs.SetInt("levelcpu",1);

            // An empty score list means JsonYukle sees zero finished levels, so only level 1 is
            // playable at first.
            LevelScore kayitScore = new LevelScore { LevelScores = new List<LevelScoreItem>() };
            string yazLS = JsonUtility.ToJson(kayitScore);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "LevelScore.json"), yazLS);
            // A vertical normalized position of 1 is the top of a ScrollRect, so the grid opens at
            // its start.
            PlayerPrefs.SetFloat("levelScrol",1);

            PlayerPrefs.SetInt("ses",1);
            PlayerPrefs.SetInt("muzik", 1);
            PlayerPrefs.SetInt("zorluk", 0);
        }

    }
    void JsonYukle()
    {
        // Destroy is deferred to the end of the frame, so old items stay in the hierarchy until
        // then.
        foreach (Transform child in panelItems.transform)
        {
            Destroy(child.gameObject);
        }
        levelData = new LevelDataList { Levels = new List<LevelData>() };
        string ydosyaYolu = "json/LevelsData";
        TextAsset ld = Resources.Load<TextAsset>(ydosyaYolu);
        // Level definitions come from the bundled resource, not the persistent LevelsData.json
        // copy.
        levelData = JsonUtility.FromJson<LevelDataList>(ld.text);

        // Reads the saved scores; this throws if the file is missing, which is why IlkKayit must
        // run first.
        string lsOku = File.ReadAllText(Path.Combine(Application.persistentDataPath, "LevelScore.json"));
        levelScore = JsonUtility.FromJson<LevelScore>(lsOku);

        // Publishes the level count through a static field for other code to read.
        ReklamStart.toplamLevelSayisi = levelData.Levels.Count;

        for (int i = 0; i < levelData.Levels.Count; i++)
        {
            // With 10 levels and 3 scores, i 0–2 get star items, i 3 gets a playable item without
            // stars, and i 4–9 get locked items.
            if (i< levelScore.LevelScores.Count)
            {
                GameObject go = Instantiate(item, item.transform.position, Quaternion.identity);
                go.transform.parent = panelItems.transform;
                RectTransform rectTransform = go.GetComponent<RectTransform>();
                rectTransform.localScale = new Vector3(1f, 1f, 1f);
                // A new local on each pass, so each click lambda captures its own level number and
                // not the loop counter.
                int levelNo = i + 1;
                go.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = levelNo.ToString();
                // Children 1–3 are the star objects; a Star value outside 1–3 leaves all of them
                // hidden.
                if (levelScore.LevelScores[i].Star == 1)
                {
                    go.transform.GetChild(1).gameObject.SetActive(true);
                }
                else if (levelScore.LevelScores[i].Star == 2)
                {
                    go.transform.GetChild(1).gameObject.SetActive(true);
                    go.transform.GetChild(2).gameObject.SetActive(true);
                }
                else if (levelScore.LevelScores[i].Star == 3)
                {
                    go.transform.GetChild(1).gameObject.SetActive(true);
                    go.transform.GetChild(2).gameObject.SetActive(true);
                    go.transform.GetChild(3).gameObject.SetActive(true);
                }
                Button btn = go.gameObject.GetComponent<Button>();
                btn.onClick.AddListener(() => { LevelPlay(levelNo); });
            }
            else if (i < levelScore.LevelScores.Count+1)
            {

                GameObject go = Instantiate(item, item.transform.position, Quaternion.identity);
                go.transform.parent = panelItems.transform;
                RectTransform rectTransform = go.GetComponent<RectTransform>();
                rectTransform.localScale = new Vector3(1f, 1f, 1f);
                int levelNo = i + 1;
                go.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = levelNo.ToString();
                
                Button btn = go.gameObject.GetComponent<Button>();
                btn.onClick.AddListener(() => { LevelPlay(levelNo); });
            }
            else
            {
                // Locked items use the other prefab and get no click listener.
                GameObject go = Instantiate(itemLuck, itemLuck.transform.position, Quaternion.identity);
                go.transform.parent = panelItems.transform;
                RectTransform rectTransform = go.GetComponent<RectTransform>();
                rectTransform.localScale = new Vector3(1f, 1f, 1f);
                int levelNo = i + 1;
                go.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = levelNo.ToString();
            }
        }
    }
    void LevelPlay(int levelNo)
    {

        SoundManager.Instance.ButtonSesiCal();
        // Stored in PlayerPrefs so the chosen level survives the scene change.
        PlayerPrefs.SetInt("levelcpu", levelNo);
        ChancePage("level");
    }
    /// <summary>
    /// Public entry point for other callers; LevelPlay itself is private.
    /// </summary>
    public void LevelPlayFrom(int levelNo)
    {
        LevelPlay(levelNo);
    }
    #region Page
    public void ChancePage(string page)
    {
        
        MoreGamesIcon.SetActive(false);
        // All three animators get their trigger at once; the coroutine's 0.4 second wait gives
        // them time to play before the loading panel appears.
        towerAnim.GetComponent<Animator>().SetTrigger("start");
        centerAnim.GetComponent<Animator>().SetTrigger("start");
        leftAnim.GetComponent<Animator>().SetTrigger("start");
        StartCoroutine(levelYuklseScyn(page));
    }
    IEnumerator levelYuklseScyn(string lvlAd)
    {
        yield return new WaitForSeconds(0.4f);
        PanelLoading.SetActive(true);
        loadingSilahAnim.GetComponent<Animator>().SetBool("start", true);
        loadingMermiAnim.GetComponent<Animator>().SetBool("start", true);
        
        // Waits one frame so the loading panel is shown before the scene load starts.
        yield return null;
        /// Belirtilen seneyi asenkron olarak yükletiyoruz
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(lvlAd);
        // With activation held back, Unity stops reported progress at 0.9 until activation is
        // allowed.
        asyncLoad.allowSceneActivation = false;
        while (!sayfaYuklendimi)
        {
            timeLoadSahne += Time.deltaTime;
            // Both conditions must hold: the scene has loaded and at least 0.8 seconds have built
            // up, so the loading panel stays up for some time even on a fast load.
            if (asyncLoad.progress >= .9f && timeLoadSahne >= .8f)
            {
                // timeLoadSahne and this flag are fields that are never reset, so the time keeps
                // building up and the loop ends once the flag is set.
                sayfaYuklendimi = true;
                asyncLoad.allowSceneActivation = true;
            }
            Debug.Log(asyncLoad.progress);
            Debug.Log("Time = " + timeLoadSahne);
            yield return null;
        }
    }
    public void GotoShop()
    {
        ChancePage("shop");
    }
    #endregion
    void LevelScrolSet()
    {
        float lScrol = PlayerPrefs.GetFloat("levelScrol");
        ScrollRect panelRect = panelRegt.GetComponent<ScrollRect>();
        // Restores the position saved by LevelScrolSave, or 1 from IlkKayit on a fresh install.
        panelRect.verticalNormalizedPosition = lScrol;
    }
    public void LevelScrolSave(Vector2 value)
    {
        // Only the y part is stored; for a ScrollRect's normalized position that is the vertical
        // position read back by LevelScrolSet.
        PlayerPrefs.SetFloat("levelScrol", value.y);
    }
    #region Setting
    public void SettingPanelOpen()
    {
        PanelSetting.SetActive(true);
    }
    public void SettingPanelClose()
    {
        PanelSetting.SetActive(false);
    }
    public void OnlinePanelOpen()
    {
        PanelOnline.SetActive(true);
    }
    public void OnlinePanelClose()
    {
        PanelOnline.SetActive(false);
    }

    // Ayarlar
    void Ayarlar()
    {
        // When sound is on, the "off" icon is shown and the "on" icon hidden, so the visible icon
        // is the opposite of the current state.
        if (PlayerPrefs.GetInt("ses") == 1)
        {
            sesOn.SetActive(false);
            sesOff.SetActive(true);
            SoundManager.Instance.soundaktifmi = true;
        }
        else
        {
            sesOn.SetActive(true);
            sesOff.SetActive(false);
            SoundManager.Instance.soundaktifmi = false;
        }
        if (PlayerPrefs.GetInt("muzik") == 1)
        {
            muzikOn.SetActive(false);
            muzikOff.SetActive(true);
            // Background music starts only if SoundManager does not already report music as off.
            if (!SoundManager.Instance.IsMusicOff())
            {
                if (SoundManager.Instance.MusicState != SoundManager.SoundState.Off)
                {
                    SoundManager.Instance.PlayMusic(SoundManager.Instance.background, true);
                }
            }
        }
        else
        {
            muzikOn.SetActive(true);
            muzikOff.SetActive(false);
        }
    }
    public void SesAcKapat()
    {
        // Flips the saved flag and the icons first, then lets SoundManager toggle its own state.
        if (PlayerPrefs.GetInt("ses") == 1)
        {
            sesOn.SetActive(true);
            sesOff.SetActive(false);
            PlayerPrefs.SetInt("ses", 0);
            SoundManager.Instance.soundaktifmi = false;
        }
        else
        {
            sesOn.SetActive(false);
            sesOff.SetActive(true);
            PlayerPrefs.SetInt("ses", 1);
            SoundManager.Instance.soundaktifmi = true;
        }
        SoundManager.Instance.ToggleSound();
        // Called after the toggle, so the click sound follows the new setting.
        SoundManager.Instance.ButtonSesiCal();
    }
    public void MuzikAcKapat()
    {
        // Only the PlayerPrefs flag and icons change here; ToggleMusic changes SoundManager's own
        // music state, which is kept apart from the flag.
        if (PlayerPrefs.GetInt("muzik") == 1)
        {
            muzikOn.SetActive(true);
            muzikOff.SetActive(false);
            PlayerPrefs.SetInt("muzik", 0);
            
        }
        else
        {
            muzikOn.SetActive(false);
            muzikOff.SetActive(true);
            PlayerPrefs.SetInt("muzik", 1);
            
        }
        SoundManager.Instance.ToggleMusic();
    }
    #endregion
    #endregion
}
