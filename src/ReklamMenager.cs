using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the rewarded-video button state and credits 250 coins after a reward.
/// </summary>
public class ReklamMenager : MonoBehaviour {

    public GameObject videoAktif;
    public GameObject videoPasif;
    public GameObject Para;
    public GameObject GenelPara;
    public GameObject SatisGenelPara;
    GoogleMobileAds.Api.RewardBasedVideoAd admobVideo;
    float detatimeKontrolu;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Ad state is polled about every 0.05 seconds instead of every frame.
        if(detatimeKontrolu>0.05)
        {
            Kontrol();
            detatimeKontrolu=0;	
		    // The static flag is set from the AdMob reward callback, then cleared here so one
		    // reward pays only once.
		    if (ReklamStart.admobReveded)
		    {
			    ReklamStart.admobReveded = false;
			    ParaKaydet(250);
		    }
        }
        detatimeKontrolu+=Time.deltaTime;
	}

     private void Kontrol()
	 {
		// AdMob is preferred; Unity Ads is the fallback when AdMob has nothing loaded.
		if (ReklamStart.rewardBasedVideo.IsLoaded())
		{
			admobVideo = ReklamStart.rewardBasedVideo;
			VideoVar("250");
		}
		else if(Advertisement.IsReady())
		{
			VideoVar("250");
		}
		else
		{
			VideoYok();
		}
	}
   
    public void VideoGoster()
	{	
      	SoundManager.Instance.ButtonSesiCal();
		if (ReklamStart.rewardBasedVideo.IsLoaded())
		{
			ReklamStart.rewardBasedVideo.Show();
		}
		else if(Advertisement.IsReady())
		{
			var options = new ShowOptions { resultCallback = AdCallbackhandler };
            Advertisement.Show(options);
		}
	}
    void AdCallbackhandler (ShowResult result) {
 		switch (result) {
 		  // Only a finished Unity ad pays; every result reinitializes Unity Ads.
 		  case ShowResult.Finished:
 		      Debug.Log ("Ad Finished. Rewarding player...");
              ParaKaydet(250);
              UnityVideoAdsRequest();
 		      break;
 		  case ShowResult.Skipped:
 		      Debug.Log ("Ad skipped. Son, I am dissapointed in you");
              UnityVideoAdsRequest();
 		      break;
 		  case ShowResult.Failed:
 		      Debug.Log ("I swear this has never happened to me before");
              UnityVideoAdsRequest();
		    break;
		}
 	}

	private void UnityVideoAdsRequest()
	 {
		ReklamStart rs = ReklamStart.Instance;
		string rs_unity_ad = string.Empty;
#if UNITY_IOS
        rs_unity_ad=rs.unity_video_ios;
#else
        rs_unity_ad=rs.unity_video_adroid;
#endif
		Advertisement.Initialize(rs_unity_ad, true);
	 }
    void ParaKaydet(float para)
     {
        // Coins live in PlayerPrefs under "para" as a float.
        float gelen_para=PlayerPrefs.GetFloat("para") + para;
        PlayerPrefs.SetFloat("para",gelen_para);
         GenelPara.GetComponent<TextMeshProUGUI>().text=gelen_para.ToString();
         SatisGenelPara.GetComponent<TextMeshProUGUI>().text=gelen_para.ToString();
         // Requires an object named GameMenager carrying ShopMenager.
         GameObject gameMenager = GameObject.Find("GameMenager");
         gameMenager.GetComponent<ShopMenager>().MagazaSatisParaAyarla(gelen_para);
     }
	
    void VideoVar(string para)
	{
        Para.GetComponent<TextMeshProUGUI>().text=para;
		videoAktif.SetActive(true);
		videoPasif.SetActive(false);
	}

	void VideoYok()
	{
		videoAktif.SetActive(false);
		videoPasif.SetActive(true);
	}
}
