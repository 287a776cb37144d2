// Stand-in for DOTween: the ease curves of the Ease members the code names (DOTween's default ease
// is OutQuad; the Back eases overshoot by 1.70158).
namespace DG.Tweening
{
    internal static class EaseCurves
    {
        private const float Overshoot = 1.70158f;

        // t runs 0..1 over a loop; the result is the share of the way from start to end.
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InBack:
                    return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((Overshoot + 1f) * t + Overshoot) + 1f;
                default:
                    return -t * (t - 2f);
            }
        }
    }
}
