/// <summary>
/// Names four disc colours, valued 0 to 3 in the order listed.
/// </summary>
public enum DiscColor
{
    PINK,
    GREEN,
    BLUE,
    YELLOW
}
