/*
 * Slide-in banner announcing new messages from one chat friend. It animates in on init and
 * schedules its own hide through GameUtils.RunDelay; tapping it looks up the contact, opens the
 * chat popup and hides early. Hiding slides it back out and then destroys the GameObject.
 * UpdateData fills the avatar, name and unread count.
 */
using Zalvevik.Common.Popup;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MessageNotificationItem : BaseView {
	[SerializeField] private AvatarBox _avatarBox;
	[SerializeField] private Text _nameText;
	[SerializeField] private Text _countMessageText;
	[SerializeField] private Button _openChatButton;
	/// <summary>
	/// Becomes true as soon as hiding starts, before the GameObject is destroyed at the end of the
	/// tween.
	/// </summary>
	public bool IsDestroy;
	private ChatFriendData _chatFriend;
	/// <summary>
	/// Keeps the slide-out and Destroy to one run when the delayed hide and a tap both call Hide.
	/// </summary>
	private bool _isHide;
	
	private RectTransform rectTransform => (RectTransform) transform;
	
	protected override void OnAddEvent(){
		base.OnAddEvent();
		_openChatButton.onClick.AddListener(OnOpenChatHandler);
	}

	protected override void OnRemoveEvent(){
		base.OnRemoveEvent();
		_openChatButton.onClick.RemoveListener(OnOpenChatHandler);
	}

	protected override void OnInit(){
		base.OnInit();
		Show();
	}

	void Hide(){
		if(_isHide){
			return;
		}

		_isHide = true;
		IsDestroy = true;
		// Slides back to the same (0,200) offset Show starts from, then destroys the whole
		// GameObject.
		rectTransform.DOAnchorPos(new Vector3(0, 200), 0.4f).SetEase(Ease.OutBack).OnComplete(() => {
			Destroy(gameObject);
		});
	}

	void OnOpenChatHandler(){
		if(_chatFriend != null){
			ContactStorage.Instance.GetContact(_chatFriend.UserIdChat, (ContactData contact) => {
				// The id check drops a reply for an earlier friend if UpdateData swapped
				// _chatFriend while the lookup was pending.
				if(GameUtils.IsAlive(this) && contact != null && contact.id == _chatFriend.UserIdChat){
					PopupManager.Instance.ShowPopup("ChatFriend", ChatFriendViewPopup.BuildData(contact), 0f);
					Hide();
				}
			});
		}
	}

	public void UpdateData(ChatFriendData chatFriend){
		_chatFriend = chatFriend;
		_avatarBox.UpdateData(_chatFriend.UserIdChat, _chatFriend.AvatarUrl);
		_nameText.text = _chatFriend.Name;
		// Two unread messages give the text "2 new message.".
		_countMessageText.text = MessageManager.Instance.GetUnread(_chatFriend.UserIdChat) + " new message.";
	}

	public void Show(){
		// Starts 200 units above its resting anchor and eases down to (0,0) over 0.4 seconds.
		rectTransform.anchoredPosition = new Vector3(0, 200);
		rectTransform.DOAnchorPos(new Vector3(0, 0), 0.4f).SetEase(Ease.OutBack);
		GameUtils.RunDelay(this, () => {
			Hide();
		}, 3);
	}
}
