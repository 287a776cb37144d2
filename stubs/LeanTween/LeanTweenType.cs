// Stand-in for LeanTween: LeanTweenType, the eases and loop types the code names (linear is the
// default ease; once is the default loop type).
public enum LeanTweenType
{
    linear,
    easeOutQuad,
    easeInSine,
    easeOutSine,
    easeOutCubic,
    easeInBack,
    easeOutBack,
    once,
    clamp,
    pingPong
}
