/*
 * Opens the history panel by sliding the top menu down and closes it by sliding the menu back up.
 * Both moves are DOTween relative moves of 260 units over 0.3 seconds. isAnimation rejects a
 * second swipe while a tween is running.
 */
using Zalvevik.Common.Popup;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HistoryViewController : MonoBehaviour
{
    public RectTransform topMenuRect;
    public GameObject historyPanel;
    public GameObject swipeMenuObj;
    private bool isAnimation = false;
    public GameObject animTutorialObj;
    public GameObject tutorialObj;
    float time_move_animtion = 0.3f;
    int distance_move_animation = 260;

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    public void OnCellClick(ContactData data)
    {
        Debug.Log(data.id);
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
        swipeMenuObj.SetActive(true);
    }

    private void onSendMessageFriend(ContactData data)
    {

        Debug.Log("onSendMessageFriend id: " + data.id);
        PopupManager.Instance.ShowPopup("ChatFriend", ChatFriendViewPopup.BuildData(data));
    }
    public void OnSwipeDown()
    {
        // Opening works only in the Main state, while OnSwipeUp has no such check.
        if (MainManager.Instance.gameState != MainManager.GameState.Main) return;
        if (!historyPanel.gameObject.activeSelf && !isAnimation)
        {
            historyPanel.gameObject.SetActive(true);
            isAnimation = true;
            // Counts every opening. From the fourth opening on (a stored value of 4, which is
            // above 3), the animated tutorial hides and the static tutorial shows.
            DataManager.SetInt(SaveTag.SHOW_TUTORIAL_HISTORY, DataManager.GetInt(SaveTag.SHOW_TUTORIAL_HISTORY, 0) + 1);
            topMenuRect.DOAnchorPosY(-distance_move_animation, time_move_animtion).SetRelative(true).OnComplete(() =>
            {
                isAnimation = false;
            });

            if (DataManager.GetInt(SaveTag.SHOW_TUTORIAL_HISTORY, 0) > 3)
            {
                animTutorialObj.SetActive(false);
                tutorialObj.SetActive(true);
            }
        }
    }

    public void OnSwipeUp()
    {

        if (historyPanel.gameObject.activeSelf && !isAnimation)
        {
            isAnimation = true;
            // Moving up by the same relative distance undoes the downward move, and the panel is
            // deactivated only once the tween finishes.
            topMenuRect.DOAnchorPosY(distance_move_animation, time_move_animtion).SetRelative(true).OnComplete(() =>
            {
                isAnimation = false;
                historyPanel.gameObject.SetActive(false);

            });
        }
    }

}
