/// <summary>
/// Whom the player challenges, stored as its int (userinfo.ChallengeGender).
/// </summary>
public enum ChallengeGender
{
    Female = 0,
    Male = 1,
    Both = 2
}
