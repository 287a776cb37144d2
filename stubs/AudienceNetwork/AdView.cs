// Stand-in for the Facebook Audience Network SDK (AudienceNetwork.AdView): a banner that loads on
// a later frame and, when shown, logs its impression; nothing is drawn. As in the SDK, callbacks
// reach only an ad registered on a GameObject, and AdSize and the delegates come from
// src/AudienceNetwork/AdDefinitions.cs.
using System;
using StandIns;
using UnityEngine;

namespace AudienceNetwork
{
    public sealed class AdView : IDisposable
    {
        private readonly string _placementId;
        private readonly AdSize _size;
        private CallbackPump _handler;
        private bool _loaded;
        private bool _disposed;

        public AdView(string placementId, AdSize size)
        {
            _placementId = placementId;
            _size = size;
        }

        public FBAdViewBridgeCallback AdViewDidLoad { get; set; }

        /// <summary>
        /// This stub never calls AdViewDidFailWithError or AdViewDidClick, because every load
        /// succeeds and nothing can be clicked, unlike the SDK, which fires them when a load fails
        /// or the banner is clicked.
        /// </summary>
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError { get; set; }

        public FBAdViewBridgeCallback AdViewWillLogImpression { get; set; }

        public FBAdViewBridgeCallback AdViewDidClick { get; set; }

        public void Register(GameObject gameObject)
        {
            _handler = CallbackPump.On(gameObject);
        }

        public void LoadAd()
        {
            Debug.Log("AdView: loading " + _placementId + " " + _size);
            Dispatch(() =>
            {
                _loaded = true;
                if (AdViewDidLoad != null)
                {
                    AdViewDidLoad();
                }
            });
        }

        public bool Show(double y)
        {
            if (!_loaded || _disposed)
            {
                return false;
            }
            Debug.Log("AdView: showing " + _placementId + " at y " + y);
            Dispatch(() =>
            {
                if (AdViewWillLogImpression != null)
                {
                    AdViewWillLogImpression();
                }
            });
            return true;
        }

        public void Dispose()
        {
            _disposed = true;
            _loaded = false;
            _handler = null;
        }

        private void Dispatch(Action action)
        {
            if (!_disposed && _handler != null)
            {
                _handler.Add(() =>
                {
                    if (!_disposed)
                    {
                        action();
                    }
                });
            }
        }

        public static implicit operator bool(AdView obj)
        {
            return !ReferenceEquals(obj, null);
        }
    }
}
