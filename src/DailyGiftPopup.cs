/*
 * Shows the daily-gift popup, pairing each DailyGiftItem with the DailyGiftData at the same index
 * and asking DailyGiftManager for the player's progress. On init it requests the reward info and,
 * on success, writes each item's day label and value, then hands the item the current day and the
 * can-get flag through SetData. While the popup's events are registered, a claim click raised by
 * any DailyGiftItem through the static getDailyGiftClicked event sends a claim through
 * DailyGiftManager, whose callback runs only when the response has no errors.
 */
using System;
using System.Collections.Generic;
using Zalvevik.Common.Popup;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

public class DailyGiftPopup : BasePopup
{
    public List<DailyGiftData> listDailyData;
    public List<DailyGiftItem> listDailyGiftItem;
    public override string PopupName {
        get {
            return "DailyGift";
        }
    }

    public GameObject loadingPanel;

    public Transform container;
    /// <summary>
    /// Editor context-menu helper that labels items "Day 1", "Day 2" and so on and copies values
    /// without contacting the server; listDailyData needs at least as many entries as
    /// listDailyGiftItem because both are read at index i.
    /// </summary>
    [ContextMenu("Create")]
    public void Create()
    {
        for(int i = 0; i <listDailyGiftItem.Count; i++) 
        {
            listDailyGiftItem[i].dayTxt.text = "Day "+ (i+1).ToString();
            listDailyGiftItem[i].valueTxt.text = listDailyData[i].valueGift;
        }
    }
    protected override void OnInit()
    {
        base.OnInit();
        onGetData();
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        // The event is static, so the matching removal in OnRemoveEvent stops this popup from
        // handling item clicks once its events are removed.
        DailyGiftItem.getDailyGiftClicked += onClaimDailyGiftClick;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        DailyGiftItem.getDailyGiftClicked -= onClaimDailyGiftClick;
    }

    void onClaimDailyGiftClick(Action callback)
    {
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
        LogEventRequest_claimDailyReward requestClaim = new LogEventRequest_claimDailyReward();
        DailyGiftManager.Instance.ClaimDailyGift((res) =>
        {
            if(res.HasErrors)
            {  
                loadingPanel.SetActive(false);
                return;
            }
            Debug.Log("onClaimDailyGiftClick Success !!!");
            if(callback != null) callback?.Invoke();
        });
    }

    void onGetData()
    {
        LogEventRequest_getDailyRewardInfo request = new LogEventRequest_getDailyRewardInfo();
        DailyGiftManager.Instance.GetDailyGift((res) =>
        {
            if(res.HasErrors)
            {
                Debug.LogError(res.Errors.JSON);
                return;
            }
            Debug.Log("onGetDailyGift Success !!!");
            // GetInt and GetBoolean return nullable values, so .Value requires the script data to
            // contain current_day and can_get_reward.
            int currentDay = res.ScriptData.GetInt("current_day").Value;
            bool canGetReward = res.ScriptData.GetBoolean("can_get_reward").Value;
            for(int i = 0; i <listDailyGiftItem.Count; i++) 
            {
                listDailyGiftItem[i].dayTxt.text = "Day "+ (i+1).ToString();
                listDailyGiftItem[i].valueTxt.text = listDailyData[i].valueGift;
                listDailyGiftItem[i].SetData(listDailyData[i],currentDay,canGetReward);
            }
        });
    }
}
