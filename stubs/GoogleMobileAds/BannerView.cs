// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api.BannerView): a banner that
// loads on a later frame and is shown or hidden; nothing is drawn.
using System;
using StandIns;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string _adUnitId;
        private readonly AdLifeCycle _ad = new AdLifeCycle(MobileAds.CallbackReceiver, "BannerView");

        public BannerView(string adUnitId, AdSize adSize, int x, int y)
        {
            _adUnitId = adUnitId;
            Debug.Log("BannerView: " + adUnitId + " " + adSize + " at (" + x + ", " + y + ")");
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// Failing to load, opening, closing and leaving the app are never raised in this stub,
        /// unlike the plugin, which raises each as the ad does so.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request)
        {
            Debug.Log("BannerView: loading " + _adUnitId + " (" + request.Describe() + ")");
            _ad.Load(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        }

        public void Show()
        {
            Debug.Log("BannerView: show " + _adUnitId);
        }

        public void Hide()
        {
            Debug.Log("BannerView: hide " + _adUnitId);
        }

        public void Destroy()
        {
            _ad.Destroy();
            Debug.Log("BannerView: destroyed " + _adUnitId);
        }
    }
}
