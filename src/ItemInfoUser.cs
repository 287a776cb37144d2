/*
 * Fills a pooled scroll row with one player's name and avatar. Setup records which player the row
 * now shows and calls GetIcon. GetIcon uses the shared avatar cache in OnlineManager when it can.
 * Otherwise it starts one of three loads: a Weibo image download, a Facebook Graph picture
 * request, or a delayed download of an uploaded avatar URL. Rows are reused while loads are still
 * pending, so each load compares the id it started with against idPlayer or idFBUser before it
 * touches the image.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using Facebook.Unity;

public class ItemInfoUser : PooledScrollRectElement<PlayerInfo>
{

    public Image ImgAvatar;
    public Text TextName;
    public GameObject AnimLoading;
    string idFBUser;
    string idPlayer;
    /// <summary>
    /// Tint on the empty avatar while a load is pending; cache hits, default sprites and finished
    /// Facebook or URL loads set the color back to white.
    /// </summary>
    Color32 ColorBlue = new Color32(32, 23, 73, 255);

    /// <summary>
    /// Retry counter for failed Graph requests; it belongs to the row element and is never reset,
    /// so the 100-retry limit covers every player this element ever shows, not one request.
    /// </summary>
    int countFail = 0;
    public override void Setup(int placement, List<PlayerInfo> allData)
    {
        // Stored before any load starts so the URL and Weibo coroutines can tell whether the row
        // still shows the same player when their download finishes.
        idPlayer = allData[placement].id;
        GetIcon(allData[placement], placement);

        // The Facebook id used to filter late Graph results is cleared for rows with a
        // Weibo id.
        if (string.IsNullOrEmpty(allData[placement].userInfoWeibo.id))
        {
            TextName.text = allData[placement].dislayName;
            idFBUser = allData[placement].fb;
        }
        else
        {
            TextName.text = allData[placement].userInfoWeibo.name;
            idFBUser = null;
        }
    }
    public void GetIcon(PlayerInfo playerInfo, int placement)
    {
        // Weibo avatars are shown through overrideSprite, which hides any sprite set below, so a
        // reused row must drop the previous one first.
        ImgAvatar.overrideSprite = null;
        if (OnlineManager.Instance.DictionarySpriteAvatar.ContainsKey(playerInfo.id))
        {
            ImgAvatar.sprite = OnlineManager.Instance.DictionarySpriteAvatar[playerInfo.id];
            AnimLoading.gameObject.SetActive(false);
            ImgAvatar.color = Color.white;
        }
        else
        {
            ImgAvatar.sprite = null;
            AnimLoading.gameObject.SetActive(true);
            ImgAvatar.color = ColorBlue;

            // Order of checks: a Weibo id wins; without a Facebook id only an uploaded avatar is
            // fetched, else a gender default is shown; with a Facebook id GetIconFacebook chooses
            // by statusavatar.
            if (!string.IsNullOrEmpty(playerInfo.userInfoWeibo.id))
            {
                StartCoroutine(GetIconWeibo(playerInfo.userInfoWeibo.avatar_hd));
            }
            else if (string.IsNullOrEmpty(playerInfo.fb))
            {
                if (playerInfo.statusavatar == StatusAvatar.UserUpload)
                {
                    GetIconFacebook(playerInfo);

                }
                else
                {
                    // Gender 1 gives the male default and anything else the female one.
                    if (playerInfo.gender == 1)
                    {
                        ImgAvatar.sprite = OnlineManager.Instance.SpriteMale;
                    }
                    else
                    {
                        ImgAvatar.sprite = OnlineManager.Instance.SpriteFemale;
                    }

                    AnimLoading.gameObject.SetActive(false);
                    ImgAvatar.color = Color.white;
                }
            }
            else
            {
                GetIconFacebook(playerInfo);
            }



        }
    }

    void GetIconFacebook(PlayerInfo PlayerInfo)
    {


        // Only UseFacebook and UserUpload start a request; for any other status the spinner and
        // blue tint set in GetIcon stay.
        if (PlayerInfo.statusavatar == StatusAvatar.UseFacebook)
        {


            FB.API("/" + PlayerInfo.fb + "/picture?type=square&height=512&width=512", HttpMethod.GET, delegate (IGraphResult result)
            {
                // The result is dropped unless the row still holds this player's Facebook id;
                // Setup sets idFBUser to null for Weibo rows, so those never match.
                if (idFBUser == PlayerInfo.fb)
                {
                    // An error resends the same request until countFail reaches 100; after that an
                    // errored result falls through to the texture check.
                    if (result.Error != null && countFail < 100)
                    {
                        countFail++;
                        GetIconFacebook(PlayerInfo);
                        return;
                    }
                    else if (result.Texture != null)
                    {
                        Texture2D tx = result.Texture;
                        if (ImgAvatar != null)
                        {
                            ImgAvatar.sprite = Sprite.Create(result.Texture, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f));


                            AnimLoading.gameObject.SetActive(false);
                            ImgAvatar.color = Color.white;


                            // The first sprite stored for a player id stays in the cache; later
                            // loads only update this row.
                            if (!OnlineManager.Instance.DictionarySpriteAvatar.ContainsKey(PlayerInfo.id))
                            {
                                OnlineManager.Instance.DictionarySpriteAvatar.Add(PlayerInfo.id, ImgAvatar.sprite);
                            }
                        }


                    }

                }
            });


        }
        else if (PlayerInfo.statusavatar == StatusAvatar.UserUpload)
        {

            RunGetAvatar(PlayerInfo);

        }
    }

    void RunGetAvatar(PlayerInfo PlayerInfo)
    {
        DOVirtual.DelayedCall(0.25f, () =>
        {
            StartCoroutine(GetAvartarWithUrl(PlayerInfo));
        });
    }

    IEnumerator GetAvartarWithUrl(PlayerInfo PlayerInfo)
    {
        WWW www = new WWW(PlayerInfo.urlAvatarUpload);
        yield return www;

        if (www.texture != null)
        {

            Texture2D tx = www.texture;

            // The sprite is cached even if the row has since been reused for another player, so a
            // later GetIcon for this player finds it.
            if (!OnlineManager.Instance.DictionarySpriteAvatar.ContainsKey(PlayerInfo.id))
            {
                OnlineManager.Instance.DictionarySpriteAvatar.Add(PlayerInfo.id, Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f), 100));
            }
            if (ImgAvatar != null && idPlayer == PlayerInfo.id)
            {

                ImgAvatar.sprite = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f));
                AnimLoading.gameObject.SetActive(false);
                ImgAvatar.color = Color.white;



            }


            www.Dispose();

        }

    }
    IEnumerator GetIconWeibo(string url)
    {

        // Captured before the download because Setup may reuse the row and change idPlayer while
        // it waits.
        string requestId = idPlayer;
        WWW www = new WWW(url);
        yield return www;

        if (www.texture != null)
        {

            Texture2D tx = www.texture;

            if (requestId == idPlayer)
            {
                // Unlike the other paths, the Weibo image is not cached and goes into
                // overrideSprite, so each Setup for a Weibo player without a cached sprite
                // downloads it again.
                ImgAvatar.overrideSprite = Sprite.Create(www.texture, new Rect(0, 0, tx.width, tx.height), new Vector2(0.5f, 0.5f), 100);
                AnimLoading.gameObject.SetActive(false);
            }

            www.Dispose();
        }
    }

}
