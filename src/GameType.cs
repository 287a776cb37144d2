/// <summary>
/// The game index of the call-invite protocol is the int value: FaceDance 0, FaceDraw 2. Solo is
/// the older rhythm game.
/// </summary>
public enum GameType
{
    FaceDance = 0,
    NoseDance = 1,
    FaceDraw = 2,
    Solo = 3
}
