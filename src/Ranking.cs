/// <summary>
/// Six grades, in declared order from PERFECT as 0 to MISS as 5.
/// </summary>
public enum Ranking
{
    PERFECT,
    EXCELLENT,
    GREAT,
    COOL,
    OK,
    MISS
}
