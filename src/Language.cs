/// <summary>
/// Lists five languages, numbered 0 to 4 in declaration order.
/// </summary>
public enum Language
{
    English,
    Vietnamese,
    Japanese,
    Chinese,
    Korean
}
