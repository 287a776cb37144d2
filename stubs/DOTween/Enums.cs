// Stand-in for DOTween: the enums the code names (Ease, LoopType, RotateMode).
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InBack,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        // Shortest way to the end angles, never more than 180 degrees an axis.
        Fast,
        // Straight from the start angles to the end angles, so a turn can go past 360.
        FastBeyond360,
        // The end value is added on the local axes to the rotation at the start.
        LocalAxisAdd
    }
}
