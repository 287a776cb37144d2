/*
 * Shared constants for the online screens: a transparent color, a start distance, durations in
 * seconds and challenge coin amounts.
 */
using UnityEngine;

public static class OnlineManagerVariable
{
    /// <summary>
    /// White with alpha 0, so it is fully transparent.
    /// </summary>
    public static Color32 COLOR_DARK = new Color32(255, 255, 255, 0);

    public const float DISTANCE_INIT = 2000f;

    public const float TIME_MOVE_FINDING = 0.5f;
    public const float TIME_FADE_TURN_ON = 1f;
    /// <summary>
    /// Fade time that HandleSwitchQuick passes to BlackPanel.StopAndFade.
    /// </summary>
    public const float TIME_FADE_TURN_OFF = 0.25f;
    public const float TIME_RUN_DOT = 0.25f;
    public const float TIME_OUT_FINDING = 15f;
    public const float TIME_FADE_COLOR = 1.5f;
    public const float TIME_DELAY_REQUEST_SERVER = 5f;
    public const float TIME_DELAY_SHOW_RESULT = 1f;
    public const float TIME_REAL_SECOND = 1f;
    public const float TIME_WAIT_INIT_SCENE = 0.5f;
    public const float TIME_MOVE_FINDING_OUT = 0.5f;
    public const float TIME_WAITING = 120f; //2p
    public const float TIME_RETRY = 120f; //2p
    public const float TIME_FADE_COLOR_AVATAR = 1f; //1s

    public const int TOTAL_COIN_BUY_CHALLENGE = 49;
    public const int TOTAL_VALUE_BUY_CHALLENGE = 50;
    public const int TOTAL_ADD_CHALLENE = 12;


}
