// Stand-in for LeanTween: the static tween calls the code makes (moveY, moveLocalX/Y, scale,
// rotate, alpha, alphaCanvas, color, cancel, isTweening, pauseAll/resumeAll). As in LeanTween, the
// class is also the MonoBehaviour that runs the tweens: one lives on a hidden "~LeanTween" object
// (DontDestroyOnLoad) and steps every tween in its Update on game time; it is made again when a
// tween is created after it was destroyed (a new run of the player), and tweens left from before
// are dropped. A tween whose object is destroyed ends without its on-complete action.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> _tweens = new List<LTDescr>();
    private static LeanTween _driver;

    // The anchored y of a UI element.
    public static LTDescr moveY(RectTransform rectTrans, float to, float time)
    {
        return Push(rectTrans.gameObject, time, () =>
        {
            float from = rectTrans.anchoredPosition3D.y;
            return v =>
            {
                Vector3 p = rectTrans.anchoredPosition3D;
                p.y = Mathf.LerpUnclamped(from, to, v);
                rectTrans.anchoredPosition3D = p;
            };
        });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return Push(gameObject, time, () =>
        {
            Transform t = gameObject.transform;
            float from = t.localPosition.x;
            return v =>
            {
                Vector3 p = t.localPosition;
                p.x = Mathf.LerpUnclamped(from, to, v);
                t.localPosition = p;
            };
        });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return Push(gameObject, time, () =>
        {
            Transform t = gameObject.transform;
            float from = t.localPosition.y;
            return v =>
            {
                Vector3 p = t.localPosition;
                p.y = Mathf.LerpUnclamped(from, to, v);
                t.localPosition = p;
            };
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return ScaleTween(gameObject, to, time);
    }

    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
    {
        return ScaleTween(rectTrans.gameObject, to, time);
    }

    // Turns a UI element about its z axis to the angle `to` (degrees).
    public static LTDescr rotate(RectTransform rectTrans, float to, float time)
    {
        return Push(rectTrans.gameObject, time, () =>
        {
            Vector3 angles = rectTrans.localEulerAngles;
            float from = angles.z > 180f ? angles.z - 360f : angles.z;
            return v => rectTrans.localEulerAngles = new Vector3(angles.x, angles.y, Mathf.LerpUnclamped(from, to, v));
        });
    }

    // The alpha of the object's sprite, or else of the UI graphics on it and under it.
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        return AlphaTween(gameObject, to, time);
    }

    public static LTDescr alpha(RectTransform rectTrans, float to, float time)
    {
        return AlphaTween(rectTrans.gameObject, to, time);
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return Push(canvasGroup.gameObject, time, () =>
        {
            float from = canvasGroup.alpha;
            return v => canvasGroup.alpha = Mathf.LerpUnclamped(from, to, v);
        });
    }

    // The colour (alpha included) of the UI graphics on the element and under it.
    public static LTDescr color(RectTransform rectTrans, Color to, float time)
    {
        return Push(rectTrans.gameObject, time, () =>
        {
            Graphic[] graphics = rectTrans.GetComponentsInChildren<Graphic>(true);
            Color from = graphics.Length > 0 ? MainGraphic(rectTrans.gameObject, graphics).color : to;
            return v =>
            {
                Color c = Color.LerpUnclamped(from, to, v);
                foreach (Graphic g in graphics)
                {
                    g.color = c;
                }
            };
        });
    }

    // Stops the object's tweens without calling their on-complete actions.
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in _tweens)
        {
            if (d.Alive && ReferenceEquals(d.Target, gameObject))
            {
                d.Alive = false;
            }
        }
    }

    public static void cancel(RectTransform rectTrans)
    {
        cancel(rectTrans.gameObject);
    }

    public static bool isTweening(GameObject gameObject)
    {
        foreach (LTDescr d in _tweens)
        {
            if (d.Alive && ReferenceEquals(d.Target, gameObject))
            {
                return true;
            }
        }
        return false;
    }

    public static void pauseAll()
    {
        foreach (LTDescr d in _tweens)
        {
            d.Paused = true;
        }
    }

    public static void resumeAll()
    {
        foreach (LTDescr d in _tweens)
        {
            d.Paused = false;
        }
    }

    private static LTDescr ScaleTween(GameObject gameObject, Vector3 to, float time)
    {
        return Push(gameObject, time, () =>
        {
            Transform t = gameObject.transform;
            Vector3 from = t.localScale;
            return v => t.localScale = Vector3.LerpUnclamped(from, to, v);
        });
    }

    private static LTDescr AlphaTween(GameObject gameObject, float to, float time)
    {
        return Push(gameObject, time, () =>
        {
            SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
            if (sprite != null)
            {
                float spriteFrom = sprite.color.a;
                return v =>
                {
                    Color c = sprite.color;
                    c.a = Mathf.LerpUnclamped(spriteFrom, to, v);
                    sprite.color = c;
                };
            }
            Graphic[] graphics = gameObject.GetComponentsInChildren<Graphic>(true);
            float from = graphics.Length > 0 ? MainGraphic(gameObject, graphics).color.a : to;
            return v =>
            {
                float a = Mathf.LerpUnclamped(from, to, v);
                foreach (Graphic g in graphics)
                {
                    Color c = g.color;
                    c.a = a;
                    g.color = c;
                }
            };
        });
    }

    // The graphic on the object itself, or else the first one under it.
    private static Graphic MainGraphic(GameObject gameObject, Graphic[] graphics)
    {
        Graphic own = gameObject.GetComponent<Graphic>();
        return own != null ? own : graphics[0];
    }

    private static LTDescr Push(GameObject gameObject, float time, Func<Action<float>> start)
    {
        if (_driver == null)
        {
            _tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            _driver = go.AddComponent<LeanTween>();
        }
        LTDescr d = new LTDescr(gameObject, time, start);
        _tweens.Add(d);
        return d;
    }

    // Tweens created during this step start moving on the next one.
    private void Update()
    {
        if (_driver != this)
        {
            return;
        }
        foreach (LTDescr d in _tweens.ToArray())
        {
            d.Update(Time.deltaTime);
        }
        _tweens.RemoveAll(d => !d.Alive);
    }
}
