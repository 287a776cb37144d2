/// <summary>
/// Holds one round's result: draw or win flag, both scores, round-three start.
/// </summary>
public class InfoRound
{
    public bool drawRound;
    public bool meWinRound;
    public int scoreMe;
    public int scoreOpponent;
    public bool round3Start;
}
