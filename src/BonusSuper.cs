/*
 * Offers a one-time bonus described by a downloaded JSON text. Start fetches it when any network
 * is reachable, and Processjson fills BonusSuperModel and shows the amount and the icon for its
 * type. The bonus is offered only if aktif is 1 and the code is not yet stored under its own
 * PlayerPrefs key. Update then shows the panel whenever ReklamStart's shared rewarded video is
 * loaded. Once ReklamStart.admobReveded is raised, Update clears that flag, stores the code and
 * grants the bonus, so the same code is never offered again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using TMPro;
using GoogleMobileAds.Api;


public class BonusSuperModel
{
    public int aktif;
    public int tur;
    public string onek;
    public int bonus;
    public string kod;

}

public class BonusSuper : MonoBehaviour
{
    public GameObject PanelBonusSuper;
    public GameObject genelParaText;
    public GameObject paraText;
    public GameObject kalkanImg;
    public GameObject iksirImg;
    public GameObject dondurmaImg;
    public GameObject atestopuImg;

    private string link;
    private string onEk;

    private RewardBasedVideoAd admobVideo;
    BonusSuperModel mgModel;
    string bonusKodu;
    bool jsunYuklendi;

    float detatimeKontrolu;//Kendi update fonksiyonum
    void Start()
    {
        PanelBonusSuper.SetActive(false);
        link = "https://bonus.game.example/bonus-android.txt";
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            try
            {
                StartCoroutine(Indir());
            }
            catch
            {
            }
        }

    }
    IEnumerator Indir()
    {
        WWW www = new WWW(link);
        yield return www;
        if (www.error == null)
        {
            Processjson(www.text);
            Debug.Log("Super Bonus: " + www.text);
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }

    //Gelen veriyi parse ediyor.
    private void Processjson(string jsonString)
    {

        // JsonUtility fills only fields whose names match aktif, tur, onek, bonus and kod; missing
        // ones stay 0 or null.
        mgModel = JsonUtility.FromJson<BonusSuperModel>(jsonString);
        bonusKodu = PlayerPrefs.GetString(mgModel.kod);

        // The stored value equals the code only after a redemption, so a new kod in the download
        // makes the bonus available again.
        if (mgModel.aktif == 1 & bonusKodu != mgModel.kod)
        {

            if ((int)Tur.Para == mgModel.tur)
            {
                // The label joins prefix and amount, for example a prefix of "+" with bonus 50
                // shows "+50".
                paraText.GetComponent<TextMeshProUGUI>().text = mgModel.onek + mgModel.bonus;
            }
            else if ((int)Tur.Kalkan == mgModel.tur)
            {
                paraText.GetComponent<TextMeshProUGUI>().text = mgModel.onek + mgModel.bonus;
                kalkanImg.SetActive(true);
            }
            else if ((int)Tur.Iksir == mgModel.tur)
            {
                paraText.GetComponent<TextMeshProUGUI>().text = mgModel.onek + mgModel.bonus;
                iksirImg.SetActive(true);
            }
            else if ((int)Tur.Dondurma == mgModel.tur)
            {
                paraText.GetComponent<TextMeshProUGUI>().text = mgModel.onek + mgModel.bonus;
                dondurmaImg.SetActive(true);
            }
            else if ((int)Tur.Atestopu == mgModel.tur)
            {
                paraText.GetComponent<TextMeshProUGUI>().text = mgModel.onek + mgModel.bonus;
                atestopuImg.SetActive(true);
            }

            // This flag is set even when tur matches no Tur value; then no text or icon is shown
            // and ParaKaydet grants nothing.
            jsunYuklendi = true;
        }

    }

    private void Update()
    {
        if (jsunYuklendi)
        {
            // Work runs roughly every 0.05 s rather than every frame, and only while the offer is
            // live.
            if (detatimeKontrolu > 0.05)
            {
                Kontrol();
                detatimeKontrolu = 0;
                if (ReklamStart.admobReveded == true)
                {
                    ReklamStart.admobReveded = false;
                    // Saving the code under its own key is what marks this bonus as redeemed for
                    // later launches.
                    PlayerPrefs.SetString(mgModel.kod, mgModel.kod);
                    ParaKaydet();    
                }
            }

            detatimeKontrolu += Time.deltaTime;
        }
        
        
    }

    void Kontrol()
    {
        if (ReklamStart.rewardBasedVideo.IsLoaded())
        {
            admobVideo = ReklamStart.rewardBasedVideo; //diğer scriptte yüklenen Admob videona rewardbasedvideona ait bilgileri ver
            VideoVar();// Elimizdeki rewardBasedVideoAd yüklenmiş ise "Video Var" fonksiyonunu çağır
        }
    }


    void VideoVar()
    {
        PanelBonusSuper.SetActive(true); //Panel gösteriliyor.
    }

    void ParaKaydet()
    {
        //Ekleme parayı kaydet
        PanelBonusSuper.SetActive(false);
        // Clearing the flag stops Update, so the reward is granted once per offer.
        jsunYuklendi = false;

        if ((int)Tur.Para == mgModel.tur)
        {
            float para = PlayerPrefs.GetFloat("para");
            // The integer bonus is added to the stored float, for example 250 plus 100 saves and
            // shows 350.
            float parafinal = para + mgModel.bonus;
            PlayerPrefs.SetFloat("para", parafinal);
            genelParaText.GetComponent<TextMeshProUGUI>().text = parafinal.ToString();
        }
        else if ((int)Tur.Kalkan == mgModel.tur)
        {
            PlayerPrefs.SetFloat("koruma", PlayerPrefs.GetFloat("koruma") + mgModel.bonus);
        }
        else if ((int)Tur.Iksir == mgModel.tur)
        {
            PlayerPrefs.SetFloat("iksir", PlayerPrefs.GetFloat("iksir") + mgModel.bonus);
        }
        else if ((int)Tur.Dondurma == mgModel.tur)
        {
            PlayerPrefs.SetFloat("dondurma", PlayerPrefs.GetFloat("dondurma") + mgModel.bonus);
        }
        else if ((int)Tur.Atestopu == mgModel.tur)
        {
            PlayerPrefs.SetFloat("bomba", PlayerPrefs.GetFloat("bomba") + mgModel.bonus);
        }

        BasariliIslemSesiCal();
    }


    public void VideoGoster()
    {

        SoundManager.Instance.ButtonSesiCal();
        if (ReklamStart.rewardBasedVideo.IsLoaded())//eğer videomuz yüklendiyse
        {
            ReklamStart.rewardBasedVideo.Show(); // admob videosunu gösterir
        }

    }

    void BasariliIslemSesiCal()
    {
        //Eğer ses aktif ise
        if (SoundManager.Instance.soundaktifmi == true)
        {
            GetComponent<AudioSource>().Play();
        }


    }

    /// <summary>
    /// Kalkan is 1, so Iksir is 2, Dondurma 3, Atestopu 4 and Para 5; these are the tur values the
    /// download must use.
    /// </summary>
    private enum Tur { Kalkan=1,Iksir, Dondurma, Atestopu, Para }
}
