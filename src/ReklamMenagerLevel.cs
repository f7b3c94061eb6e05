using UnityEngine;
using TMPro;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class ReklamMenagerLevel : MonoBehaviour
{
    public static bool oyunBitti = false;
    public GameObject GameMen;
    public GameObject videoAktif;
    public GameObject videoAktifGameOver;
    public GameObject ToplamPara;
    public GameObject ToplamParaGameOver;
    RewardBasedVideoAd admobVideo;
    bool videoGosterildimi;
    float detatimeKontrolu;
    // Use this for initialization
    void Start () {

    }
    public void OyunBitti()
    {
        // The 1 s delay means Update starts polling for rewarded videos only after the
        // interstitial attempt has run.
        Invoke("OyunBittiReklamGoster", 1);
    }
    private void OyunBittiReklamGoster()
    {
        // The counter grows each time a level ends. It resets only when the AdMob interstitial
        // actually shows, so a failed show is retried at each later level end.
        ReklamStart.FullScrean_int += 1;
        if (ReklamStart.FullScrean_int >= 5)
        {
            bool fulscreen_admob = ReklamStart.Fullscrean_show();
            if (fulscreen_admob)
            {
                ReklamStart.FullScrean_int = 0;
            }
            else if (Advertisement.IsReady())
            {

            }
        }
        oyunBitti = true;
    }
    void Update () {
        if(oyunBitti == true)
        {
            if (detatimeKontrolu > 0.05f)
            {
                if (videoGosterildimi == false)
                {
                    Kontrol();
                }
                else
                {
                    VideoYok();
                }
                detatimeKontrolu = 0;
                // The AdMob reward arrives as a flag. Clearing it before paying out means each
                // reward is paid exactly once.
                if(ReklamStart.admobReveded == true)
                {
                    ReklamStart.admobReveded = false;
                    ParaKaydet(250);
                }
            }
            detatimeKontrolu += Time.deltaTime;
        } 
    }
    /// <summary>
    /// AdMob is checked first and Unity Ads is the fallback. With neither ready, the video buttons
    /// stay hidden.
    /// </summary>
    void Kontrol()
    {
        if (ReklamStart.rewardBasedVideo.IsLoaded())
        {
            admobVideo = ReklamStart.rewardBasedVideo;
            VideoVar();
        }
        else if (Advertisement.IsReady())
        {
            VideoVar();
        }
        else
        {
            VideoYok();
        }
    }
    public void VideoGoster()
    {
        if (ReklamStart.rewardBasedVideo.IsLoaded())
        {
            ReklamStart.rewardBasedVideo.Show();
            // The flag makes later polls hide the buttons, so the video offer is used once.
            videoGosterildimi = true;
            VideoYok();
        }
        else if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions { resultCallback = AdCallbackhandler };
            Advertisement.Show(options);
            videoGosterildimi = true;
            VideoYok();
        }
    }
    private void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            // Only a finished video pays. Every result reinitializes Unity Ads.
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                ParaKaydet(250);
                UnityVideoAdsRequest();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                UnityVideoAdsRequest();
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                UnityVideoAdsRequest();
                break;
        }
    }
    private void UnityVideoAdsRequest()
    {
        ReklamStart reklamStart = ReklamStart.Instance;
        string gameId = string.Empty;
#if UNITY_IOS
        gameId = reklamStart.unity_video_ios;
#else
        gameId = reklamStart.unity_video_adroid;
#endif
        Advertisement.Initialize(gameId, true);
    }
    void ParaKaydet(float para)
    {
        // A missing "para" key reads as 0.
        float kaydedilenPara = PlayerPrefs.GetFloat("para") + para;
        PlayerPrefs.SetFloat("para", kaydedilenPara);
        if (GameMen.GetComponent<GameManagerButons>().kazandimi == true)
        {
            // The label text has to parse as a number, or float.Parse throws.
            float topPara = float.Parse(ToplamPara.GetComponent<TextMeshProUGUI>().text);
            float toplamayaEklenenPara = para + topPara;
            ToplamPara.GetComponent<TextMeshProUGUI>().text = toplamayaEklenenPara.ToString();
        }
        else
        {
            float topPara = float.Parse(ToplamParaGameOver.GetComponent<TextMeshProUGUI>().text);
            float toplamayaEklenenPara = para + topPara;
            ToplamParaGameOver.GetComponent<TextMeshProUGUI>().text = toplamayaEklenenPara.ToString();
        }
    }
    void VideoVar ()
    {
        if (GameMen.GetComponent<GameManagerButons>().kazandimi == true)
        {
            videoAktif.SetActive(true);
            videoAktifGameOver.SetActive(false);
        }
        else
        {
              videoAktifGameOver.SetActive(true);
            videoAktif.SetActive(false);
        }

    }
    void VideoYok()
    {
        if(GameMen.GetComponent<GameManagerButons>().kazandimi == true)
        {
            videoAktif.SetActive(false);
            videoAktifGameOver.SetActive(false);
        }
        else
        {
            videoAktifGameOver.SetActive(false);
            videoAktif.SetActive(false);
        }
    }  
}
