using System;
using System.Collections;
using UnityEngine;

public static class GameUtils
{
    /// <summary>
    /// False once the object is destroyed (Unity's == null), e.g. when a reply arrives after its
    /// view has gone.
    /// </summary>
    public static bool IsAlive(UnityEngine.Object obj)
    {
        return obj != null;
    }

    /// <summary>
    /// Runs action on owner's coroutines after delay seconds; a delay of 0 still waits one frame.
    /// </summary>
    public static void RunDelay(MonoBehaviour owner, Action action, float delay)
    {
        owner.StartCoroutine(Delay(action, delay));
    }

    private static IEnumerator Delay(Action action, float delay)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        else
        {
            yield return null;
        }
        action();
    }
}
