/*
 * Challenge notice with accept and reject buttons that closes itself five seconds after it is
 * enabled. UpdateInfo stores the challenger's id and name and shows their avatar, taken from
 * GameManager's cache or, failing that, fetched through GameSparksLoginManager and a download that
 * also fills the cache. Accepting draws three different song ids from the online list, stores them
 * on FaceDanceManager and passes them with the challenger to AcceptChallenge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Newtonsoft.Json;
using GameSparks.Api.Messages;

public class PanelNoti : PanelObject
{
    public string id_user;
    public string display_name;
    public Button BtnAccept;
    public Button BtnReject;
    public Image ImgAvatar;

    PlayerInfo player_info = new PlayerInfo();

    private Tween TweenKillPanel;

    private void OnEnable()
    {
        // The timer runs on unscaled time and is kept so rejecting can cancel it; the menu check
        // avoids closing through a destroyed MenuManager.
        TweenKillPanel = DOVirtual.DelayedCall(5, () => { if (!SingletonMono<MenuManager>.IsNull())
                                                                SingletonMono<MenuManager>.Instance.PanelManager.UnLoadPanel("PanelNoti");
        }, true);

        ZalvevikButton.ZalvevikAddListener(BtnAccept, BtnAccept_Click);
        ZalvevikButton.ZalvevikAddListener(BtnReject, BtnReject_Click);
    }

    public void UpdateInfo(string id, string name, System.Action onDone = null)
    {
        this.id_user = id;
        this.display_name = name;
        player_info.id = id;
        if (SingletonMono<GameManager>.Instance.DictionarySpriteAvatarCache.ContainsKey(player_info.id))
        {
            ImgAvatar.sprite = SingletonMono<GameManager>.Instance.DictionarySpriteAvatarCache[player_info.id];
        }
        else
        {
            GameSparksLoginManager.Instance.GetAvatarbyId(player_info, () =>
            {
                StartCoroutine(GetAvartarWithPlayerInfo(player_info));
            });
        }
    }
    void BtnAccept_Click()
    {
        // A copy, so the removals below leave GameManager's list as it was.
        List<SongProperty> list = new List<SongProperty>();
        list.AddRange(SingletonMono<GameManager>.Instance.ListSongOnline);

        // Integer Random.Range excludes the max, so the index runs from 1 to Count-1, and removing
        // each pick keeps the three ids distinct. With 5 songs the picks come from 1–4, then 1–3
        // of 4, then 1–2 of 3.
        var ran = Random.Range(1, list.Count);
        var id = list[ran].ID;
        FaceDanceManager.SongId = id;
        list.RemoveAt(ran);

        var ran1 = Random.Range(1, list.Count);
        var id1 = list[ran1].ID;
        FaceDanceManager.SongId1 = id1;
        list.RemoveAt(ran1);

        var ran2 = Random.Range(1, list.Count);
        var id2 = list[ran2].ID;
        FaceDanceManager.SongId2 = id2;

        SingletonPersistent<GameSparkController>.Instance.AcceptChallenge(id_user, display_name, id, id1, id2);
    }
    void BtnReject_Click()
    {
        if (!SingletonMono<MenuManager>.IsNull())
        {
            SingletonMono<MenuManager>.Instance.PanelManager.UnLoadPanel("PanelNoti");
            // Cancels the pending auto-close, since the panel is already closing.
            if(TweenKillPanel != null)
            {
                TweenKillPanel.Kill();
                TweenKillPanel = null;
            }
        }
    }

    System.Collections.IEnumerator GetAvartarWithPlayerInfo(PlayerInfo PlayerInfo)
    {
        yield return new WaitForEndOfFrame();

        UnityEngine.WWW www;
        // A failed request ends the download; the avatar is left as it is.
        do
        {
            www = new UnityEngine.WWW(PlayerInfo.urlAvatarUpload);
            yield return www;
            if (www.error != null)
            {
                www.Dispose();
                yield break;
            }
        }
        while (www.error != null);

        if (www.texture != null)
        {
            var texture = www.texture;
            ImgAvatar.sprite = Sprite.Create(www.texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f,0.5f));
            ImgAvatar.color = Color.white;
            ImgAvatar.enabled = true;
            // Add needs the id to be absent; UpdateInfo starts this download only when the cache
            // lacks it.
            SingletonMono<GameManager>.Instance.DictionarySpriteAvatarCache.Add(PlayerInfo.id, ImgAvatar.sprite);
            DestroyImmediate(www.texture);
            www.Dispose();
            Resources.UnloadUnusedAssets();
        }
    }

}
