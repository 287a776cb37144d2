/// <summary>
/// Stored under SaveTag.BG_Type as its int; Background walks the values 0..3.
/// </summary>
public enum BackgroundType
{
    GREEN,
    BLUE,
    RED,
    BROWN
}
