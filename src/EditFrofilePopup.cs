/*
 * Lets the player edit their display name and age: OnShow fills both fields from PlayerManager's
 * current player, and the OK button validates them before saving.
 */
using Zalvevik.Common.Popup;
using GameSparks.Api.Responses;
using UnityEngine;
using UnityEngine.UI;

public class EditFrofilePopup : BasePopup
{
    public InputField nameIP;
    public InputField ageIP;
    public Button okBtn;
    public GameObject loadingPanel;
    public override string PopupName {
        get {
            return "EditProfile";
        }
    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);
        nameIP.text = PlayerManager.Instance.Player.displayName;
        ageIP.text = PlayerManager.Instance.Player.age.ToString();
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        okBtn.onClick.AddListener(onOKClick);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        okBtn.onClick.RemoveListener(onOKClick);
    }

    void onOKClick()
    {
        string nameStr = nameIP.text;
        // The bounds are inclusive, so a name exactly MIN_NAME or MAX_NAME characters long passes.
        if(nameStr.Length < Constant.MIN_NAME || nameStr.Length > Constant.MAX_NAME)
        {
            Extension.ShowAlert("Your username must be bettween "+ Constant.MIN_NAME+" and "+ Constant.MAX_NAME+ " characters long.");
            return;
        }
        int age;
        // TryParse fails on empty or non-numeric text, which is handled like an out-of-range age
        // and opens the age error popup.
        if(!int.TryParse(ageIP.text, out age) || age < Config.MIN_AGE || age > Config.MAX_AGE)
        {
            Debug.Log("Hmm something wrong with your age!");
            Controller.Instance.ShowPopupErrorAge();
            return;
        }
        loadingPanel.SetActive(true);
        // The loading panel stays up until this callback runs, and the popup then hides itself
        // whatever the response holds.
        PlayerManager.Instance.SetPlayerInfo(nameStr,age,(response) =>
        {
            loadingPanel.SetActive(false);
            HidePopupSelf();
        });
    }
}
