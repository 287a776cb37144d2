// Stand-in for the InMobi Unity plugin (InMobiAds.Api): the SDK set-up, banner, interstitial and
// rewarded video ads. Ads load on a later frame; a shown ad is watched to its end, so on a later
// frame a rewarded one reports its reward and then each is dismissed.
using System;
using System.Collections.Generic;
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
        private bool _destroyed;

        public BannerAd(string placementId, int width, int height, int position)
        {
            _placementId = placementId;
            Debug.Log("InMobi BannerAd: " + placementId + " " + width + "x" + height + " at position " + position);
        }

        public event EventHandler<EventArgs> OnAdLoadSucceeded;
        public event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;

        public void LoadAd()
        {
            InMobiCallbackPump.Post(() =>
            {
                if (!_destroyed && OnAdLoadSucceeded != null)
                {
                    OnAdLoadSucceeded(this, EventArgs.Empty);
                }
            });
        }

        public void DestroyAd()
        {
            _destroyed = true;
            Debug.Log("InMobi BannerAd: destroyed " + _placementId);
        }
    }

    public class InterstitialAd
    {
        private readonly string _placementId;
        private bool _ready;

        public InterstitialAd(string placementId)
        {
            _placementId = placementId;
        }

        public event EventHandler<EventArgs> OnAdLoadSucceeded;
        public event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;
        public event EventHandler<EventArgs> OnAdDismissed;

        public void LoadAd()
        {
            InMobiCallbackPump.Post(() =>
            {
                _ready = true;
                if (OnAdLoadSucceeded != null)
                {
                    OnAdLoadSucceeded(this, EventArgs.Empty);
                }
            });
        }

        public bool isReady()
        {
            return _ready;
        }

        public void Show()
        {
            if (!_ready)
            {
                Debug.Log("InMobi InterstitialAd: not ready, nothing shown");
                return;
            }
            _ready = false;
            Debug.Log("InMobi InterstitialAd: showing " + _placementId);
            InMobiCallbackPump.Post(() =>
            {
                if (OnAdDismissed != null)
                {
                    OnAdDismissed(this, EventArgs.Empty);
                }
            });
        }
    }

    public class RewardedVideoAd
    {
        private readonly string _placementId;
        private bool _ready;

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
            InMobiCallbackPump.Post(() =>
            {
                _ready = true;
                if (OnAdLoadSucceeded != null)
                {
                    OnAdLoadSucceeded(this, EventArgs.Empty);
                }
            });
        }

        public bool isReady()
        {
            return _ready;
        }

        public void Show()
        {
            if (!_ready)
            {
                Debug.Log("InMobi RewardedVideoAd: not ready, nothing shown");
                return;
            }
            _ready = false;
            Debug.Log("InMobi RewardedVideoAd: showing " + _placementId);
            InMobiCallbackPump.Post(() =>
            {
                // The reward is configured on the ad network; with none here, one unit is given.
                if (OnAdRewardActionCompleted != null)
                {
                    Dictionary<string, string> rewards = new Dictionary<string, string> { { "reward", "1" } };
                    OnAdRewardActionCompleted(this, new AdRewardActionCompletedEventArgs { Rewards = rewards });
                }
                if (OnAdDismissed != null)
                {
                    OnAdDismissed(this, EventArgs.Empty);
                }
            });
        }
    }
}
