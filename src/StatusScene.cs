/// <summary>
/// The bottom tab of the older game: single, online challenge, quick match.
/// </summary>
public enum StatusScene
{
    Single,
    Mul,
    Quick
}
