/*
 * Singleton that handles discover invites: a daily allowance of free invites persisted through
 * StorageManager, the outgoing SendInviteDiscover request, and a newest-first list of received
 * invites. Each received invite, pushed by the invite_discover_msg script message, gets an expiry
 * one day ahead and a per-id new flag, both stored under prefixed keys. CheckInviteTime prunes
 * expired invites and expired non-friend chat users, saves the list and raises
 * ReceiveInviteDiscoverHandler; the constructor runs it once, so the MessageManager and
 * FriendManager singletons must be usable by then.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;

public class DiscoverManager : BaseMananger
{
    public class InviteDiscoverData
    {
        public string playerId;
        public InviteDiscoverData(ScriptMessage message)
        {
            playerId = message.Data.GetString("player_id");
        }
    }
    public const int COIN_INVITE = 10;	
	/// <summary>
	/// Free invites per period; once used up, the allowance returns a day after the last free one
	/// was taken.
	/// </summary>
	const int MAX_TIME = 10;

    const string DISCOVER_INVITE_KEY = "DISCOVER_INVITE_";
    const string DISCOVER_INVITE_TIME_KEY = "DISCOVER_INVITE_TIME_KEY_";

    /// <summary>
    /// Stored in DateTime ticks, while invite expiries use DateTimeHelper.FromDateTime values; the
    /// two are never compared with each other.
    /// </summary>
    long _nextTime;
    public int FreeTime { get; private set; }
    public static DiscoverManager Instance = new DiscoverManager();
    private List<string> _discovers = new List<string>();
    private List<string> _inviteDiscovers = new List<string>();
    /// <summary>
    /// Ids sent to during this session only; not persisted, and an id stays here whether the send
    /// succeeds or fails until RemoveRequestDiscover.
    /// </summary>
    private List<string> _requestDiscovers = new List<string>();
    public List<string> InviteDiscovers {
        get {
            return _inviteDiscovers;
        }
    }

    public System.Action ReceiveInviteDiscoverHandler;
    public System.Action UpdateNewInviteHandler;

    public DiscoverManager () {
        // With no saved value, _nextTime defaults to now, so CheckTime passes at once.
        _nextTime = StorageManager.LoadLong ("TIME_FREE_INVITE_DISCOVER", DateTime.Now.Ticks);
        FreeTime = StorageManager.LoadInt ("COUNT_TIME_FREE_INVITE_DISCOVER", MAX_TIME);

        _inviteDiscovers = JsonConvert.DeserializeObject<List<string>> (StorageManager.LoadString ("INVITE_DISCOVER", "[]"));
        CheckInviteTime ();
        UpdateFreeCoundown ();
    }
    public void UpdateFreeCoundown () {
        if (FreeTime <= 0 && CheckTime ()) {
            ResetTime ();
        }
    }

    public bool TakeTimeInvite () {
        // Example: FreeTime 1 becomes 0, returns true and sets _nextTime to now plus one day; the
        // next call returns false until UpdateFreeCoundown resets it to MAX_TIME.
        if (FreeTime - 1 >= 0) {
            FreeTime--;
            StorageManager.Save ("COUNT_TIME_FREE_INVITE_DISCOVER", FreeTime);
            if (FreeTime <= 0) {
                _nextTime = DateTime.Now.AddDays (1).Ticks;
                StorageManager.Save ("TIME_FREE_INVITE_DISCOVER", _nextTime);
            }
            return true;
        }
        return false;
    }

    public void ResetTime () {
        FreeTime = MAX_TIME;
        StorageManager.Save ("COUNT_TIME_FREE_INVITE_DISCOVER", FreeTime);
    }

    public bool CheckTime () {
        if (DateTime.Now.Ticks >= _nextTime) {
            return true;
        }
        return false;
    }

    protected override void OnMesseageListener (ScriptMessage msg) {
        base.OnMesseageListener (msg);
        if (msg == null || msg.ExtCode == null) {
            Debug.LogError ("Something wrong !!! GameSpark Message NULL ...");
            return;
        }

        // The base call runs first, then the message is checked again here before
        // invite_discover_msg is routed; other codes are ignored by this class.
        if (!msg.HasErrors) {
            switch (msg.ExtCode) {
                case "invite_discover_msg":
                    HandlerInviteDiscover (msg);
                    break;
            }
        }
    }
    public bool HasAnyNewInvite () {
        foreach (var id in _inviteDiscovers) {
            if (IsNewInvite (id)) {
                return true;
            }
        }
        return false;
    }

    public void CheckInviteTime () {
        long currentTime = DateTimeHelper.FromDateTime (DateTime.Now);
        bool updated = false;
        // Walks backwards so RemoveAt does not shift entries not yet visited. An id with no stored
        // time reads 0 and counts as expired.
        for (int i = _inviteDiscovers.Count - 1; i >= 0; i--) {
            if (GetTime (_inviteDiscovers[i]) <= currentTime) {
                // A chat user's time is left for the chat check below, which removes it.
                if (!MessageManager.Instance.ChatUsers.Contains (_inviteDiscovers[i])) RemoveTime (_inviteDiscovers[i]);
                _inviteDiscovers.RemoveAt (i);
                updated = true;
            }
        }

        for (int i = MessageManager.Instance.ChatUsers.Count - 1; i >= 0; i--) {
            var chatId = MessageManager.Instance.ChatUsers[i];
            // HasTime is needed because GetTime returns 0 for a missing key, which would otherwise
            // expire every chat user without an invite time; friends are kept whatever their time.
            if (!FriendManager.Instance.IsFriend (chatId) && HasTime (chatId) && GetTime (chatId) <= currentTime) {
                RemoveTime (chatId);
                MessageManager.Instance.RemoveChatUser (chatId);
                updated = true;
            }
        }

        if (updated) {
            StorageManager.Save ("INVITE_DISCOVER", JsonConvert.SerializeObject (_inviteDiscovers));
            if (ReceiveInviteDiscoverHandler != null)
                ReceiveInviteDiscoverHandler.Invoke ();
        }
    }

    public bool IsNewInvite (string id) {
        // The new flag lives only in storage under DISCOVER_INVITE_ plus the id; AddNewInvite and
        // RemoveNewInvite set it and raise UpdateNewInviteHandler.
        return StorageManager.LoadBool (DISCOVER_INVITE_KEY + id, false);
    }
    public void AddNewInvite (string id) {
        StorageManager.Save (DISCOVER_INVITE_KEY + id, true);
        if (UpdateNewInviteHandler == null) return;
        UpdateNewInviteHandler.Invoke ();
    }
    public void RemoveNewInvite (string id) {
        StorageManager.Save (DISCOVER_INVITE_KEY + id, false);
        if (UpdateNewInviteHandler == null) return;
        UpdateNewInviteHandler.Invoke ();
    }

    long GetTime (string id) {
        var timeInvite = StorageManager.LoadLong (DISCOVER_INVITE_TIME_KEY + id, 0);
        return timeInvite;
    }

    /// <summary>
    /// Negative once expired; for an id with no stored time it is the negative of the current time.
    /// </summary>
    public long GetRemainTime (string id) {
        long currentTime = DateTimeHelper.FromDateTime (DateTime.Now);
        return GetTime (id) - currentTime;
    }

    public void AddTime (string id) {
        long timeInvite = DateTimeHelper.FromDateTime (DateTime.Now.AddDays (1));
        StorageManager.Save (DISCOVER_INVITE_TIME_KEY + id, timeInvite);
    }

    public bool HasTime (string id) {
        return StorageManager.Exist (DISCOVER_INVITE_TIME_KEY + id);
    }

    public void RemoveTime (string id) {
        StorageManager.Remove (DISCOVER_INVITE_TIME_KEY + id);
    }

    public override void InitData () {
        base.InitData ();
    }

    void HandlerInviteDiscover (ScriptMessage message) {
        var data = new InviteDiscoverData (message);
        // Invites from friends are dropped; a repeat invite is moved to the front with a fresh
        // one-day expiry instead of being listed twice.
        if (FriendManager.Instance.IsFriend (data.playerId))
            return;
        if (_inviteDiscovers.Contains (data.playerId)) {
            int index = _inviteDiscovers.IndexOf (data.playerId);
            if (index != -1)
                _inviteDiscovers.RemoveAt (index);
        }

        this.AddTime (data.playerId);
        _inviteDiscovers.Insert (0, data.playerId);
        StorageManager.Save ("INVITE_DISCOVER", JsonConvert.SerializeObject (_inviteDiscovers));
        this.AddNewInvite (data.playerId);
        if (ReceiveInviteDiscoverHandler == null) return;
        ReceiveInviteDiscoverHandler.Invoke ();
    }

    public void RemoveDiscoverInvite (string playerId) {
        _inviteDiscovers.Remove (playerId);
        RemoveTime (playerId);
        RemoveNewInvite (playerId);

        StorageManager.Save ("INVITE_DISCOVER", JsonConvert.SerializeObject (_inviteDiscovers));

        if (ReceiveInviteDiscoverHandler != null)
            ReceiveInviteDiscoverHandler.Invoke ();
    }

    public void RemoveRequestDiscover (string playerId) {
        if (_requestDiscovers.Contains (playerId)) {
            _requestDiscovers.Remove (playerId);
        }
    }

    public bool HasRequestDiscover (string playerId) {
        return _requestDiscovers.Contains (playerId);
    }

    public void SendInviteDiscover (string playerId, string message, Action<bool> callback) {
        if (HasRequestDiscover (playerId)) {
            if (callback != null) callback (false);
            return;
        }
        // A free invite is taken before the send and is not returned if the send fails; without
        // one the request carries COIN_INVITE coins.
        int coin = TakeTimeInvite () ? 0 : COIN_INVITE;
        _requestDiscovers.Add (playerId);
        new GameSparks.Api.Requests.LogEventRequest_SendInviteDiscover ()
            .Set_coin (coin)
            .Set_message (message)
            .Set_target_id (playerId)
            .Send ((response) => {
                if (!response.HasErrors) {
                    MessageManager.Instance.SetLocalMessage (playerId, message);
                    if (callback != null) callback (true);
                } else {
                    if (callback != null) callback (false);
                }
            });
    }

    public void GetDiscovers (Action<List<string>> callback) {
        new GameSparks.Api.Requests.LogEventRequest_GetDiscover ()
            .Send ((response) => {
                // Cleared before the error check, so a failed request yields an empty list; the
                // callback gets the shared _discovers instance, which the next GetDiscovers call
                // clears and refills.
                _discovers.Clear ();
                if (!response.HasErrors) {
                    _discovers.AddRange (response.ScriptData.GetStringList ("discovers"));
                }

                if (callback != null) callback (_discovers);
            });
    }
}
