/*
 * Fills a pooled scroll list with matchmaking players and loads their avatars into the shared
 * OnlineManager sprite cache, keyed by player id. InitDataOnline rebuilds the list from
 * MatchMakingPlayer.listPlayerInfo. AddDataOnline appends requested players to both the list and
 * listPlayerInfo. Each of them requests avatars for its first two entries and then starts
 * LoadAvatar, which starts at most two fetches per pass. LoadAvatar schedules the next pass 3.5
 * seconds later with a DOTween delayed call, until the cache holds as many avatars as there are
 * players. A player's avatar status picks between a Facebook Graph API request and a plain URL
 * download.
 */
using WMG_ScrollRect;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Facebook.Unity;

//Simple demo to list player joined room
public class ListItemInfoUser : PooledScrollRect<PlayerInfo, ItemInfoUser>
{
    UnityEngine.Coroutine CoroutineRunGetIconFacebook;
    int countGet;
	/// <summary>
	/// Handle of the pending delayed pass. KillTweenLoadAvatar, or a full cache, kills it to end
	/// the retry chain.
	/// </summary>
	Tween TweenLoadAvatar;

	public override void InitDataOnline(List<PlayerInfo> allData)
	{
		allData.Clear();
		for (int i = 0; i < MatchMakingPlayer.Instance.listPlayerInfo.Count; i++)
		{
			allData.Add(MatchMakingPlayer.Instance.listPlayerInfo[i]);

			// get 2 element dau tien de load avatar
			if (i < 2)
			{
				if (!OnlineManager.Instance.DictionarySpriteAvatar.ContainsKey(MatchMakingPlayer.Instance.listPlayerInfo[i].id))
				{
					GetIconFacebook(MatchMakingPlayer.Instance.listPlayerInfo[i]);
				}
			}
		}
		LoadAvatar();
    }

    public void LoadAvatar()
    {
        countGet = 0;
        // Passes continue while the cache holds fewer avatars than players. With 5 players they
        // continue up to 4 cached and stop at 5.
        if (OnlineManager.Instance.DictionarySpriteAvatar.Count < MatchMakingPlayer.Instance.listPlayerInfo.Count)
        {
            for (int i = 0; i < MatchMakingPlayer.Instance.listPlayerInfo.Count; i++)
            {
                // Once two fetches have started, reaching any further player schedules the next
                // pass and ends this one. If the loop runs out first, no pass is scheduled.
                if (countGet < 2)
                {
                    if (!OnlineManager.Instance.DictionarySpriteAvatar.ContainsKey(MatchMakingPlayer.Instance.listPlayerInfo[i].id))
                    {
                        GetIconFacebook(MatchMakingPlayer.Instance.listPlayerInfo[i]);
                        countGet++;
                    }

                }
				else
				{
					TweenLoadAvatar = DOVirtual.DelayedCall(3.5f, () =>
					{
						LoadAvatar();
					});
					break;
				}
            }
        }
        else
        {
			if (TweenLoadAvatar != null)
			{
				TweenLoadAvatar.Kill();
				TweenLoadAvatar = null;
			}
        }
    }

    void GetIconFacebook(PlayerInfo PlayerInfo)
	{
		if (PlayerInfo.statusavatar == StatusAvatar.UseFacebook)
		{
            if (!string.IsNullOrEmpty(PlayerInfo.fb))
            {
                // Asks for a 512 by 512 square picture. The sprite covers the whole texture, with
                // a centered pivot at 100 pixels per unit.
                FB.API("/" + PlayerInfo.fb + "/picture?type=square&height=512&width=512", Facebook.Unity.HttpMethod.GET, result =>
                {
                    if (result.Texture != null)
                    {
                        Texture2D texture = result.Texture;
                        // A player can be requested twice before the first reply arrives. For
                        // example, InitDataOnline and the LoadAvatar call right after it both ask
                        // for player 0. This check keeps a single sprite per id.
                        if (!OnlineManager.Instance.DictionarySpriteAvatar.ContainsKey(PlayerInfo.id))
                        {
                            OnlineManager.Instance.DictionarySpriteAvatar.Add(PlayerInfo.id, Sprite.Create(result.Texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100));
                        }
                    }
                });
            }
        }
        else if(PlayerInfo.statusavatar == StatusAvatar.UserUpload)
        {
            if(!string.IsNullOrEmpty(PlayerInfo.urlAvatarUpload))
            {
                RunGetAvatar(PlayerInfo);
            }
        }
    }

    void RunGetAvatar(PlayerInfo PlayerInfo)
    {
        StartCoroutine(GetAvartarWithUrl(PlayerInfo));
    }

    IEnumerator GetAvartarWithUrl(PlayerInfo PlayerInfo)
    {
        WWW www = new WWW(PlayerInfo.urlAvatarUpload);
        yield return www;
        if (www.texture != null)
        {
            Texture2D t = www.texture;
            if (!OnlineManager.Instance.DictionarySpriteAvatar.ContainsKey(PlayerInfo.id))
            {
                OnlineManager.Instance.DictionarySpriteAvatar.Add(PlayerInfo.id, Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100));
            }
            www.Dispose();
        }
    }

    public override void AddDataOnline(List<PlayerInfo> allData)
	{
		for (int i = 0; i < MatchMakingPlayer.Instance.listRequestPlayerInfo.Count; i++)
		{
			allData.Add(MatchMakingPlayer.Instance.listRequestPlayerInfo[i]);
			MatchMakingPlayer.Instance.listPlayerInfo.Add(MatchMakingPlayer.Instance.listRequestPlayerInfo[i]);
			// get 2 element dau tien de load avatar
			if (i < 2)
			{
				if (!OnlineManager.Instance.DictionarySpriteAvatar.ContainsKey(MatchMakingPlayer.Instance.listRequestPlayerInfo[i].id))
				{
					GetIconFacebook(MatchMakingPlayer.Instance.listRequestPlayerInfo[i]);
				}
			}
		}
		LoadAvatar();
    }

	public void KillTweenLoadAvatar()
	{
		if (TweenLoadAvatar != null)
		{
			TweenLoadAvatar.Kill();
			TweenLoadAvatar = null;
		}
	}
}
