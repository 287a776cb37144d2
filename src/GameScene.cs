/// <summary>
/// Names the app's screens; GameOverManager sets MENU before loading the Menu scene.
/// </summary>
public enum GameScene
{
    MENU,
    ONLINE_REGISTER,
    PLAY_SOLO,
    PLAY_DUEL,
    GAME_OVER_SOLO,
    LOGINFACEBOOK
}
