// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api.InterstitialAd): loads on a
// later frame; a shown ad raises opening and then closed on a later frame.
using System;
using StandIns;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string _adUnitId;
        private readonly AdLifeCycle _ad = new AdLifeCycle(MobileAds.CallbackReceiver, "InterstitialAd");

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// Failing to load and leaving the app are never raised in this stub, unlike the plugin.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request)
        {
            Debug.Log("InterstitialAd: loading " + _adUnitId + " (" + request.Describe() + ")");
            _ad.Load(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        }

        public bool IsLoaded()
        {
            return _ad.IsLoaded;
        }

        public void Show()
        {
            _ad.Show(_adUnitId, () =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            _ad.Destroy();
        }
    }
}
