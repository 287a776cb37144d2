// Part of the Facebook Audience Network stand-in: the component an ad registers on a GameObject;
// it runs the ad's callbacks on a later frame, as the SDK's handler does on the main thread.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
    internal sealed class AdHandler : MonoBehaviour
    {
        private readonly List<KeyValuePair<int, Action>> _pending = new List<KeyValuePair<int, Action>>();

        internal static AdHandler On(GameObject gameObject)
        {
            AdHandler handler = gameObject.GetComponent<AdHandler>();
            if (handler == null)
            {
                handler = gameObject.AddComponent<AdHandler>();
            }
            return handler;
        }

        internal void ExecuteOnMainThread(Action action)
        {
            _pending.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        private void Update()
        {
            List<Action> due = new List<Action>();
            for (int i = 0; i < _pending.Count;)
            {
                if (_pending[i].Key < Time.frameCount)
                {
                    due.Add(_pending[i].Value);
                    _pending.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            foreach (Action action in due)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
