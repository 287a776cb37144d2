/*
 * Holds one chat message and requests its translation. Translate sets a private guard before
 * calling MessageManager and never clears it, so each message object sends at most one request.
 * When the result arrives it stores the text, sets IsTranslating and passes the text to
 * UpdateTranslateHandler.
 */
using System;
using UnityEngine;

public class ChatFriendData
{
    public int Id { get; set; }
    public string UserIdChat { get; set; }
    public string Name { get; set; }
    public string AvatarUrl { get; set; }
    public string ChatTime { get; set; }
    public string Content { get; set; }
    public bool IsNewMsg { get; set; }
    public float Height { get; set; }
    public bool IsOther { get; set; }

    public bool IsTranslating { get; set; }

    /// <summary>
    /// nội dung khi đã dịch
    /// </summary>
    public string TranslateText { get; set; }

    bool processing;

    public Action<string> UpdateTranslateHandler;
    public void Translate(string region)
    {
        if (processing)
            return;
        processing = true;
        MessageManager.Instance.Translate(Content, region, (newcontent) =>
        {
            // IsTranslating is set only when the result comes back.
            IsTranslating = true;
            TranslateText = newcontent;

            if (UpdateTranslateHandler != null)
                UpdateTranslateHandler(TranslateText);
            
        });
    }
}
public class ChatFriendModel
{
}
