/*
 * Keeps per-session analytics state and forwards tracking stages to Facebook app events. Six
 * one-shot flags report whether a scene has already started. Two persisted entries stored through
 * DataManager support the analytics: a play counter, and a saved-video flag with a timestamp that
 * is checked on the next session. Every event goes through LogTracking, which also writes the
 * stage name to the Unity console.
 */
using System;
using Facebook.Unity;
using UnityEngine;

public class AnalyticTrackingManager : SingletonMono<AnalyticTrackingManager>
{
    private bool _isLoadingSceneStartedOnce;
    /// <summary>
    /// The first read returns false and sets the flag, so every later read returns true. Reading it
    /// has a side effect, so read it once per check and keep the result; the five getters below
    /// work the same way.
    /// </summary>
    public bool IsLoadingSceneStartedOnce
    {
        get
        {
            if (!_isLoadingSceneStartedOnce)
            {
                _isLoadingSceneStartedOnce = true;
                return false;
            }
            return true;
        }
    }

    private bool _isMenuSceneStartedOnce;
    public bool IsMenuSceneStartedOnce
    {
        get
        {
            if (!_isMenuSceneStartedOnce)
            {
                _isMenuSceneStartedOnce = true;
                return false;
            }
            return true;
        }
    }

    private bool _isFilterSceneStartedOnce;
    public bool IsFilterSceneStartedOnce
    {
        get
        {
            if (!_isFilterSceneStartedOnce)
            {
                _isFilterSceneStartedOnce = true;
                return false;
            }
            return true;
        }
    }

    private bool _isPlaySceneStartedOnce;
    public bool IsPlaySceneStartedOnce
    {
        get
        {
            if (!_isPlaySceneStartedOnce)
            {
                _isPlaySceneStartedOnce = true;
                return false;
            }
            return true;
        }
    }

    private bool _isScoreSceneStartedOnce;
    public bool IsScoreSceneStartedOnce
    {
        get
        {
            if (!_isScoreSceneStartedOnce)
            {
                _isScoreSceneStartedOnce = true;
                return false;
            }
            return true;
        }
    }

    private bool _isFacebookLoginSceneStartedOnce;
    public bool IsFacebookLoginSceneStartedOnce
    {
        get
        {
            if (!_isFacebookLoginSceneStartedOnce)
            {
                _isFacebookLoginSceneStartedOnce = true;
                return false;
            }
            return true;
        }
    }

    [HideInInspector] public bool IsPurchaseFilterPopupShowing = false;

    [HideInInspector] public int countNumberPlaySong;
    /// <summary>
    /// Keys for values persisted through DataManager.
    /// </summary>
    public const string COUNT_NUMBER_PLAY_SONG = "CountNumberPlaySong";
    public const string TIME_LAST = "TimeLast";
    public const string BOOL_SAVE_VIDEO = "isSaveVideo";
    /// <summary>
    /// Read-only; the value comes from GameManager.
    /// </summary>
    public bool isFirstLaunch
    {
        get
        {
            return SingletonMono<GameManager>.Instance.isFirstLaunch;
        }
    }
    [HideInInspector] public bool isSaveVideo = false;


    [HideInInspector] public bool is_0_emotion = false;
    [HideInInspector] public bool is_10_emotion = false;
    [HideInInspector] public bool is_20_emotion = false;

    /// <summary>
    /// Runs only if the saved-video flag was stored as 1, and then needs TIME_LAST to hold a string
    /// DateTime.Parse accepts.
    /// </summary>
    public void CountTimePlayAgain()
    {

        if (DataManager.GetInt(BOOL_SAVE_VIDEO, 0) == 1)
        {

            string time = DataManager.GetString(TIME_LAST, string.Empty);
            DateTime timeSaved = DateTime.Parse(time);
            int timeDistance = (int)(DateTime.Now - timeSaved).TotalSeconds;
            // For example, 200 s since the save logs the quick-return stage and 2000 s logs the
            // long-absence stage. Gaps from 360 to 1800 s log nothing.
            if (timeDistance < 360)
            {
                LogTracking(EnumTrackingStage.score_save_video_quit_then_back_5mins);
            }
            else if (timeDistance > 1800)
            {
                //30 phut
                LogTracking(EnumTrackingStage.score_save_vide_quit_then_not_back_30mins);
            }
        }
        // The flag is cleared whatever the outcome, so one save is evaluated at most once.
        DataManager.SetInt(BOOL_SAVE_VIDEO, 0);
    }

    /// <summary>
    /// Reads the stored count, adds one and writes it back, so the field always mirrors the
    /// persisted value after a call.
    /// </summary>
    public void CountPlaySong()
    {
        countNumberPlaySong = DataManager.GetInt(COUNT_NUMBER_PLAY_SONG, 0);
        countNumberPlaySong += 1;
        DataManager.SetInt(COUNT_NUMBER_PLAY_SONG, countNumberPlaySong);
    }

    public void LogTracking(EnumTrackingStage stage)
    {
        Debug.Log("ID Analytic: " + stage.ToString());
        FB.LogAppEvent(stage.ToString());
    }

    /// <summary>
    /// Clears all three emotion flags together.
    /// </summary>
    public void resetEmotionCheck()
    {
        is_0_emotion = false;
        is_10_emotion = false;
        is_20_emotion = false;
    }

    /// <summary>
    /// The index is appended with no separator, so a stage named "x" with index 3 is sent as "x3".
    /// The console line shows only the stage.
    /// </summary>
    public void LogTracking(EnumTrackingStage stage, int index)
    {
        Debug.Log("ID Analytic index: " + stage.ToString());
        FB.LogAppEvent(stage.ToString() + index.ToString());
    }

    
}
