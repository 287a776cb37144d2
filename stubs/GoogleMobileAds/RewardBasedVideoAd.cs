// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api.RewardBasedVideoAd): the
// one rewarded video ad. A load succeeds on a later frame; a shown ad is watched to its end, so
// it raises opening, started, rewarded and closed, in that order, on a later frame.
using System;
using StandIns;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd _instance;

        private readonly AdLifeCycle _ad = new AdLifeCycle(MobileAds.CallbackReceiver, "RewardBasedVideoAd");
        private string _adUnitId;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RewardBasedVideoAd();
                }
                return _instance;
            }
        }

        // A fresh start of the player: a new ad object with no listeners (for the engine host's reset).
        internal static void ResetState()
        {
            _instance = null;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public bool IsLoaded()
        {
            return _ad.IsLoaded;
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            _adUnitId = adUnitId;
            Debug.Log("RewardBasedVideoAd: loading " + adUnitId + " (" + request.Describe() + ")");
            _ad.Load(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        }

        public void Show()
        {
            _ad.Show(_adUnitId, () =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                // The reward is configured on the ad network; with none here, one unit is given.
                OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
