/// <summary>
/// State of the current rhythm-game round, plus the sound and vibration settings.
/// </summary>
public static class GameValue
{
    public static bool isSoundOn = true;
    public static bool isVibrateOn = true;

    public static int Score;
    public static int PerfectCombo;
    public static int TotalBonusCombo;
    public static int MaxCrazyScore;

    // Hits per rating in the round.
    public static int Perfect;
    public static int Excellent;
    public static int Great;
    public static int Cool;
    public static int Ok;

    /// <summary>
    /// Seconds of fast beat generation left in a duel.
    /// </summary>
    public static float VelocityTime;

    // Local y of the rating area's top and bottom lines and the middle between them.
    public static float PosTop;
    public static float PosBot;
    public static float Center;

    /// <summary>
    /// Clears the round state before a new round; settings and the rating-area layout stay.
    /// </summary>
    public static void Reset()
    {
        Score = 0;
        PerfectCombo = 0;
        TotalBonusCombo = 0;
        MaxCrazyScore = 0;
        Perfect = 0;
        Excellent = 0;
        Great = 0;
        Cool = 0;
        Ok = 0;
        VelocityTime = 0f;
    }
}
