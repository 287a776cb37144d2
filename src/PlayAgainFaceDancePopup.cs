/*
 * Asks the player whether to accept an opponent's play-again invitation and shows the opponent's
 * icon and name. The matching button runs the stored yes or no callback, and the popup unloads
 * itself either way.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayAgainFaceDancePopup : ClosePanel
{
    public Image avatarImg;
    public Text nameTxt;
    private System.Action callbackYes;
    private System.Action callbackNo;

    public Button okBtn;
    public Button cancelBtn;

    void Start()
    {
        okBtn.onClick.AddListener(onOKClick);
        cancelBtn.onClick.AddListener(onCancelClick);
    }

    public void InitData(ContactData data, System.Action _callbackYes = null, System.Action _callbackNo = null)
    {
        avatarImg.sprite = LoadIcons.Instance.GetIcon(data.id);
        nameTxt.text = data.name + " invite play again game?";
        // A null argument keeps the callback stored earlier, so calling InitData again can't clear
        // a handler that is already set.
        if (_callbackYes != null)
        {
            callbackYes = _callbackYes;
        }

        if (_callbackNo != null)
        {
            callbackNo = _callbackNo;
        }
    }

    private void onOKClick()
    {
        if (callbackYes != null)
        {
            Debug.Log("ok play again");
            callbackYes.Invoke();
        }
        
        // The popup unloads even when no callback is set.
        Utilities.UnloadGameObject(gameObject);
    }

    private void onCancelClick()
    {
        if (callbackNo != null)
        {
            Debug.Log("no play again");
            callbackNo.Invoke();
        }
        
        Utilities.UnloadGameObject(gameObject);
    }
}
