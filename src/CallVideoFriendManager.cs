/*
 * Shows a friend's name during a video call and, when back is pressed, animates the button,
 * disconnects TwilioController and unloads this view's GameObject.
 */
using GameSparks.Api.Responses;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class CallVideoFriendManager : BaseView
{
    public Button backBtn;
    public Text nameTxt;
    private ContactData data;
    void Awake()
    {
        backBtn.onClick.AddListener(onReturnHome);
    }

    /// <summary>
    /// Call this before the view is shown, because it stores the contact and fills nameTxt from
    /// data.name.
    /// </summary>
    public void Init(ContactData data)
    {
        this.data = data;
        nameTxt.text = data.name;
    }

    void onPlayGameClick()
    {
        Debug.Log("onPlayGameClick");
    }

    void onReturnHome()
    {
        Utilities.AnimationButtonClick(backBtn.transform, true);
        Debug.Log("onReturnHome");
        SingletonComponent<TwilioController>.Instance.Disconnect();
        Utilities.UnloadGameObject(gameObject);
    }
}
