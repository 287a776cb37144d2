/// <summary>
/// Background walks the values 0..4.
/// </summary>
public enum BackgroundDecorateShape
{
    TRIANGLE,
    SQUARE,
    CIRCLE,
    X,
    HEART
}
