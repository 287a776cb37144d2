// Stand-in for DOTween: Tween and Tweener. A tween waits out its delay, reads its start value when
// it starts, moves the value by its ease over game time, loops (Restart or Yoyo, -1 = forever) and
// fires OnUpdate, then OnStepComplete at each loop's end, then OnComplete, and is killed once
// complete. A tween whose target object is destroyed, or whose value can no longer be set, is
// killed without callbacks, and one whose callback throws is killed, as in DOTween's safe mode.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal bool isRelative;
        internal bool ignoreTimeScale;
        internal TweenCallback onUpdate;
        internal TweenCallback onStepComplete;
        internal TweenCallback onComplete;
        private float _delayElapsed;
        private int _completedLoops;
        private bool _isComplete;

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = Mathf.Max(0f, duration);
            active = true;
        }

        // False once the tween is killed (it completed, was killed, or its target is gone).
        public bool active { get; internal set; }

        // True once the delay is over and the tween has started.
        public bool playedOnce { get; private set; }

        // Time position inside the current loop (0..duration).
        public float position { get; private set; }

        // Reads the start value (and works out the end value) when the tween starts.
        internal abstract void Startup();

        // Sets the value at this share of the way from start to end (eased; may overshoot).
        internal abstract void Apply(float share);

        public void Kill(bool complete = false)
        {
            if (!active)
            {
                return;
            }
            if (complete)
            {
                Complete();
            }
            active = false;
        }

        // Sends the tween to its end and fires its callbacks; no effect on infinite loops.
        public void Complete()
        {
            if (!active || _isComplete || loops < 0)
            {
                return;
            }
            if (!playedOnce && !Start())
            {
                return;
            }
            int steps = loops - _completedLoops;
            _completedLoops = loops;
            position = duration;
            _isComplete = true;
            Settle(steps);
        }

        public bool IsComplete()
        {
            return _isComplete;
        }

        public int CompletedLoops()
        {
            return _completedLoops;
        }

        // One frame of the tween, called by the tween driver.
        internal void Update(float scaledDelta, float unscaledDelta)
        {
            if (!active)
            {
                return;
            }
            if (target is UnityEngine.Object unityTarget && unityTarget == null)
            {
                active = false;
                return;
            }
            float dt = ignoreTimeScale ? unscaledDelta : scaledDelta;
            if (!playedOnce)
            {
                _delayElapsed += dt;
                if (_delayElapsed < delay)
                {
                    return;
                }
                dt = _delayElapsed - delay;
                if (!Start())
                {
                    return;
                }
            }
            position += dt;
            int steps = 0;
            while (position >= duration)
            {
                _completedLoops++;
                steps++;
                if (loops >= 0 && _completedLoops >= loops)
                {
                    position = duration;
                    _isComplete = true;
                    break;
                }
                if (duration <= 0f)
                {
                    // A zero-length loop repeats once a frame.
                    position = 0f;
                    break;
                }
                position -= duration;
            }
            Settle(steps);
        }

        private bool Start()
        {
            playedOnce = true;
            try
            {
                Startup();
                return true;
            }
            catch (Exception e)
            {
                SafeKill(e);
                return false;
            }
        }

        // Sets the value for the current position and fires the callbacks due.
        private void Settle(int steps)
        {
            int loopIndex = _isComplete ? _completedLoops - 1 : _completedLoops;
            float t = duration > 0f ? position / duration : 1f;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
            {
                t = 1f - t;
            }
            try
            {
                Apply(EaseCurves.Evaluate(easeType, t));
            }
            catch (Exception e)
            {
                SafeKill(e);
                return;
            }
            Call(onUpdate);
            for (int i = 0; i < steps && active; i++)
            {
                Call(onStepComplete);
            }
            if (_isComplete && active)
            {
                Call(onComplete);
                active = false;
            }
        }

        private void SafeKill(Exception e)
        {
            active = false;
            Debug.LogWarning("DOTween safe mode: a tween failed and was killed (" + e.Message + ")");
        }

        private void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                SafeKill(e);
            }
        }
    }

    // A tween that moves a value (DOTween's shortcuts and DOTween.To give these).
    public abstract class Tweener : Tween
    {
        internal Tweener(object target, float duration) : base(target, duration)
        {
        }
    }

    // A value read by a getter and written by a setter, moved from its start to the end value.
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Core.DOGetter<T> _getter;
        private readonly Core.DOSetter<T> _setter;
        private readonly T _endValue;
        private readonly Func<T, T, float, T> _lerp;
        private readonly Func<T, T, T> _add;
        private T _from;
        private T _to;

        internal ValueTweener(object target, Core.DOGetter<T> getter, Core.DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
            : base(target, duration)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _lerp = lerp;
            _add = add;
        }

        internal override void Startup()
        {
            _from = _getter();
            _to = isRelative ? _add(_from, _endValue) : _endValue;
        }

        internal override void Apply(float share)
        {
            _setter(_lerp(_from, _to, share));
        }
    }

    // DORotate / DOLocalRotate.
    internal sealed class RotateTweener : Tweener
    {
        private readonly Transform _transform;
        private readonly bool _local;
        private readonly Vector3 _endValue;
        private readonly RotateMode _mode;
        private Quaternion _startRotation;
        private Vector3 _from;
        private Vector3 _to;

        internal RotateTweener(Transform transform, bool local, Vector3 endValue, float duration, RotateMode mode)
            : base(transform, duration)
        {
            _transform = transform;
            _local = local;
            _endValue = endValue;
            _mode = mode;
        }

        internal override void Startup()
        {
            _startRotation = _local ? _transform.localRotation : _transform.rotation;
            _from = _startRotation.eulerAngles;
            if (isRelative)
            {
                _to = _from + _endValue;
            }
            else if (_mode == RotateMode.Fast)
            {
                _to = _from + new Vector3(ShortestTurn(_endValue.x - _from.x), ShortestTurn(_endValue.y - _from.y), ShortestTurn(_endValue.z - _from.z));
            }
            else
            {
                _to = _endValue;
            }
        }

        internal override void Apply(float share)
        {
            Quaternion rotation;
            if (_mode == RotateMode.LocalAxisAdd)
            {
                rotation = _startRotation * Quaternion.Euler(_endValue * share);
            }
            else
            {
                rotation = Quaternion.Euler(Vector3.LerpUnclamped(_from, _to, share));
            }
            if (_local)
            {
                _transform.localRotation = rotation;
            }
            else
            {
                _transform.rotation = rotation;
            }
        }

        private static float ShortestTurn(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f)
            {
                degrees -= 360f;
            }
            else if (degrees < -180f)
            {
                degrees += 360f;
            }
            return degrees;
        }
    }

    // DOShakePosition: the position jumps between random points around the start (vibrato points a
    // second, angles spread by randomness, shrinking when fadeOut) and ends back at the start.
    internal sealed class ShakeTweener : Tweener
    {
        private readonly Transform _transform;
        private readonly float _strength;
        private readonly int _vibrato;
        private readonly float _randomness;
        private readonly bool _snapping;
        private readonly bool _fadeOut;
        private Vector3[] _points;

        internal ShakeTweener(Transform transform, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
            : base(transform, duration)
        {
            _transform = transform;
            _strength = strength;
            _vibrato = vibrato;
            _randomness = randomness;
            _snapping = snapping;
            _fadeOut = fadeOut;
        }

        internal override void Startup()
        {
            Vector3 start = _transform.position;
            int count = Mathf.Max(2, (int)(_vibrato * duration));
            _points = new Vector3[count + 1];
            _points[0] = start;
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 1; i < count; i++)
            {
                if (i > 1)
                {
                    angle = angle - 180f + UnityEngine.Random.Range(-_randomness, _randomness);
                }
                float strength = _fadeOut ? _strength * (count - i) / count : _strength;
                _points[i] = start + Quaternion.Euler(0f, 0f, angle) * new Vector3(strength, 0f, 0f);
            }
            _points[count] = start;
        }

        internal override void Apply(float share)
        {
            float s = Mathf.Clamp01(share) * (_points.Length - 1);
            int i = Mathf.Min((int)s, _points.Length - 2);
            Vector3 p = Vector3.LerpUnclamped(_points[i], _points[i + 1], s - i);
            if (_snapping)
            {
                p = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
            }
            _transform.position = p;
        }
    }

    // DOVirtual.DelayedCall: waits its length, then calls back at the end of each loop.
    internal sealed class DelayedCallTween : Tween
    {
        internal DelayedCallTween(float delay, TweenCallback callback, bool ignoreTimeScale)
            : base(null, delay)
        {
            onStepComplete = callback;
            this.ignoreTimeScale = ignoreTimeScale;
        }

        // A delayed call moves no value: nothing to read at the start or to set.
        internal override void Startup()
        {
        }

        internal override void Apply(float share)
        {
        }
    }

    public static class TweenExtensions
    {
        // DOTween's IsActive: true while the tween exists and has not been killed; safe on null.
        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }
    }
}
