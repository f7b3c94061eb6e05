using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

/// <summary>
/// Persistent singleton that loads and holds AdMob and Unity ad objects in static fields.
/// </summary>
public class ReklamStart : MonoBehaviour
{

    public static ReklamStart Instance = null;
    public static bool VideoVarmi;
    public static bool admobReveded;
    public static int toplamLevelSayisi;

    public string Video_Android;
    public string Video_IOS;

    public string FullScrean_Android;

    public string FullScrean_IOS;

    public string unity_video_adroid;

    public string unity_video_ios;

    public static RewardBasedVideoAd rewardBasedVideo;

    public static RewardBasedVideoAd rewardBasedVideo_2x;

    public static RewardBasedVideoAd rewardBasedVideo_3x;

    public static InterstitialAd interstitial;

    public int FullscreanGosterimSayisi = 2;
    public static int FullScrean_int;

    void Awake()
    {
        // A duplicate from a reloaded scene is destroyed at once so only the first instance
        // survives.
        if (Instance)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    void Start()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        // Handlers are attached once; a failed, closed or rewarded video immediately requests
        // another.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        RequestRewardBasedVideo();
        UnityVideoAdsRequest();
        RequestInterstitial();
    }

    private void RequestInterstitial()
    {
             string adUnitId = string.Empty;
#if UNITY_IOS
             adUnitId = FullScrean_IOS;
#else
             adUnitId = FullScrean_Android;
#endif
             interstitial = new InterstitialAd(adUnitId);
             AdRequest adRequest = new AdRequest.Builder().Build();
            interstitial.LoadAd(adRequest);        
           // After each interstitial closes, a new one is loaded so the next show can succeed.
           interstitial.OnAdClosed += HandleOnAdClosed;
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
     }

    /// <summary>
    /// Returns false without showing anything when no interstitial is loaded yet.
    /// </summary>
    public static bool Fullscrean_show()
    {
        bool gosterildi_mi;
        if (interstitial.IsLoaded())
        {
            gosterildi_mi=true;
            interstitial.Show();  
        }else
        {
            gosterildi_mi=false;
        }
        return gosterildi_mi;
    }
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Only raises a flag; ReklamMenager credits the coins on its next poll.
        admobReveded = true;
        RequestRewardBasedVideo();
    }
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {

    }
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {

        RequestRewardBasedVideo();
    }
    private void RequestRewardBasedVideo()
    {
        string adUnitId = string.Empty;
#if UNITY_IOS
        adUnitId = Video_IOS;
#else
        adUnitId = Video_Android;
#endif
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    private void UnityVideoAdsRequest()
    {
        string video_key = string.Empty;
#if UNITY_IOS
        video_key = unity_video_ios;
#else
        video_key = unity_video_adroid;
#endif
        Advertisement.Initialize(video_key, true);
    }

    void ParaKaydet(float para)
    {
        PlayerPrefs.SetFloat("para", PlayerPrefs.GetFloat("para") + para);
    }

}
