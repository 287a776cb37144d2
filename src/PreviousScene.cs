/// <summary>
/// Three values, numbered 0 to 2 in declared order, none set explicitly.
/// </summary>
public enum PreviousScene
{
    MENU,
    ONLINE_REGISTER,
    QUICK
}
