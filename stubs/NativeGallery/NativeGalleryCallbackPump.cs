// Part of the NativeGallery plugin stand-in: runs its callbacks on a later frame, as the
// native side does through its hidden receiver object.
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class NativeGalleryCallbackPump : MonoBehaviour
{
    private static NativeGalleryCallbackPump _instance;
    private static readonly List<KeyValuePair<int, Action>> Pending = new List<KeyValuePair<int, Action>>();

    public static void Post(Action callback)
    {
        if (_instance == null)
        {
            GameObject receiver = new GameObject("NGMediaReceiveCallbackAndroid");
            DontDestroyOnLoad(receiver);
            _instance = receiver.AddComponent<NativeGalleryCallbackPump>();
        }
        Pending.Add(new KeyValuePair<int, Action>(Time.frameCount, callback));
    }

    private void Update()
    {
        // Only what was posted before this frame runs now.
        List<Action> due = new List<Action>();
        for (int i = 0; i < Pending.Count;)
        {
            if (Pending[i].Key < Time.frameCount)
            {
                due.Add(Pending[i].Value);
                Pending.RemoveAt(i);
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
        if (_instance == this)
        {
            _instance = null;
            Pending.Clear();
        }
    }
}
