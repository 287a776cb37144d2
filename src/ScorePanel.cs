/*
 * Fills one score board row. Active sets the rank, name and score text, then asks GameSparks for
 * the player's avatar URL at size 256. On success it starts a coroutine that downloads the image
 * and makes it the row's sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class ScorePanel : MonoBehaviour {

    public Text rankTxt;
    public Text displayNameTxt;
    public Text scoreTxt;
    public Image avartatImg;

    public GameObject AnimLoading;

    public void Active(int _rank, string _id, string _displayName, string _score)
    {
        rankTxt.text = _rank.ToString();
        displayNameTxt.text = _displayName;
        scoreTxt.text = _score;

        LogEventRequest_GetAvatarURL logEventRequest_GetAvatarURL = new LogEventRequest_GetAvatarURL();
        logEventRequest_GetAvatarURL.Set_playerID(_id);
        logEventRequest_GetAvatarURL.Set_size(256);
        logEventRequest_GetAvatarURL.Send((LogEventResponse rs) =>
        {
            if (rs.HasErrors)
            {
                Debug.Log(rs.HasErrors.ToString());
            }
            else
            {
                StartCoroutine(GetAvartarWithPlayerInfo(rs.ScriptData.GetString("URL")));
            }
        });
    }

    IEnumerator GetAvartarWithPlayerInfo(string url)
    {
        yield return new WaitForEndOfFrame();
        WWW www = new WWW(url);

        // Wait until download is done
        yield return www;

        // assign texture
        if (www.error != null)
        {
            Debug.LogError("Dowload avartar error !!!");
        }

        // A download error is only logged. The texture is still read, and the sprite is set
        // whenever the texture is non-null.
        Texture2D temp = www.texture;
        if (temp != null)
        {
            avartatImg.sprite = Sprite.Create(temp, new Rect(0, 0, temp.width, temp.height), new Vector2(0.5f, 0.5f));
            avartatImg.color = Color.white;

            DestroyImmediate(www.texture);
            www.Dispose();
        }
    }
}
