// Stand-in for the Google Mobile Ads service (old plugin API): loads on an ad unit id, events on a later
// frame; a shown ad prints "ad: rewarded video" or "ad: interstitial" on standard output.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// No network is used. A load with any non-empty ad unit id succeeds on the next frame. An
    /// empty id fails a rewarded video on the next frame and leaves an interstitial unloaded with
    /// no event. Show raises its reward and close events on the next frame.
    /// </summary>
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        static RewardBasedVideoAd()
        {
            Host.Resetting += () => instance = null;
        }

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                Host.NextFrame(() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs()));
                return;
            }
            Host.NextFrame(() =>
            {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("ad: rewarded video");
            Host.NextFrame(() => OnAdRewarded?.Invoke(this, new Reward()));
            Host.NextFrame(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                return;
            }
            Host.NextFrame(() => loaded = true);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("ad: interstitial");
            Host.NextFrame(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }
}
