/// <summary>
/// Mission stage; the challenge id is its int plus one.
/// </summary>
public enum EnumMission
{
    Mission_1,
    Mission_2,
    Mission_3,
    Mission_4,
    Mission_5
}
