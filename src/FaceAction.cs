/// <summary>
/// A face gesture. The beat maps (MusicData/Type) store it as its int, 0..5; COUNT means no
/// gesture.
/// </summary>
public enum FaceAction
{
    UP,
    DOWN,
    LEFT,
    RIGHT,
    SMILE,
    OPEN_MOUTH,
    COUNT
}
