/*
 * Singleton that mirrors the server's daily-reward state: GetDailyGift reads the current day and
 * claim flag from getDailyRewardInfo, ClaimDailyGift clears the flag after a successful claim, and
 * listeners learn of flag changes through UpdateCanGetGiftHandler.
 */
using System;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;

[Serializable]
public class DailyGiftData{
    public int id;
    public string name;
    public string valueGift;
    public Currency currency;
}

public class DailyGiftManager : BaseMananger
{
    public static DailyGiftManager Instance = new DailyGiftManager();
    private bool _isCanGetGift = false;

    public DailyGiftManager(){
        _isCanGetGift = false;
    }
    
    public  event Action<bool> UpdateCanGetGiftHandler;
    public bool IsCanGetGift{
        get
        {
            return _isCanGetGift;
        }
        // The event is raised only when the value actually changes, so a refresh that returns the
        // same flag stays silent.
        private set
        {
            if(_isCanGetGift != value)
            {
                _isCanGetGift = value;
                OnUpdateCanGetGift(_isCanGetGift);
            }
        }
    }
    public int DayCurrent { get; private set; }

    public override void InitData()
    {
        base.InitData();
        GetDailyGift();
    }

    public void GetDailyGift(Action<LogEventResponse> callback = null)
    {
        var getDailyReward = new GameSparks.Api.Requests.LogEventRequest_getDailyRewardInfo();
        getDailyReward.Send((res) =>
        {
            if(!res.HasErrors)
            {
                // Both values update only on a response without errors; the callback below still
                // gets every response, failed ones included.
                DayCurrent = res.ScriptData.GetInt("current_day").Value;
                IsCanGetGift = res.ScriptData.GetBoolean("can_get_reward").Value;
            }

            if(callback != null)
            {
                callback(res);
            }

        });    
    }

    public void ClaimDailyGift(Action<LogEventResponse> callback = null)
    {
        var claimDailyReward = new GameSparks.Api.Requests.LogEventRequest_claimDailyReward();
        claimDailyReward.Send((res) =>
        {
            if(!res.HasErrors)
            {
                Debug.Log("onClaimDailyGiftClick Success !!!");
                // Clearing the flag locally raises UpdateCanGetGiftHandler with false if it was
                // true, without another GetDailyGift round trip.
                IsCanGetGift = false;
            }
            
            if(callback != null)
            {
                callback(res);
            }

        });
    }

    protected virtual void OnUpdateCanGetGift(bool isCan)
    {
        if(UpdateCanGetGiftHandler != null)
        {
            UpdateCanGetGiftHandler(isCan);   
        }
    }
}
