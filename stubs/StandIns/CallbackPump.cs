// The stand-ins' shared callback pump: an SDK stand-in's callbacks run on a later frame, on the main
// thread, as the native side delivers them through its hidden receiver object (one persistent
// object an SDK, named as the SDK names it), or through a handler component on an object of the
// program (Audience Network), whose callbacks end with that object. A callback's exception is
// logged and the others still run.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIns
{
    public sealed class CallbackPump : MonoBehaviour
    {
        private static readonly Dictionary<string, CallbackPump> Receivers = new Dictionary<string, CallbackPump>();

        private readonly List<KeyValuePair<int, Action>> _pending = new List<KeyValuePair<int, Action>>();
        private string _receiver;

        // Runs the callback on the SDK's receiver object, made when first needed.
        public static void Post(string receiver, Action callback)
        {
            CallbackPump pump;
            if (!Receivers.TryGetValue(receiver, out pump) || pump == null)
            {
                GameObject holder = new GameObject(receiver);
                DontDestroyOnLoad(holder);
                pump = holder.AddComponent<CallbackPump>();
                pump._receiver = receiver;
                Receivers[receiver] = pump;
            }
            pump.Add(callback);
        }

        // The pump on the given object, added when it has none.
        public static CallbackPump On(GameObject gameObject)
        {
            CallbackPump pump = gameObject.GetComponent<CallbackPump>();
            if (pump == null)
            {
                pump = gameObject.AddComponent<CallbackPump>();
            }
            return pump;
        }

        public void Add(Action callback)
        {
            _pending.Add(new KeyValuePair<int, Action>(Time.frameCount, callback));
        }

        private void Update()
        {
            // Only what was posted before this frame runs now.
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
            foreach (Action callback in due)
            {
                try
                {
                    callback();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private void OnDestroy()
        {
            _pending.Clear();
            CallbackPump registered;
            if (_receiver != null && Receivers.TryGetValue(_receiver, out registered) && ReferenceEquals(registered, this))
            {
                Receivers.Remove(_receiver);
            }
        }
    }
}
