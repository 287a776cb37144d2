/*
 * Hearts refill on a timer, with the Heart and Time_heart setters updating each other and raising
 * callbacks. Dropping below five hearts while the timer is zero starts an 1800 countdown. When the
 * timer reaches zero, one heart is added. At five or more hearts, the timer is forced to zero.
 * IncreaseHeart and DecreaseHeart change the count and save it to PlayerPrefs.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UserInfoHeart
{
    const int MAX_HEART = 5;
    const int TIME_HEART = 1800;
    const string USER_INFO_HEART = "USER_INFO_HEART";
    int heart;
    public int Heart
    {
        get { return heart; }
        set
        {
            heart = value;
            // Example: going from 5 to 4 with the timer at 0 sets Time_heart to 1800, whose setter
            // reports 1800 NotFull, then reports 4 NotFull here.
            if (heart < MAX_HEART && Time_heart == 0)
            {
                Time_heart = TIME_HEART;
                OnActionAddHeart(heart, StatusHeart.NotFull);
            }
            else
            {
                OnActionAddHeart(heart, heart >= MAX_HEART ? StatusHeart.Full : StatusHeart.NotFull);
            }
        }
    }
    int time_heart;
    public int Time_heart
    {
        get { return time_heart; }
        set
        {
            time_heart = value;
            // The added heart goes through the Heart setter while time_heart is already 0, so
            // below five it restarts the countdown at 1800 before the report below; e.g. 3 becomes
            // 4 and 1800 is reported.
            if (time_heart <= 0)
            {
                if (Heart < MAX_HEART)
                {
                    Heart = Heart + 1;
                }
            }
            if (Heart >= MAX_HEART)
            {
                if (time_heart > 0)
                {
                    time_heart = 0;
                }
                // ShopHeart is updated only inside this check; the field starts as an empty
                // delegate, so it is non-null unless something assigns null.
                if (OnActionCountTime != null)
                {
                    OnActionCountTime(time_heart, StatusHeart.Full);                    
                    if (ShopHeart.Instance != null)
                    {
                        ShopHeart.Instance.CountTimeHeart(time_heart, StatusHeart.Full);
                    }
                }
            }
            else
            {
                if (OnActionCountTime != null)
                {
                    OnActionCountTime(time_heart, StatusHeart.NotFull);
                    if (ShopHeart.Instance != null)
                    {
                        ShopHeart.Instance.CountTimeHeart(time_heart, StatusHeart.NotFull);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Starts as empty delegates so the Heart setter can call it without a null check.
    /// </summary>
    public System.Action<int, StatusHeart> OnActionAddHeart = delegate { };
    public System.Action<int, StatusHeart> OnActionCountTime = delegate { };
    //--------------------- METHOD ------------------------------
    public void IncreaseHeart(int val)
    {
        // No cap here: 4 hearts plus 3 gives 7, reported as Full.
        Heart = Heart + val;
        PlayerPrefs.SetInt(USER_INFO_HEART, SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userInfoHeart.Heart);
    }
    public void DecreaseHeart(int val)
    {
        // Nothing changes or is saved if the result would go below zero or while time_free_coin is
        // above zero; e.g. 2 hearts and val 3 does nothing.
        if ((Heart - val >= 0) && SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.time_free_coin <= 0)
        {
            Heart = Heart - val;
            PlayerPrefs.SetInt(USER_INFO_HEART, SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userInfoHeart.Heart);
        }
    }
}
