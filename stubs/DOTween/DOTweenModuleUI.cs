// Stand-in for DOTween's UI module: the shortcuts for RectTransform (anchored position), CanvasGroup
// and Graphic (fade, colour), Image (fill amount) and Slider (value) that the code calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        /// <summary>
        /// DOTween's DOAnchorPos, DOAnchorPosX and DOAnchorPosY also take an optional snapping
        /// argument that rounds the values to integers; these stub overloads have none.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Vector2(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Float(target, () => target.anchoredPosition.x, x =>
            {
                Vector2 p = target.anchoredPosition;
                p.x = x;
                target.anchoredPosition = p;
            }, endValue, duration));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Float(target, () => target.anchoredPosition.y, y =>
            {
                Vector2 p = target.anchoredPosition;
                p.y = y;
                target.anchoredPosition = p;
            }, endValue, duration));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Float(target, () => target.alpha, a => target.alpha = a, endValue, duration));
        }

        // Moves the alpha of the graphic's colour only.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Float(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Color(target, () => target.color, c => target.color = c, endValue, duration));
        }

        // The end value is kept inside 0..1, as in DOTween.
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Float(target, () => target.fillAmount, f => target.fillAmount = f, Mathf.Clamp01(endValue), duration));
        }

        /// <summary>
        /// DOTween's DOValue also takes an optional snapping argument; this stub has none.
        /// </summary>
        public static Tweener DOValue(this Slider target, float endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Float(target, () => target.value, v => target.value = v, endValue, duration));
        }
    }
}
