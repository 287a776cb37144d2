/*
 * Keeps the gift catalogue and the player's own gift counts and sends gifts to other players
 * through GameSparks. InitData loads the catalogue and the owned gifts, and each load replaces its
 * list with the server's "gifts" data. A "receive_gift_msg" push raises the matching owned count
 * locally without asking the server again. ReceiveGiftHandler then passes the sender and gift id
 * to listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using Newtonsoft.Json;
using UnityEngine;

public class GiftManager : BaseMananger
{
    /// <summary>
    /// Catalogue entry deserialized from the server's gift JSON.
    /// </summary>
    public class Gift
    {
        public string id;
        public string name;
        public int price;
    }

    public class ReceiveGiftData
    {
        public string from_id;
        public string gift_id;
    }

    /// <summary>
    /// Owned gift type and how many of it the player holds.
    /// </summary>
    public class MyGiftData
    {
        public string gift_id;
        public int count;

        public MyGiftData(string gift_id, int count)
        {
            this.gift_id = gift_id;
            this.count = count;
        }
    }

    #region Singleton

    public static GiftManager Instance = new GiftManager();

    #endregion

    private List<MyGiftData> _myGifs = new List<MyGiftData>();
    private List<Gift> _gifts = new List<Gift>();

    #region Event

    public event Action<ReceiveGiftData> ReceiveGiftHandler;

    #endregion

    #region Properties

    /// <summary>
    /// Returns the live list, so callers can change the owned counts directly.
    /// </summary>
    public IList<MyGiftData> MyGifts
    {
        get { return _myGifs; }
    }

    /// <summary>
    /// Read-only wrapper over the catalogue; it still reflects later reloads.
    /// </summary>
    public IList<Gift> Gifts
    {
        get { return _gifts.AsReadOnly(); }
    }

    #endregion

    /// <summary>
    /// On error the callback gets null and the list is kept. On success the list is rebuilt from
    /// "gifts".
    /// </summary>
    public void GetMyGifts(Action<List<MyGiftData>> callback = null)
    {
        var request = new LogEventRequest_GetMyGift();
        request.Send(respone =>
        {
            if (respone.HasErrors)
            {
                Debug.LogError(respone.Errors.JSON);
                callback?.Invoke(null);
            }
            else
            {
                _myGifs.Clear();
                var gsData = respone.ScriptData.GetGSDataList("gifts");
                foreach (var data in gsData)
                {
                    _myGifs.Add(JsonConvert.DeserializeObject<MyGiftData>(data.JSON));
                }
            }
        });
    }

    /// <summary>
    /// Same pattern as GetMyGifts, applied to the catalogue list.
    /// </summary>
    public void GetGifts(Action<List<Gift>> callback = null)
    {
        var request = new LogEventRequest_GetGifts();
        request.Send(respone =>
        {
            if (respone.HasErrors)
            {
                Debug.LogError(respone.Errors);
                callback?.Invoke(null);
            }
            else
            {
                _gifts.Clear();
                var gsData = respone.ScriptData.GetGSDataList("gifts");
                foreach (var data in gsData)
                {
                    _gifts.Add(JsonConvert.DeserializeObject<Gift>(data.JSON));
                }
            }
        });
    }

    /// <summary>
    /// The callback gets true when the send request had no errors and false otherwise.
    /// </summary>
    public void SendGift(string giftId, string targetId, Action<bool> callback = null)
    {
        var request = new LogEventRequest_SendGift();
        request.Set_gift_id(giftId).Set_target_id(targetId);
        request.Send(respone =>
        {
            if (respone.HasErrors)
            {
                Debug.LogError(respone.Errors);
                callback?.Invoke(false);
            }
            else
            {
                callback?.Invoke(true);
            }
        });
    }

    /// <summary>
    /// Dispatches by message key; only "receive_gift_msg" is handled.
    /// </summary>
    protected override void OnMessage(string key, ScriptMessage msg)
    {
        base.OnMessage(key, msg);
        switch (key)
        {
            case "receive_gift_msg":
                HandleMessageReceiveGift(msg);
                break;
        }
    }

    private void HandleMessageReceiveGift(ScriptMessage msg)
    {
        var data = new ReceiveGiftData();
        data.from_id = msg.Data.GetString("from_id");
        data.gift_id = msg.Data.GetString("gift_id");

        // Gifts whose sender is the local player leave the counts alone. Otherwise an existing
        // entry goes up by one, or a new entry starts at 1. The event fires in both cases.
        if (data.from_id != PlayerManager.Instance.Player.id)
        {
            var idx = FindIndexGiftOnMyGift(data.gift_id);
            if (idx != -1)
                _myGifs[idx].count++;
            else
                _myGifs.Add(new MyGiftData(data.gift_id, 1));
        }

        ReceiveGiftHandler?.Invoke(data);
    }

    /// <summary>
    /// Linear search by gift id; returns -1 when the player owns none.
    /// </summary>
    private int FindIndexGiftOnMyGift(string gift_id)
    {
        for (int i = 0; i < _myGifs.Count; i++)
        {
            if (_myGifs[i].gift_id == gift_id)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the first catalogue match or null, for example before GetGifts has loaded.
    /// </summary>
    public Gift GetInfoGift(string id)
    {
        for (int i = 0; i < _gifts.Count; i++)
        {
            if (_gifts[i].id == id)
            {
                return _gifts[i];
            }
        }

        return null;
    }

    public override void InitData()
    {
        base.InitData();
        GetGifts();
        GetMyGifts();
    }
}
