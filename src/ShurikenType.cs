/// <summary>
/// Index into Shurikens.particles. CHANGE_SCENE is 0, the default the menu tabs pass.
/// </summary>
public enum ShurikenType
{
    CHANGE_SCENE,
    DROP_PAPER,
    All
}
