// The stand-ins' shared ad life cycle (Google Mobile Ads, InMobi): an ad loads on a later frame and
// is then ready until it is shown once or destroyed; a shown ad is watched to its end, so what it
// reports runs on a later frame. The callbacks go through the SDK's receiver (CallbackPump).
using System;
using UnityEngine;

namespace StandIns
{
    internal sealed class AdLifeCycle
    {
        private readonly string _receiver;
        private readonly string _kind;
        private bool _loaded;
        private bool _destroyed;

        // receiver: the SDK's callback receiver object; kind: the ad's name in the log.
        internal AdLifeCycle(string receiver, string kind)
        {
            _receiver = receiver;
            _kind = kind;
        }

        internal bool IsLoaded
        {
            get { return _loaded && !_destroyed; }
        }

        // On a later frame the ad is loaded and loaded runs, unless the ad was destroyed by then.
        internal void Load(Action loaded)
        {
            CallbackPump.Post(_receiver, () =>
            {
                if (_destroyed)
                {
                    return;
                }
                _loaded = true;
                loaded();
            });
        }

        // A loaded ad is used up and watched: watched runs on a later frame. Without one nothing is
        // shown.
        internal void Show(string adUnitId, Action watched)
        {
            if (!IsLoaded)
            {
                Debug.Log(_kind + ": no ad loaded, nothing shown");
                return;
            }
            _loaded = false;
            Debug.Log(_kind + ": showing " + adUnitId);
            CallbackPump.Post(_receiver, watched);
        }

        internal void Destroy()
        {
            _destroyed = true;
            _loaded = false;
        }
    }
}
