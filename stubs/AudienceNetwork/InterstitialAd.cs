// Stand-in for the Facebook Audience Network SDK (AudienceNetwork.InterstitialAd): loads on a later
// frame; a shown ad logs its impression. Callbacks reach only an ad registered on a GameObject.
using System;
using StandIns;
using UnityEngine;

namespace AudienceNetwork
{
    public sealed class InterstitialAd
    {
        private readonly string _placementId;
        private CallbackPump _handler;
        private bool _loaded;

        public InterstitialAd(string placementId)
        {
            _placementId = placementId;
        }

        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad { get; set; }

        /// <summary>
        /// This stub never calls it, because its loads always succeed; the SDK calls it when a load
        /// fails.
        /// </summary>
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError { get; set; }

        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression { get; set; }

        public FBInterstitialAdBridgeCallback InterstitialAdDidClick { get; set; }

        public void Register(GameObject gameObject)
        {
            _handler = CallbackPump.On(gameObject);
        }

        public void LoadAd()
        {
            Dispatch(() =>
            {
                _loaded = true;
                if (InterstitialAdDidLoad != null)
                {
                    InterstitialAdDidLoad();
                }
            });
        }

        public bool Show()
        {
            if (!_loaded)
            {
                return false;
            }
            _loaded = false;
            Debug.Log("InterstitialAd: showing " + _placementId);
            Dispatch(() =>
            {
                if (InterstitialAdWillLogImpression != null)
                {
                    InterstitialAdWillLogImpression();
                }
            });
            return true;
        }

        private void Dispatch(Action action)
        {
            // Without Register nothing is queued, so this stub never loads and Show keeps
            // returning false; the SDK loads either way.
            if (_handler != null)
            {
                _handler.Add(action);
            }
        }
    }
}
