// Stand-in for DOTween: the Transform shortcuts the code calls (moves, scale, rotations, shake) and
// DOKill. Each shortcut's target is the Transform, so DOKill / DOTween.Kill on it stops them.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's move shortcuts also take an optional snapping argument that rounds the values
        /// to integers; the move shortcuts of this stub have none.
        /// </summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Float(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = y;
                target.position = p;
            }, endValue, duration));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Vector3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Float(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, duration));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Float(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenDriver.Add(TweenValues.Vector3(target, () => target.localScale, v => target.localScale = v, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return TweenDriver.Add(new RotateTweener(target, false, endValue, duration, mode));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return TweenDriver.Add(new RotateTweener(target, true, endValue, duration, mode));
        }

        /// <summary>
        /// This stub shakes the world position, while DOTween's DOShakePosition shakes the
        /// Transform's localPosition, which differs under a moved, turned or scaled parent.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return TweenDriver.Add(new ShakeTweener(target, duration, strength, vibrato, randomness, snapping, fadeOut));
        }

        // Kills the tweens whose target is this component; complete sends them to their end first.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
