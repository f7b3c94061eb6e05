/*
 * Drives the end-of-level and pause UI for a level scene. Pause and Play freeze and resume the
 * game through Time.timeScale, and the navigation buttons reset the time scale to 1 before loading
 * a scene by name. On a win, Kazandiniz mutes the music, adds a reward to the stored coin total,
 * shows the win panel, reveals stars on a timed coroutine and updates LevelScore.json under
 * Application.persistentDataPath. On a loss, Kaybettiniz does the same coin bookkeeping with a
 * smaller reward table and shows the lose panel.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class GameManagerButons : MonoBehaviour {

    /// <summary>
    /// Static and shared by every instance: true while the game is running and false while the
    /// pause panel is open.
    /// </summary>
    public static bool isPause;
    /// <summary>
    /// Set to true by Kazandiniz and to false by Kaybettiniz.
    /// </summary>
    public bool kazandimi;

    [Header("Paneller ------------------------------------------------------------------------")]
    public GameObject PusePanel;
    public GameObject WinPanel;
    public GameObject LoosePanel;
    public GameObject DevamiGalecek;

    [Header("Yıldızlar ------------------------------------------------------------------------")]
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    [Header("Diger Nesneler ------------------------------------------------------------------------")]
    public GameObject winParaText;
    public GameObject looseParaText;
    public GameObject devamiGelecekText;
    public GameObject playNextButton;

    [Header("Diger Nesneler ------------------------------------------------------------------------")]
    public AudioClip winSound;
    public AudioClip louseSound;
    public AudioClip star_1_sound;
    public AudioClip star_2_sound;
    public AudioClip star_3_sound;
    private float timeLoadSahne;

    // Use this for initialization
    void Start()
    {
        // Starts in the running state with all result panels and stars hidden, so a reloaded scene
        // never shows the previous result.
        isPause = true;
        YildizResetle();
        WinPanel.SetActive(false);
        LoosePanel.SetActive(false);
        PusePanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    public void Pause()
    {
        // A time scale of 0 stops scaled time, so physics, scaled animations and scaled
        // WaitForSeconds halt until Play restores it.
        Time.timeScale = 0;
        PusePanel.SetActive(true);
        isPause = false;
    }

    public void Play()
    {
        Time.timeScale = 1;
        PusePanel.SetActive(false);
        isPause = true;
    }

    public void RePlay()
    {
       
        // The time scale is reset before loading because Time.timeScale is global and would
        // otherwise carry a paused 0 into the next scene.
        Time.timeScale = 1;
        LevelAc("level");

    }

    public void GotoShop()
    {
        Time.timeScale = 1;
        LevelAc("shop");
    }

    public void GotoHome()
    {
        Time.timeScale = 1;
        LevelAc("start");
    }

    /// <summary>
    /// The win panel's playNextButton: the next level, which the menu also opens after a win.
    /// </summary>
    public void PlayNext()
    {
        // A missing "levelcpu" key reads as 0, so the first call stores 1. The counter is
        // incremented before the "level" scene loads.
        PlayerPrefs.SetInt("levelcpu", PlayerPrefs.GetInt("levelcpu") + 1);
        Time.timeScale = 1;
        LevelAc("level");
    }

    /// <summary>
    /// Loads synchronously and replaces the current scene, ending this object with it.
    /// </summary>
    private void LevelAc(string lvlAd)
    {
        SceneManager.LoadScene(lvlAd);
    }

    IEnumerator levelYuklseScyn(string lvlAd)
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(lvlAd);

        while (!asyncLoad.isDone)
        {
            Debug.Log(asyncLoad.progress);
            timeLoadSahne = timeLoadSahne + Time.deltaTime;
            Debug.Log("Time = " + timeLoadSahne);
            yield return null;
        }
    }

    public void Kazandiniz(int star,float totalCoin,int levelNo,int dusmanKatSayisi)
    {
        //Eğer son leveldeysek bitti yazma işlemi
        if(ReklamStart.toplamLevelSayisi == PlayerPrefs.GetInt("levelcpu"))
        {
            // Runs only when the stored level counter equals the total level count. The next
            // button is hidden, and after 5 seconds the win panel is swapped for the closing
            // panel.
            Invoke("OyunBittiFunc", 5f);
            playNextButton.SetActive(false);
        }

        kazandimi = true;
        // Sets the music volume to 0 so the win sound plays alone.
        GameObject.Find("/SoundManager").GetComponent<SoundManager>().MuzikSesiAyarla(0f, false);
        if (SoundManager.Instance.soundaktifmi)
        {
            // Each call adds a new AudioSource component to this object rather than reusing one.
            AudioSource soundW = gameObject.AddComponent<AudioSource>();
            soundW.clip = winSound;
            soundW.loop = false;
            soundW.volume = 0.25f; 
            soundW.Play();
        }

        // Adds a fixed bonus by enemy count. For example, totalCoin 20 with dusmanKatSayisi 3
        // gives 20 + 80 = 100, and that sum is added to "para".
        totalCoin = totalCoin + LevelParasiHesapla(dusmanKatSayisi);

        PlayerPrefs.SetFloat("para", PlayerPrefs.GetFloat("para") + totalCoin);
        WinPanel.SetActive(true);
        winParaText.GetComponent<TextMeshProUGUI>().text = totalCoin.ToString();
        StartCoroutine(YildizAnim(star));

        //Level Score Kaydetme Yeni
        string json = File.ReadAllText(Path.Combine(Application.persistentDataPath, "LevelScore.json"));
        // File.ReadAllText throws if LevelScore.json does not exist, so the file must be created
        // before any win.
        LevelScore Deserialize_Result = JsonUtility.FromJson<LevelScore>(json);

        //Eğer kütüphanede oynanan seviye yoksa bunu direk ekle
        if (levelNo > Deserialize_Result.LevelScores.Count)
        {
            //Eğer Daha önce Boöyle Bir level yoksa Add işlemi yap
            LevelScoreItem item = new LevelScoreItem();
            // The list is treated as indexed by level minus one. For example, with 4 entries,
            // levelNo 5 appends a new entry and levelNo 3 updates index 2.
            item.Level = levelNo;
            item.Star = star;
            item.Puan = 100;

            Deserialize_Result.LevelScores.Add(item);
        }
        else
        {
            //Kütüphane(db) de bu level mevcutsa ve yapılan star daha büyük ise bunu yeni star ile kaydet
            if (star > Deserialize_Result.LevelScores[levelNo - 1].Star)
            {
                // Only an improvement is kept. A replay with fewer stars leaves the stored value
                // unchanged.
                Deserialize_Result.LevelScores[levelNo - 1].Star = star;
            }
        }

        string serializedJSONInfo = JsonUtility.ToJson(Deserialize_Result);
        // Writes the whole object back, overwriting the file.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "LevelScore.json"), serializedJSONInfo);

    }

    void OyunBittiFunc()
    {
        WinPanel.SetActive(false);
        DevamiGalecek.SetActive(true);
        devamiGelecekText.SetActive(false);
        // The closing text appears 7 seconds after the panel, which is 12 seconds after the win.
        Invoke("DevamiGelecekTextAktif",7f);
    }
    void DevamiGelecekTextAktif()
    {
        devamiGelecekText.SetActive(true);
    }

    /// <summary>
    /// Maps an enemy count from 0 to 5 onto 50 to 100 in steps of 10. Any other value, including
    /// negative values and values above 5, returns 0.
    /// </summary>
    int LevelParasiHesapla(int i)
    {
        int w = 0;
        if(i == 5)
        {
            w = 100;
        }
        else if (i == 4)
        {
            w = 90;
        }
        else if (i == 3)
        {
            w = 80;
        }
        else if (i == 2)
        {
            w = 70;
        }
        else if(i == 1)
        {
            w = 60;
        }
        else if (i == 0)
        {
            w = 50;
        }

        return w;
    }

    public void Kaybettiniz(float totalCoin, int dusmanKatSayisi)
    {
        kazandimi = false;
        GameObject.Find("/SoundManager").GetComponent<SoundManager>().MuzikSesiAyarla(0f, false);
        // The lose sound is delayed by 0.5 seconds through Invoke, which is measured in scaled
        // time.
        Invoke("GameOverVoicePlay", 0.5f) ;

        totalCoin = totalCoin + LevelParasiHesaplaKaybettiniz(dusmanKatSayisi);

        PlayerPrefs.SetFloat("para", PlayerPrefs.GetFloat("para") + totalCoin);

        looseParaText.GetComponent<TextMeshProUGUI>().text = totalCoin.ToString();
        LoosePanel.SetActive(true);
    }
    void GameOverVoicePlay()
    {
        if (SoundManager.Instance.soundaktifmi)
        {
            AudioSource soundW = gameObject.AddComponent<AudioSource>();
            soundW.clip = louseSound;
            soundW.loop = false;
            soundW.volume = 0.5f;
            soundW.Play();
        }
    }
    /// <summary>
    /// The loss table for counts 0 to 5 is 10, 15, 20, 30, 40, 50. Other values return 0.
    /// </summary>
    int LevelParasiHesaplaKaybettiniz(int i)
    {
        int w = 0;
        if (i == 5)
        {
            w = 50;
        }
        else if (i == 4)
        {
            w = 40;
        }
        else if (i == 3)
        {
            w = 30;
        }
        else if (i == 2)
        {
            w = 20;
        }
        else if (i == 1)
        {
            w = 15;
        }
        else if (i == 0)
        {
            w = 10;
        }

        return w;
    }

    IEnumerator YildizAnim(int star)
    {
        // Stars appear cumulatively at 2, 2.5 and 3 seconds. For example, star 2 shows star1 and
        // star2 and leaves star3 hidden, while star 0 shows none.
        yield return new WaitForSeconds(2f);
        if (star > 0)
        {
            star1.SetActive(true);
            if (SoundManager.Instance.soundaktifmi)
            {
                AudioSource soundW = gameObject.AddComponent<AudioSource>();
                soundW.clip = star_1_sound;
                soundW.loop = false;
                soundW.volume = 0.8f;
                soundW.Play();
            }
        }
        
        yield return new WaitForSeconds(0.5f);
        if (star > 1)
        {
            star2.SetActive(true);
            if (SoundManager.Instance.soundaktifmi)
            {
                AudioSource soundW = gameObject.AddComponent<AudioSource>();
                soundW.clip = star_2_sound;
                soundW.loop = false;
                soundW.volume = 0.8f;
                soundW.Play();
            }
        }
        yield return new WaitForSeconds(0.5f);
        if (star > 2)
        {
            star3.SetActive(true);
            if (SoundManager.Instance.soundaktifmi)
            {
                AudioSource soundW = gameObject.AddComponent<AudioSource>();
                soundW.clip = star_3_sound;
                soundW.loop = false;
                soundW.volume = 0.8f;
                soundW.Play();
            }
        }
    }

    /// <summary>
    /// Also public, so it can clear the stars before a new result is shown.
    /// </summary>
    public void YildizResetle()
    {
        star1.SetActive(false);
        star2.SetActive(false);
        star3.SetActive(false);
    }
}
