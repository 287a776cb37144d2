// Stand-in for the Facebook Audience Network SDK (AudienceNetwork.RewardedVideoAd): loads on a
// later frame; a shown ad is watched to its end, so it logs its impression, completes and closes.
// Callbacks reach only an ad registered on a GameObject.
using System;
using StandIns;
using UnityEngine;

namespace AudienceNetwork
{
    public sealed class RewardedVideoAd
    {
        private readonly string _placementId;
        private CallbackPump _handler;
        private bool _loaded;

        public RewardedVideoAd(string placementId)
        {
            _placementId = placementId;
        }

        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidLoad { get; set; }

        /// <summary>
        /// This stub never calls it, because its loads always succeed, unlike the SDK.
        /// </summary>
        public FBRewardedVideoAdBridgeErrorCallback RewardedVideoAdDidFailWithError { get; set; }

        public FBRewardedVideoAdBridgeCallback RewardedVideoAdWillLogImpression { get; set; }

        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClick { get; set; }

        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClose { get; set; }

        /// <summary>
        /// This stub calls it on every Show, as if each video were watched to its end; the SDK
        /// calls it only when the viewer finishes the video.
        /// </summary>
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdComplete { get; set; }

        public void Register(GameObject gameObject)
        {
            _handler = CallbackPump.On(gameObject);
        }

        public void LoadAd()
        {
            Dispatch(() =>
            {
                _loaded = true;
                if (RewardedVideoAdDidLoad != null)
                {
                    RewardedVideoAdDidLoad();
                }
            });
        }

        public bool IsValid()
        {
            return _loaded;
        }

        public bool Show()
        {
            if (!IsValid())
            {
                return false;
            }
            _loaded = false;
            Debug.Log("RewardedVideoAd: showing " + _placementId);
            Dispatch(() =>
            {
                if (RewardedVideoAdWillLogImpression != null)
                {
                    RewardedVideoAdWillLogImpression();
                }
                if (RewardedVideoAdComplete != null)
                {
                    RewardedVideoAdComplete();
                }
                if (RewardedVideoAdDidClose != null)
                {
                    RewardedVideoAdDidClose();
                }
            });
            return true;
        }

        private void Dispatch(Action action)
        {
            if (_handler != null)
            {
                _handler.Add(action);
            }
        }
    }
}
