using System;
using System.Collections;
using UnityEngine;

namespace CommonUnity
{
    public static class MonoBehaviourExtension
    {
        /// <summary>
        /// Runs action on the owner's coroutines once condition holds, checking every frame.
        /// </summary>
        public static void RunAction(this MonoBehaviour owner, Func<bool> condition, Action action)
        {
            owner.StartCoroutine(WaitThenRun(condition, 0f, action));
        }

        /// <summary>
        /// As above, with delay more seconds after the condition first holds.
        /// </summary>
        public static void RunAction(this MonoBehaviour owner, Func<bool> condition, float delay, Action action)
        {
            owner.StartCoroutine(WaitThenRun(condition, delay, action));
        }

        private static IEnumerator WaitThenRun(Func<bool> condition, float delay, Action action)
        {
            while (!condition())
            {
                yield return null;
            }
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }
            action();
        }
    }
}
