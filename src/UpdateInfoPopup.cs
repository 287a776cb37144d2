/*
 * Lets the player edit their about text and their avatar images. OnShow fills the avatar boxes and
 * the input field, then shows how many characters remain. OnDeactive writes the about text back to
 * the player and sends it, with the selected interests, through SetPlayerInfo. Choosing an image
 * in a slot updates that slot's avatar box and the player's avatar list.
 */
using Zalvevik.Common.Popup;
using UnityEngine.UI;

using UnityEngine;

public class UpdateInfoPopup : BasePopup
{
    [SerializeField] ImagePick[] _imagePicks;
    [SerializeField] AvatarBox[] _avatars;
    [SerializeField] InputField inputField;
    [SerializeField] Text limitAboutTxt;
    [SerializeField] InterestingView interestingView;

    public override string PopupName => "UpdateInfo";

    protected override void OnShow(object data)
    {
        base.OnShow(data);
        // Avatars are drawn by list position, not by slot; _avatars needs at least as many entries
        // as the player has avatars.
        for (int i = 0; i < PlayerManager.Instance.Player.avatars.Count; i++)
        {
            _avatars[i].UpdateData(PlayerManager.Instance.Player.avatars[i].avatar);
        }

        inputField.text = PlayerManager.Instance.Player.about;
        ValueChangeCheck();
    }

    protected override void OnDeactive()
    {
        base.OnDeactive();
        PlayerManager.Instance.Player.about = inputField.text;
        PlayerManager.Instance.SetPlayerInfo(PlayerManager.Instance.Player.about, null);
        PlayerManager.Instance.SetPlayerInfo(interestingView.GetIsInteresting(), null);

    }

    protected override void OnInit()
    {
        base.OnInit();

        // Registered once in OnInit rather than in OnAddEvent, so it stays attached for the
        // popup's lifetime.
        inputField.onValueChanged.AddListener((string a) =>
        {
            ValueChangeCheck();
        });

        for (int i = 0; i < _imagePicks.Length; i++)
        {
            // A separate method gives each lambda its own index. A for-loop variable is shared
            // across iterations, so capturing i directly would hand every lambda the final value.
            AddIndexImagePick(i);
        }
    }

    void ValueChangeCheck()
    {
        // For example, a limit of 150 with 40 typed characters shows 110.
        limitAboutTxt.text = (inputField.characterLimit - inputField.text.Length).ToString();
    }

    void AddIndexImagePick(int index)
    {
        _imagePicks[index].SelectImageHandler = (Texture2D tex) =>
        {
            OnSelectImageHandler(tex, index);
        };
    }

    void OnSelectImageHandler(Texture2D texture, int index)
    {
        _avatars[index].UpdateData(texture);
        bool found = false;
        // There is no break, so every entry with the matching slot gets the texture; if none
        // matches, a new AvatarInfo is added for that slot.
        for (int i = 0; i < PlayerManager.Instance.Player.avatars.Count; i++)
        {
            if (PlayerManager.Instance.Player.avatars[i].slot == index)
            {
                PlayerManager.Instance.Player.avatars[i].avatar = texture;
                found = true;
            }
        }

        if (!found)
        {
            AvatarInfo avatar = new AvatarInfo(){
                slot = index,
                avatar = texture
            };
             PlayerManager.Instance.AddAvatarInfo(avatar);
        }
    }
}
