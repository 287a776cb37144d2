using System;
using System.Collections.Generic;

/// <summary>
/// A player's profile. PlayerManager keeps the signed-in player's; the older duel lobby also lists
/// other players with it and counts down their challenge state.
/// </summary>
public class PlayerInfo
{
    /// <summary>
    /// Seconds a waiting or retry challenge lasts; the lobby draws its fill as TimeCountDown / 120.
    /// </summary>
    public const float CHALLENGE_TIME = 120f;

    public class UserInfoWeibo
    {
        public string id;
        public string name;
        public string avatar_hd;
    }

    public string id;
    public string displayName;
    public string countryCode;
    /// <summary>
    /// The server's URL of the main avatar; empty when the player has none there.
    /// </summary>
    public string avatarLink;
    public string about;
    public int like;
    public int gem;
    /// <summary>
    /// 0 or 1, an index into the gender sprites.
    /// </summary>
    public int gender;
    /// <summary>
    /// The gender the player wants to meet, as chosen in the profile wizard.
    /// </summary>
    public int genderFollow;
    public int age;
    /// <summary>
    /// Indices into InterestingConfig.INTERESTINGS.
    /// </summary>
    public int[] interestings = new int[0];
    /// <summary>
    /// Kept in slot order, so the main avatar (slot 0) is first once it is known.
    /// </summary>
    public List<AvatarInfo> avatars = new List<AvatarInfo>();

    #region Older duel lobby

    public string dislayName;
    public string fb;
    public string urlAvatarUpload;
    public StatusAvatar statusavatar;
    public UserInfoWeibo userInfoWeibo = new UserInfoWeibo();
    public float TimeCountDown;
    public StatusChallenge StatusChallengeUser;
    /// <summary>
    /// Called once when TimeCountDown reaches zero.
    /// </summary>
    public Action<PlayerInfo> OnActionCountDownComplete;

    public void AddTimeCountDown(StatusChallenge status)
    {
        StatusChallengeUser = status;
        TimeCountDown = CHALLENGE_TIME;
    }

    public void SwitchStatusChallenge(StatusChallenge status)
    {
        StatusChallengeUser = status;
    }

    /// <summary>
    /// Called once a second by the lobby.
    /// </summary>
    public void DecreaseTimeCountDown()
    {
        if (TimeCountDown <= 0)
        {
            return;
        }

        TimeCountDown--;
        if (TimeCountDown <= 0)
        {
            TimeCountDown = 0;
            if (OnActionCountDownComplete != null)
            {
                OnActionCountDownComplete(this);
            }
        }
    }

    #endregion
}
