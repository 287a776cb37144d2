using System;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine;

/// <summary>
/// The players the online lobby can challenge. The first answer fills listPlayerInfo; players
/// that show up in later answers wait in listRequestPlayerInfo until the list view adds them.
/// </summary>
public class MatchMakingPlayer
{
    public static readonly MatchMakingPlayer Instance = new MatchMakingPlayer();

    public List<PlayerInfo> listPlayerInfo = new List<PlayerInfo>();
    public List<PlayerInfo> listRequestPlayerInfo = new List<PlayerInfo>();

    /// <summary>
    /// Called with whether any player is listed after each answer (false on an error).
    /// </summary>
    public Action<bool> OnActionHandleGetResultFromeServer = delegate { };

    public void Clear()
    {
        listPlayerInfo.Clear();
        listRequestPlayerInfo.Clear();
    }

    /// <summary>
    /// Asks the server for the players online and keeps those of the challenged gender, leaving
    /// out the player himself. The answer is ScriptData "players", each with id, displayName, fb,
    /// gender, avatarURL and statusAvatar.
    /// </summary>
    public void RequestPlayersOnline(string myId, ChallengeGender challengeGender)
    {
        new LogEventRequest_GetDataPlayerOnlineWithID()
            .Set_id(myId ?? string.Empty)
            .Send(res =>
            {
                if (res.HasErrors || res.ScriptData == null)
                {
                    Debug.LogError("GetDataPlayerOnlineWithID error: " + (res.HasErrors ? res.Errors.JSON : "no data"));
                    Notify(false);
                    return;
                }

                List<GSData> players = res.ScriptData.GetGSDataList("players");
                if (players != null)
                {
                    bool firstAnswer = listPlayerInfo.Count == 0;
                    foreach (GSData data in players)
                    {
                        PlayerInfo player = Parse(data);
                        if (string.IsNullOrEmpty(player.id) || player.id == myId || IsListed(player.id))
                        {
                            continue;
                        }
                        if (challengeGender != ChallengeGender.Both && player.gender != (int)challengeGender)
                        {
                            continue;
                        }

                        RestoreChallenge(player);
                        if (firstAnswer)
                        {
                            listPlayerInfo.Add(player);
                        }
                        else
                        {
                            listRequestPlayerInfo.Add(player);
                        }
                    }
                }

                Notify(listPlayerInfo.Count + listRequestPlayerInfo.Count > 0);
            });
    }

    void Notify(bool found)
    {
        if (OnActionHandleGetResultFromeServer != null)
        {
            OnActionHandleGetResultFromeServer(found);
        }
    }

    bool IsListed(string id)
    {
        return listPlayerInfo.Exists(p => p.id == id) || listRequestPlayerInfo.Exists(p => p.id == id);
    }

    static PlayerInfo Parse(GSData data)
    {
        PlayerInfo player = new PlayerInfo();
        player.id = data.GetString("id");
        player.dislayName = data.GetString("displayName") ?? string.Empty;
        player.displayName = player.dislayName;
        player.fb = data.GetString("fb") ?? string.Empty;
        player.gender = data.GetInt("gender") ?? (int)MyGender.Female;
        player.urlAvatarUpload = data.GetString("avatarURL") ?? string.Empty;

        int? status = data.GetInt("statusAvatar");
        if (status.HasValue)
        {
            player.statusavatar = (StatusAvatar)status.Value;
        }
        else if (!string.IsNullOrEmpty(player.fb))
        {
            player.statusavatar = StatusAvatar.UseFacebook;
        }
        else if (!string.IsNullOrEmpty(player.urlAvatarUpload))
        {
            player.statusavatar = StatusAvatar.UserUpload;
        }
        return player;
    }

    /// <summary>
    /// A player challenged before, in this or an earlier visit, keeps his countdown from
    /// GameManager's cache.
    /// </summary>
    static void RestoreChallenge(PlayerInfo player)
    {
        if (SingletonMono<GameManager>.IsNull())
        {
            return;
        }

        GameManager manager = SingletonMono<GameManager>.Instance;
        PlayerInfo cached = manager.ListPlayerInfoCache.Find(p => p.id == player.id);
        if (cached != null && cached.TimeCountDown > 0)
        {
            player.TimeCountDown = cached.TimeCountDown;
            player.StatusChallengeUser = cached.StatusChallengeUser;
            player.OnActionCountDownComplete = manager.RemoveListPlayerInfoCache;
        }
    }
}
