// Stand-in for LeanTween: LTDescr, one tween and its chained settings (ease, loops, on-complete).
// It waits out its delay, then reads its start value, moves the value by its ease over game time,
// loops (clamp restarts, pingPong goes back and forth; a loop type without a count loops forever)
// and calls its on-complete action once it ends.
using System;
using UnityEngine;

public class LTDescr
{
    // Seconds to wait before the tween starts; may be set until it starts.
    public float delay;
    public LeanTweenType loopType = LeanTweenType.once;

    private readonly GameObject _gameObject;
    private readonly float _time;
    private readonly Func<Action<float>> _start;
    private Action<float> _apply;
    private LeanTweenType _ease = LeanTweenType.linear;
    private int _loopCount;
    private Action _onComplete;
    private float _passed;
    private bool _backward;

    internal bool Alive = true;
    internal bool Paused;

    // start reads the start value when the delay is over and returns what sets the value at an
    // eased share of the way.
    internal LTDescr(GameObject gameObject, float time, Func<Action<float>> start)
    {
        _gameObject = gameObject;
        _time = time;
        _start = start;
    }

    internal GameObject Target
    {
        get { return _gameObject; }
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        _onComplete = onComplete;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        _ease = easeType;
        return this;
    }

    public LTDescr setEaseOutCubic()
    {
        return setEase(LeanTweenType.easeOutCubic);
    }

    public LTDescr setEaseInBack()
    {
        return setEase(LeanTweenType.easeInBack);
    }

    public LTDescr setEaseOutBack()
    {
        return setEase(LeanTweenType.easeOutBack);
    }

    public LTDescr setEaseOutSine()
    {
        return setEase(LeanTweenType.easeOutSine);
    }

    public LTDescr setEaseInSine()
    {
        return setEase(LeanTweenType.easeInSine);
    }

    public LTDescr setLoopClamp()
    {
        loopType = LeanTweenType.clamp;
        if (_loopCount == 0)
        {
            _loopCount = -1;
        }
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        loopType = LeanTweenType.pingPong;
        if (_loopCount == 0)
        {
            _loopCount = -1;
        }
        return this;
    }

    // One frame of the tween; false once it has ended (or its object is gone).
    internal bool Update(float dt)
    {
        if (!Alive)
        {
            return false;
        }
        if (_gameObject == null)
        {
            Alive = false;
            return false;
        }
        if (Paused)
        {
            return true;
        }
        if (_apply == null)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return true;
            }
            dt = -delay;
            delay = 0f;
            _apply = _start();
        }
        _passed += dt;
        bool finished = false;
        while (_passed >= _time)
        {
            if (loopType == LeanTweenType.once || _loopCount == 1 || _time <= 0f)
            {
                _passed = _time;
                finished = true;
                break;
            }
            if (_loopCount > 1)
            {
                _loopCount--;
            }
            _passed -= _time;
            if (loopType == LeanTweenType.pingPong)
            {
                _backward = !_backward;
            }
        }
        float ratio = _time > 0f ? _passed / _time : 1f;
        if (_backward)
        {
            ratio = 1f - ratio;
        }
        _apply(Ease(_ease, ratio));
        if (finished)
        {
            Alive = false;
            if (_onComplete != null)
            {
                try
                {
                    _onComplete();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
        return Alive;
    }

    private static float Ease(LeanTweenType ease, float t)
    {
        const float s = 1.70158f;
        switch (ease)
        {
            case LeanTweenType.easeOutQuad:
                return -t * (t - 2f);
            case LeanTweenType.easeInSine:
                return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case LeanTweenType.easeOutSine:
                return Mathf.Sin(t * Mathf.PI / 2f);
            case LeanTweenType.easeOutCubic:
                t -= 1f;
                return t * t * t + 1f;
            case LeanTweenType.easeInBack:
                return t * t * ((s + 1f) * t - s);
            case LeanTweenType.easeOutBack:
                t -= 1f;
                return t * t * ((s + 1f) * t + s) + 1f;
            default:
                return t;
        }
    }
}
