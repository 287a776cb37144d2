// Stand-in for DOTween: the DOTween and DOVirtual entry points the code calls, and the tween
// driver: a hidden "[DOTween]" object (DontDestroyOnLoad) whose Update steps every live tween on
// game time. The driver is made again when a tween is created after it was destroyed (a new run of
// the player); tweens left from before are then dropped.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Float(null, getter, setter, endValue, duration));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Vector2(null, getter, setter, endValue, duration));
        }

        // Kills the live tweens of this target; complete sends them to their end first.
        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenDriver.KillTarget(targetOrId, complete);
        }
    }

    public static class DOVirtual
    {
        // Calls back after delay seconds (each loop, when looped); by default on unscaled time.
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return TweenDriver.Add(new DelayedCallTween(delay, callback, ignoreTimeScale));
        }
    }

    internal static class TweenDriver
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _driver;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (_driver == null)
            {
                foreach (Tween old in _tweens)
                {
                    old.active = false;
                }
                _tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                _driver = go.AddComponent<DOTweenComponent>();
            }
            _tweens.Add(tween);
            return tween;
        }

        internal static int KillTarget(object target, bool complete)
        {
            if (target == null)
            {
                return 0;
            }
            int killed = 0;
            foreach (Tween t in _tweens.ToArray())
            {
                if (t.active && ReferenceEquals(t.target, target))
                {
                    t.Kill(complete);
                    killed++;
                }
            }
            return killed;
        }

        // Tweens created during this step start moving on the next one.
        internal static void Step()
        {
            foreach (Tween t in _tweens.ToArray())
            {
                t.Update(Time.deltaTime, Time.unscaledDeltaTime);
            }
            _tweens.RemoveAll(t => !t.active);
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            TweenDriver.Step();
        }
    }

    // Value tweeners for the value types the shortcuts move.
    internal static class TweenValues
    {
        internal static Tweener Float(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(target, getter, setter, endValue, duration, Mathf.LerpUnclamped, (a, b) => a + b);
        }

        internal static Tweener Vector2(object target, DOGetter<UnityEngine.Vector2> getter, DOSetter<UnityEngine.Vector2> setter, UnityEngine.Vector2 endValue, float duration)
        {
            return new ValueTweener<UnityEngine.Vector2>(target, getter, setter, endValue, duration, UnityEngine.Vector2.LerpUnclamped, (a, b) => a + b);
        }

        internal static Tweener Vector3(object target, DOGetter<UnityEngine.Vector3> getter, DOSetter<UnityEngine.Vector3> setter, UnityEngine.Vector3 endValue, float duration)
        {
            return new ValueTweener<UnityEngine.Vector3>(target, getter, setter, endValue, duration, UnityEngine.Vector3.LerpUnclamped, (a, b) => a + b);
        }

        internal static Tweener Color(object target, DOGetter<UnityEngine.Color> getter, DOSetter<UnityEngine.Color> setter, UnityEngine.Color endValue, float duration)
        {
            return new ValueTweener<UnityEngine.Color>(target, getter, setter, endValue, duration, UnityEngine.Color.LerpUnclamped, (a, b) => a + b);
        }
    }
}
