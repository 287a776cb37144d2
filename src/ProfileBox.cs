/*
 * Shows the current player's first avatar on a button that opens the "Profile" popup. The player
 * is read at init and replaced whenever the player manager raises its update event. Each refresh
 * starts a coroutine that waits until the first avatar entry holds a loaded image before passing
 * it to the avatar box.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ProfileBox : BaseView
{
    [SerializeField] private Button _profileButton;

    [SerializeField] private RawImage _avatarImage;

    [SerializeField] private AvatarBox _avatar;

    private PlayerInfo _playerInfo;

    protected override void OnInit()
    {
        base.OnInit();
        _playerInfo = PlayerManager.Instance.Player;
        UpdateInfo();
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _profileButton.onClick.AddListener(OnClickProfileButtonHandler);
        PlayerManager.Instance.UpdatePlayerHandler.AddListener(OnUpdatePlayerHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _profileButton.onClick.RemoveListener(OnClickProfileButtonHandler);
        PlayerManager.Instance.UpdatePlayerHandler.RemoveListener(OnUpdatePlayerHandler);
    }

    private void OnUpdatePlayerHandler(PlayerInfo player)
    {
        // Earlier coroutines are not stopped, so several may be waiting at once. They all read
        // this field rather than a copy, so any that finish use the newest player.
        _playerInfo = player;
        UpdateInfo();
    }

    private void OnClickProfileButtonHandler()
    {
        Zalvevik.Common.Popup.PopupManager.Instance.ShowPopup("Profile");
    }

    private void UpdateInfo()
    {
        StartCoroutine(CheckAvailableAvatar());
    }

    private IEnumerator CheckAvailableAvatar()
    {
        // Checked every frame; the count test comes first so an empty list is never indexed. If no
        // image ever arrives, the coroutine keeps waiting.
        yield return new WaitUntil(() => _playerInfo.avatars.Count > 0 && _playerInfo.avatars[0].avatar != null);
        _avatar.UpdateData(_playerInfo.avatars[0].avatar);
    }
}
