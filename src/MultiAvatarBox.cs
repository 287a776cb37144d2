/*
 * Shows one avatar at a time from a list of URLs and changes it on horizontal swipes reported by a
 * SwipeDirection. SetAvatar stores the player and URLs and resets the index. A box is built only
 * when a swipe moves the index. Each change clones a template AvatarBox that slides in from one
 * side, while the previous clone slides out the other way and is destroyed after the same 0.5
 * tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MultiAvatarBox : BaseView
{
    [SerializeField]
    private AvatarBox _baseAvatar;
    [SerializeField]
    private SwipeDirection _swipeDirection;

    private int _current;
    private string[] _avatarUrls;
    private string _playerId;
    private AvatarBox _currentBox;

    private RectTransform rectTransform => transform as RectTransform;

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _swipeDirection.SwipeHandler += _swipeDirection_SwipeHandler;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _swipeDirection.SwipeHandler -= _swipeDirection_SwipeHandler;
    }

    private void _swipeDirection_SwipeHandler(Swipe swipe)
    {
        switch (swipe)
        {
            case Swipe.right:
                // Swipes stop at either end of the list; there is no wraparound.
                if (_current + 1 < _avatarUrls.Length)
                {
                    _current++;
                    LoadCurrentAvatar(false);
                }
                break;
            case Swipe.left:
                if (_current - 1 >= 0)
                {
                    _current--;
                    LoadCurrentAvatar(true);
                }
                break;
        }
    }

    public void SetAvatar(string playerId, string[] avatarUrls)
    {
        _playerId = playerId;
        _avatarUrls = avatarUrls;
        _current = 0;
    }

    private void LoadCurrentAvatar(bool isLeft)
    {
        if (_currentBox != null)
        {
            // The old box leaves on the side opposite the new box's entry. For example, with width
            // 400 a right swipe (isLeft false) sends the old box to -400 and brings the new one in
            // from +400.
            _currentBox.transform.DOLocalMoveX(!isLeft ? -rectTransform.rect.width : +rectTransform.rect.width, 0.5f);
            Destroy(_currentBox.gameObject, 0.5f);
        }

        _currentBox = CreateAvatarBox();
        _currentBox.UpdateData(_playerId + "_" + _playerId, _avatarUrls[_current]);
        _currentBox.transform.localPosition = new Vector3(isLeft ? -rectTransform.rect.width : +rectTransform.rect.width, 0f, 0f);
        _currentBox.transform.DOLocalMove(Vector3.zero, 0.5f);
    }

    private AvatarBox CreateAvatarBox()
    {
        var item = Instantiate(_baseAvatar);
        item.gameObject.SetActive(true);
        // SetParent keeps the world position, so scale and local position are reset afterwards.
        item.transform.SetParent(transform);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        return item;
    }
}
