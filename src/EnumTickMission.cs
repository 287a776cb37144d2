/// <summary>
/// A mission's tick condition; no code names one yet.
/// </summary>
public enum EnumTickMission
{
}
