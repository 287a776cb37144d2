using System;
using System.Collections;
using Facebook.Unity;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine;

/// <summary>
/// A player in the challenge panel: someone who challenged the player, a friend, a friend
/// request or a search result. Avatars are kept in ScrollFDChallengeController.dicImgAvatar by
/// GameSparks id.
/// </summary>
public class FDPlayer
{
    /// <summary>
    /// Avatar size in pixels asked for the panel's cells.
    /// </summary>
    private const int AVATAR_SIZE = 128;

    public string idGameSpark = string.Empty;
    public string name = string.Empty;
    public string idFb = string.Empty;
    public string textMessFDChallenger = string.Empty;
    /// <summary>
    /// When the challenge arrived, as DateTime.ToString().
    /// </summary>
    public string lastDateTime = string.Empty;
    /// <summary>
    /// This device's id for a received challenge, to put the match result on it.
    /// </summary>
    public string idMatch = string.Empty;
    /// <summary>
    /// When the challenge was sent, in seconds since 1970 (UTC); unknown for stored challenges.
    /// </summary>
    public double? timeStamp;
    /// <summary>
    /// Seconds a received challenge can be accepted.
    /// </summary>
    public double lifeTime = OnlineManagerVariable.TIME_WAITING;
    public bool isOver;
    public bool isDisableAcceptBtn;
    /// <summary>
    /// False while the player waits countdownEnableReChallenge seconds to challenge this one again.
    /// </summary>
    public bool isEnableButtonReChallenge = true;
    public int countdownEnableReChallenge;
    public bool isFriend;
    /// <summary>
    /// The song the challenger chose, when the challenge names one.
    /// </summary>
    public int? idSong;
    /// <summary>
    /// Kind of entry as stored with the challenges; not read by the panel.
    /// </summary>
    public sbyte type;
    public ResultMultiPlay gameResult;

    private float _cooldownTimer;

    /// <summary>
    /// A friend entry of the GetFriendListEvent answer: friendId, friendName and, when linked to
    /// Facebook, idFb.
    /// </summary>
    public void ParseGSFriendInfo(GSData data)
    {
        idGameSpark = data.GetString("friendId") ?? string.Empty;
        name = data.GetString("friendName") ?? string.Empty;
        idFb = data.GetString("idFb") ?? string.Empty;
        isFriend = true;
    }

    /// <summary>
    /// Marks the challenge over once its life time has passed.
    /// </summary>
    public void UpdateTimeOut()
    {
        if (isOver || !timeStamp.HasValue)
        {
            return;
        }

        double now = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        if (now - timeStamp.Value > lifeTime)
        {
            isOver = true;
        }
    }

    /// <summary>
    /// Called every frame; counts the wait before this player can be challenged again.
    /// </summary>
    public void UpdateCooldDownFightButton()
    {
        if (isEnableButtonReChallenge)
        {
            return;
        }

        _cooldownTimer += Time.deltaTime;
        while (_cooldownTimer >= 1f && countdownEnableReChallenge > 0)
        {
            _cooldownTimer -= 1f;
            countdownEnableReChallenge--;
        }
        if (countdownEnableReChallenge <= 0)
        {
            countdownEnableReChallenge = 0;
            _cooldownTimer = 0f;
            isEnableButtonReChallenge = true;
        }
    }

    /// <summary>
    /// Loads the avatar once: the Facebook picture when the player has one, else the picture the
    /// server names for the GameSparks id.
    /// </summary>
    public void GetImgAvatar()
    {
        if (string.IsNullOrEmpty(idGameSpark) || ScrollFDChallengeController.dicImgAvatar.ContainsKey(idGameSpark))
        {
            return;
        }

        string id = idGameSpark;
        if (!string.IsNullOrEmpty(idFb) && FB.IsInitialized)
        {
            FB.API("/" + idFb + "/picture?type=square&height=" + AVATAR_SIZE + "&width=" + AVATAR_SIZE, HttpMethod.GET, result =>
            {
                if (result.Texture != null)
                {
                    ScrollFDChallengeController.dicImgAvatar[id] = result.Texture;
                }
            });
            return;
        }

        new LogEventRequest_GetAvatarURL()
            .Set_playerID(id)
            .Set_size(AVATAR_SIZE)
            .Send(res =>
            {
                string url = !res.HasErrors && res.ScriptData != null ? res.ScriptData.GetString("URL") : null;
                if (string.IsNullOrEmpty(url) || ScrollFDChallengeController.instance == null)
                {
                    return;
                }
                ScrollFDChallengeController.instance.StartCoroutine(DownloadAvatar(id, url));
            });
    }

    static IEnumerator DownloadAvatar(string id, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error) && www.texture != null)
        {
            ScrollFDChallengeController.dicImgAvatar[id] = www.texture;
        }
        www.Dispose();
    }
}
