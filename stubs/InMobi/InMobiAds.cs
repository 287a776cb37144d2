// Stand-in for the InMobi Unity plugin (InMobiAds.Api): the SDK set-up, banner, interstitial and
// rewarded video ads. Ads load on a later frame; a shown ad is watched to its end, so on a later
// frame a rewarded one reports its reward and then each is dismissed.
using System;
using System.Collections.Generic;
using StandIns;
using UnityEngine;

namespace InMobiAds.Api
{
    public class AdLoadFailedEventArgs : EventArgs
    {
        public string Error { get; set; }
    }

    public class AdRewardActionCompletedEventArgs : EventArgs
    {
        public Dictionary<string, string> Rewards { get; set; }
    }

    public class InMobiPlugin
    {
        // The plugin's receiver object, through which its callbacks come.
        internal const string CallbackReceiver = "InMobiPluginReceiver";

        public InMobiPlugin(string accountId)
        {
            Debug.Log("InMobi: initialized for account " + accountId);
        }

        public void SetAge(int age)
        {
            Debug.Log("InMobi: age " + age);
        }

        public void SetLanguage(string language)
        {
            Debug.Log("InMobi: language " + language);
        }
    }

    public class BannerAd
    {
        private readonly string _placementId;
        private readonly AdLifeCycle _ad = new AdLifeCycle(InMobiPlugin.CallbackReceiver, "InMobi BannerAd");

        public BannerAd(string placementId, int width, int height, int position)
        {
            _placementId = placementId;
            Debug.Log("InMobi BannerAd: " + placementId + " " + width + "x" + height + " at position " + position);
        }

        public event EventHandler<EventArgs> OnAdLoadSucceeded;
        /// <summary>
        /// In this stub a failed load is never raised, for any of these ads; the plugin raises it
        /// when an ad fails to load.
        /// </summary>
        public event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;

        public void LoadAd()
        {
            _ad.Load(() => OnAdLoadSucceeded?.Invoke(this, EventArgs.Empty));
        }

        public void DestroyAd()
        {
            _ad.Destroy();
            Debug.Log("InMobi BannerAd: destroyed " + _placementId);
        }
    }

    public class InterstitialAd
    {
        private readonly string _placementId;
        private readonly AdLifeCycle _ad = new AdLifeCycle(InMobiPlugin.CallbackReceiver, "InMobi InterstitialAd");

        public InterstitialAd(string placementId)
        {
            _placementId = placementId;
        }

        public event EventHandler<EventArgs> OnAdLoadSucceeded;
        public event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;
        public event EventHandler<EventArgs> OnAdDismissed;

        public void LoadAd()
        {
            _ad.Load(() => OnAdLoadSucceeded?.Invoke(this, EventArgs.Empty));
        }

        public bool isReady()
        {
            return _ad.IsLoaded;
        }

        public void Show()
        {
            _ad.Show(_placementId, () => OnAdDismissed?.Invoke(this, EventArgs.Empty));
        }
    }

    public class RewardedVideoAd
    {
        private readonly string _placementId;
        private readonly AdLifeCycle _ad = new AdLifeCycle(InMobiPlugin.CallbackReceiver, "InMobi RewardedVideoAd");

        public RewardedVideoAd(string placementId)
        {
            _placementId = placementId;
        }

        public event EventHandler<EventArgs> OnAdLoadSucceeded;
        public event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;
        public event EventHandler<EventArgs> OnAdDismissed;
        public event EventHandler<AdRewardActionCompletedEventArgs> OnAdRewardActionCompleted;

        public void LoadAd()
        {
            _ad.Load(() => OnAdLoadSucceeded?.Invoke(this, EventArgs.Empty));
        }

        public bool isReady()
        {
            return _ad.IsLoaded;
        }

        public void Show()
        {
            _ad.Show(_placementId, () =>
            {
                // The reward is configured on the ad network; with none here, one unit is given.
                Dictionary<string, string> rewards = new Dictionary<string, string> { { "reward", "1" } };
                OnAdRewardActionCompleted?.Invoke(this, new AdRewardActionCompletedEventArgs { Rewards = rewards });
                OnAdDismissed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
