using System;
using System.Collections;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Singleton holding the signed-in player's profile. It is read from the server on login, changed
/// through updatePlayerInfo and refreshed by the server's player_info_change message. Photos have
/// no upload request, so they are kept on this device, per player and slot; the main avatar
/// otherwise comes from the server's avatar URL, or is the default avatar.
/// </summary>
public class PlayerManager : BaseMananger
{
    private const string AVATAR_FILE_PREFIX = "player_avatar_";
    private const string AVATAR_SLOTS_KEY = "PLAYER_AVATAR_SLOTS_";

    public static readonly PlayerManager Instance = new PlayerManager();

    public PlayerInfo Player { get; private set; }

    /// <summary>
    /// Raised whenever the profile changes, with the player.
    /// </summary>
    public UnityEvent<PlayerInfo> UpdatePlayerHandler = new UnityEvent<PlayerInfo>();
    /// <summary>
    /// Raised with the new coin balance whenever it is set.
    /// </summary>
    public UnityEvent<int> UpdateGenHandler = new UnityEvent<int>();
    /// <summary>
    /// Raised with the difference when the balance changes after the first load, e.g. 50 after a
    /// bonus of 50 coins, -9 after a paid match.
    /// </summary>
    public UnityEvent<int> ChangeGenHandler = new UnityEvent<int>();

    private bool _loaded;
    private bool _avatarsLoaded;

    public PlayerManager()
    {
        Player = new PlayerInfo();
    }

    public override void InitData()
    {
        base.InitData();
        GetPlayerInfo();
    }

    public override void ResetData()
    {
        base.ResetData();
        Player = new PlayerInfo();
        _loaded = false;
        _avatarsLoaded = false;
    }

    protected override void OnMessage(string key, ScriptMessage message)
    {
        base.OnMessage(key, message);
        switch (key)
        {
            case "player_info_change":
                if (message.Data != null)
                {
                    ApplyData(message.Data);
                }
                break;
        }
    }

    /// <summary>
    /// getPlayerInfo without a target answers with the signed-in player.
    /// </summary>
    public void GetPlayerInfo()
    {
        new LogEventRequest_getPlayerInfo().Send(res =>
        {
            if (res.HasErrors)
            {
                Debug.LogError("getPlayerInfo error: " + res.Errors.JSON);
                return;
            }

            ApplyData(res.ScriptData);
        });
    }

    /// <summary>
    /// Copies the fields the data carries (getPlayerInfo's keys) and raises the events.
    /// </summary>
    private void ApplyData(GSData data)
    {
        int oldGem = Player.gem;
        bool wasLoaded = _loaded;

        if (data.ContainsKey("id"))
        {
            Player.id = data.GetString("id");
        }
        if (data.ContainsKey("displayName"))
        {
            Player.displayName = data.GetString("displayName");
        }
        if (data.ContainsKey("country"))
        {
            Player.countryCode = data.GetString("country");
        }
        if (data.ContainsKey("avatarURL"))
        {
            Player.avatarLink = data.GetString("avatarURL");
        }
        if (data.ContainsKey("about"))
        {
            Player.about = data.GetString("about");
        }
        Player.like = ReadInt(data, "like", Player.like);
        Player.gem = ReadInt(data, "gem", Player.gem);
        Player.gender = ReadInt(data, "gender", Player.gender);
        Player.genderFollow = ReadInt(data, "genderFollow", Player.genderFollow);
        Player.age = ReadInt(data, "age", Player.age);
        List<int> interests = data.GetIntList("interesting");
        if (interests != null)
        {
            Player.interestings = interests.ToArray();
        }

        _loaded = true;
        if (!_avatarsLoaded && !string.IsNullOrEmpty(Player.id))
        {
            _avatarsLoaded = true;
            LoadAvatars();
        }

        if (!wasLoaded || Player.gem != oldGem)
        {
            UpdateGenHandler.Invoke(Player.gem);
        }
        if (wasLoaded && Player.gem != oldGem)
        {
            ChangeGenHandler.Invoke(Player.gem - oldGem);
        }
        UpdatePlayerHandler.Invoke(Player);
    }

    private static int ReadInt(GSData data, string key, int current)
    {
        int? value = data.GetInt(key);
        return value.HasValue ? value.Value : current;
    }

    #region Profile

    /// <summary>
    /// Changes the name and age (EditProfile); the other fields are sent as they are.
    /// </summary>
    public void SetPlayerInfo(string displayName, int age, Action<LogEventResponse> callback)
    {
        SendPlayerInfo(displayName, Player.gender, age, Player.about, Player.genderFollow, Player.interestings, callback);
    }

    /// <summary>
    /// Changes the about text. The callback runs once the server has answered, either way.
    /// </summary>
    public void SetPlayerInfo(string about, Action callback)
    {
        SendPlayerInfo(Player.displayName, Player.gender, Player.age, about, Player.genderFollow, Player.interestings, res =>
        {
            if (callback != null)
            {
                callback();
            }
        });
    }

    public void SetPlayerInfo(List<int> interests, Action<LogEventResponse> callback)
    {
        SendPlayerInfo(Player.displayName, Player.gender, Player.age, Player.about, Player.genderFollow, interests.ToArray(), callback);
    }

    /// <summary>
    /// The whole profile, as the profile wizard sends it.
    /// </summary>
    public void SetPlayerInfo(string displayName, int gender, int age, string about, int genderFollow, List<int> interests, Action<LogEventResponse> callback)
    {
        SendPlayerInfo(displayName, gender, age, about, genderFollow, interests.ToArray(), callback);
    }

    /// <summary>
    /// Every field goes with each update, so the server never sees a partial profile. The local
    /// profile changes only when the server accepts it. No coins are charged (isCostGem 0).
    /// </summary>
    private void SendPlayerInfo(string displayName, int gender, int age, string about, int genderFollow, int[] interests, Action<LogEventResponse> callback)
    {
        new LogEventRequest_updatePlayerInfo()
            .Set_displayName(displayName ?? string.Empty)
            .Set_gender(gender)
            .Set_age(age)
            .Set_about(about ?? string.Empty)
            .Set_genderFollow(genderFollow)
            .Set_interesting(BuildInterests(interests))
            .Set_isCostGem(0)
            .Send(res =>
            {
                if (res.HasErrors)
                {
                    Debug.LogError("updatePlayerInfo error: " + res.Errors.JSON);
                }
                else
                {
                    Player.displayName = displayName;
                    Player.gender = gender;
                    Player.age = age;
                    Player.about = about;
                    Player.genderFollow = genderFollow;
                    Player.interestings = interests;
                    SaveAvatars();
                    UpdatePlayerHandler.Invoke(Player);
                }

                if (callback != null)
                {
                    callback(res);
                }
            });
    }

    /// <summary>
    /// The interests go as an object holding the list: {"interesting": [0, 3]}.
    /// </summary>
    private static GSData BuildInterests(int[] interests)
    {
        var list = new List<object>();
        foreach (int interest in interests)
        {
            list.Add((long)interest);
        }

        return new GSRequestData(new Dictionary<string, object> { { "interesting", list } });
    }

    /// <summary>
    /// Claims the bonus for a completed profile, then reads the profile again so the new balance
    /// (and the coins-received popup) follows.
    /// </summary>
    public void BonusCoinUpdateInfoComplete(Action<LogEventResponse> callback)
    {
        new LogEventRequest_BonusCoinUpdateInfoComplete().Send(res =>
        {
            if (res.HasErrors)
            {
                Debug.LogError("BonusCoinUpdateInfoComplete error: " + res.Errors.JSON);
            }
            else
            {
                GetPlayerInfo();
            }

            if (callback != null)
            {
                callback(res);
            }
        });
    }

    #endregion

    #region Avatars

    /// <summary>
    /// Puts the photo in its slot, replacing the one there, and keeps it on this device.
    /// </summary>
    public void AddAvatarInfo(AvatarInfo avatarInfo)
    {
        for (int i = 0; i < Player.avatars.Count; i++)
        {
            if (Player.avatars[i].slot == avatarInfo.slot)
            {
                Player.avatars.RemoveAt(i);
                break;
            }
        }

        Player.avatars.Add(avatarInfo);
        Player.avatars.Sort((a, b) => a.slot.CompareTo(b.slot));
        SaveAvatar(avatarInfo);
        UpdatePlayerHandler.Invoke(Player);
    }

    /// <summary>
    /// Runs once the id is first known. Photos already chosen (the wizard can pick
    /// them before the profile arrives) are kept and saved; the other saved slots are read back.
    /// </summary>
    private void LoadAvatars()
    {
        SaveAvatars();

        var helper = SingletonPersistent<StorageTextureHelper>.Instance;
        foreach (int slot in LoadSavedSlots())
        {
            if (FindAvatar(slot) != null || helper == null)
            {
                continue;
            }

            Texture2D texture = helper.GetTexture2DByIdLocal(AvatarFileId(slot));
            if (texture != null)
            {
                Player.avatars.Add(new AvatarInfo { slot = slot, avatar = texture });
            }
        }

        if (FindAvatar(0) == null)
        {
            var main = new AvatarInfo { slot = 0 };
            Player.avatars.Add(main);
            if (!string.IsNullOrEmpty(Player.avatarLink) && Controller.Instance != null)
            {
                Controller.Instance.StartCoroutine(IE_DownloadAvatar(Player, main, Player.avatarLink));
            }
            else
            {
                main.avatar = DefaultAvatar();
            }
        }

        Player.avatars.Sort((a, b) => a.slot.CompareTo(b.slot));
    }

    /// <summary>
    /// A failed download leaves the default avatar, so views waiting for slot 0 go on.
    /// </summary>
    private IEnumerator IE_DownloadAvatar(PlayerInfo player, AvatarInfo info, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // Skipped when the player logged out meanwhile, or a photo was picked for the slot.
        if (player != Player || info.avatar != null)
        {
            yield break;
        }

        if (string.IsNullOrEmpty(www.error) && www.texture != null)
        {
            info.avatar = www.texture;
        }
        else
        {
            Debug.LogError("Avatar download failed: " + www.error);
            info.avatar = DefaultAvatar();
        }

        UpdatePlayerHandler.Invoke(Player);
    }

    private AvatarInfo FindAvatar(int slot)
    {
        foreach (var avatar in Player.avatars)
        {
            if (avatar.slot == slot)
            {
                return avatar;
            }
        }

        return null;
    }

    private static Texture2D DefaultAvatar()
    {
        return Controller.Instance != null ? Controller.Instance.GetDefaultAvatar() : null;
    }

    private void SaveAvatars()
    {
        foreach (var avatar in Player.avatars)
        {
            SaveAvatar(avatar);
        }
    }

    /// <summary>
    /// Needs the player's id; the default avatar is never saved, as it is what an empty slot 0
    /// shows anyway.
    /// </summary>
    private void SaveAvatar(AvatarInfo avatarInfo)
    {
        var helper = SingletonPersistent<StorageTextureHelper>.Instance;
        if (string.IsNullOrEmpty(Player.id) || helper == null || avatarInfo.avatar == null || avatarInfo.avatar == DefaultAvatar())
        {
            return;
        }

        helper.SaveTextureLocal(AvatarFileId(avatarInfo.slot), avatarInfo.avatar);
        List<int> slots = LoadSavedSlots();
        if (!slots.Contains(avatarInfo.slot))
        {
            slots.Add(avatarInfo.slot);
            StorageManager.Save(AVATAR_SLOTS_KEY + Player.id, JsonConvert.SerializeObject(slots));
        }
    }

    private List<int> LoadSavedSlots()
    {
        if (string.IsNullOrEmpty(Player.id))
        {
            return new List<int>();
        }

        return JsonConvert.DeserializeObject<List<int>>(StorageManager.LoadString(AVATAR_SLOTS_KEY + Player.id, "[]"));
    }

    private string AvatarFileId(int slot)
    {
        return AVATAR_FILE_PREFIX + Player.id + "_" + slot;
    }

    #endregion
}
