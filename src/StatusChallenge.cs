/// <summary>
/// Four states numbered 0 to 3; Waiting, as 0, is the enum's default value.
/// </summary>
public enum StatusChallenge
{
    Waiting,
    Retry,
    NotEnoughChallenge,
    ReChallengeMe
}
