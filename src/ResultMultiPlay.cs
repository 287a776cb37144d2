/// <summary>
/// Parsed by name from the server's match data.
/// </summary>
public enum ResultMultiPlay
{
    WIN,
    DRAW,
    LOSE
}
