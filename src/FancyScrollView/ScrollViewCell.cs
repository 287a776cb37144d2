/*
 * Defines two FancyScrollView cell types and the context used by the video list. ScrollViewCell
 * shows a contact's name and avatar, a report button, and one action button whose label and
 * handler depend on whether FriendManager counts the contact as a friend or as already sent a
 * request. It re-evaluates that button when FriendManager raises a deny or accept event for the
 * same id. ReplayVideoCell hands its VideoData to a VideoPlay and adds itself to
 * ReplayVideoPopup.replayVideoCells. Both cells pause an Animator at a normalized time equal to
 * their scroll position and pass presses to their context.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace FancyScrollView
{
    public class ScrollViewCell : FancyScrollViewCell<ContactData, ScrollViewContext>
    {
        /// <summary>
        /// Hashed once so each position update can play the "scroll" state by id.
        /// </summary>
        static readonly int scrollTriggerHash = Animator.StringToHash("scroll");

        [SerializeField] Animator animator = default;
        [SerializeField] Text message = default;
        [SerializeField] AvatarBox _avatar = default;
        [SerializeField] Button button = default;
        [SerializeField] Text desButtonTxt = default;
        [SerializeField] Button actionBtn = default;
        [SerializeField] Button reportBtn = default;
        ScrollViewContext context;
        ContactData _data;

        float currentPosition = 0;
        /// <summary>
        /// Anchors stretch the cell over its parent, then the animator shows the current position.
        /// </summary>
        void Start()
        {
            RectTransform rect = transform as RectTransform;
            rect.anchorMax = Vector2.one;
            rect.anchorMin = Vector2.zero;
            rect.anchoredPosition3D = Vector3.zero;
            UpdatePosition(currentPosition);
   
            // These listeners are added in Start, which runs once per component, so they do not
            // pile up across enable cycles.
            button.onClick.AddListener(OnPressedCell);
            reportBtn.onClick.AddListener(onReportClick);
        }

        void OnEnable()
        {
            UpdatePosition(currentPosition);
            // Paired with the removals in OnDisable, so a hidden or recycled cell stops reacting
            // to friend events.
            FriendManager.Instance.denyAddFriendHandler.AddListener(FriendManager_HandleDenyFriendCall);
            FriendManager.Instance.receiverFriendAccept.AddListener(FriendManager_receiverFriendAccept);
        }
        void OnDisable()
        {
            FriendManager.Instance.denyAddFriendHandler.RemoveListener(FriendManager_HandleDenyFriendCall);
            FriendManager.Instance.receiverFriendAccept.RemoveListener(FriendManager_receiverFriendAccept);
        }

        private void FriendManager_receiverFriendAccept(ContactData data) {
            if(_data != null && _data.id == data.id)
            {
                UpdateButton();
            }
        }

        private void FriendManager_HandleDenyFriendCall(string id) {
            if(_data != null && _data.id == id)
            {
                UpdateButton();
            }
        }

        private void onReportClick() {
            Debug.Log("report click");
            Controller.Instance.ReportUser(_data);
        }

        public override void SetContext(ScrollViewContext context)
        {
            this.context = context;
        }

        public override void UpdateContent(ContactData itemData)
        {
            // Content is ignored until SetContext has run, and receiving the same object again
            // skips the avatar and button refresh.
            if (context == null) return;
            if(_data == itemData) return;
            _data = itemData;
            message.text = itemData.name;
            _avatar.UpdateData(itemData.id,itemData.avatarURL);
            UpdateButton();
        }

        void UpdateButton() {
            reportBtn.gameObject.SetActive(!_data.isReport);
            // Clearing listeners first keeps handlers from stacking each time the state is
            // re-evaluated; friend status is checked before a pending request, and only the friend
            // and default branches attach a handler.
            actionBtn.onClick.RemoveAllListeners();
            if(FriendManager.Instance.IsFriend(_data))
            {
                desButtonTxt.text = "Send Message";
                actionBtn.interactable = true;
                actionBtn.onClick.AddListener(onSendMessageFriend);
            }
            else if(FriendManager.Instance.HasSendRequest(_data.id))
            {
                actionBtn.interactable = false;
                desButtonTxt.text = "Friend Request Send";
            }
            else
            {
                actionBtn.interactable = true;
                desButtonTxt.text = "Add Friend";
                actionBtn.onClick.AddListener(onAddFriendClick);
            }
        }
        void onAddFriendClick()
        {
            Debug.Log("onAddFriendClick");
            // With gem at 300 or more, the confirm sends the request only when the player accepts;
            // below 300, the same message is shown and its callback opens the Shop whatever the
            // answer.
            if(PlayerManager.Instance.Player.gem >= 300)
            {
                Extension.Confirm("Notice","You need [COIN] coins to send friend request".Replace("[COIN]",300.ToString()), oke =>
                {
                    SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
                    if (oke)
                    {
                        FriendManager.Instance.SendRequestFriendHistory(_data.id, res =>
                        {
                            if(res.HasErrors)
                            {
                                // The error message is shown 0.5 seconds later through
                                // GameUtils.RunDelay on this cell.
                                GameUtils.RunDelay(this,()=>{
                                    Extension.Message("Something error!!!","Send friend request error!!");
                                },0.5f);
                                return;
                            }
                            // On success the button is switched to the pending-request look
                            // directly, the same state UpdateButton gives when HasSendRequest is
                            // true.
                            actionBtn.interactable = false;
                            desButtonTxt.text = "Friend Request Send";
                            Extension.ShowAlert("Has been sent request friend");
                        });
                    }
                },0);
            }
            else
            {
                Extension.Confirm("Notice","You need [COIN] coins to send friend request".Replace("[COIN]",300.ToString()), oke =>
                {
                    Zalvevik.Common.Popup.PopupManager.Instance.ShowPopup("Shop",null,0);
                },0);
            }
        }

        void onSendMessageFriend()
        {
            Zalvevik.Common.Popup.PopupManager.Instance.ShowPopup("ChatFriend",ChatFriendViewPopup.BuildData(_data),0);
        }

        public override void UpdatePosition(float position)
        {
            // The position is stored so OnEnable can replay it; speed 0 freezes the animator at
            // that normalized time, so 0.5 holds the frame halfway through the scroll clip.
            currentPosition = position;
            animator.Play(scrollTriggerHash, -1, position);
            animator.speed = 0;
        }

        // セルが押された時に呼ばれるメソッド

        void OnPressedCell()
        {
            if (context != null)
            {
                context.OnPressedCell(this);
            }
        }
    }

    /// <summary>
    /// Carries the selection and press callbacks for ReplayVideoCell; the index starts at -1, so
    /// assigning any valid index for the first time raises OnSelectedIndexChanged.
    /// </summary>
    public class ReplayVideoContext
    {
        /// <summary>
        /// 選択されたインデックス
        /// </summary>
        int selectedIndex = -1;

        /// <summary>
        /// セルが押された時に呼ばれる Action
        /// </summary>
        public Action<ReplayVideoCell> OnPressedCell;

        /// <summary>
        /// 選択されたインデックスが変更された時に呼ばれる Action
        /// </summary>
        public Action<int> OnSelectedIndexChanged;

        /// <summary>
        /// 選択されたインデックス
        ///
        /// 値が変更された時に OnSelectedIndexChanged が呼ばれる
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                // Repeated assignments of the same value are silent; setting 3 twice raises the
                // callback once.
                var changed = selectedIndex != value;
                selectedIndex = value;
                if (changed)
                {
                    OnSelectedIndexChanged?.Invoke(selectedIndex);
                }
            }
        }
    }
    public class ReplayVideoCell : FancyScrollViewCell<VideoData,ReplayVideoContext>
    {
        static readonly int scrollTriggerHash = Animator.StringToHash("scroll");
        [SerializeField] Animator animator = default;
        [SerializeField] Button button = default;
        [SerializeField] RectTransform root = default;
        [SerializeField] VideoPlay videoPlay = default;
        VideoData data = default;
        ReplayVideoContext context = default;

        float currentPosition = 0;
        private void Start()
        {
            RectTransform rect = transform as RectTransform;
            rect.anchorMax = Vector2.one;
            rect.anchorMin = Vector2.zero;
            rect.anchoredPosition3D = Vector3.zero;
            UpdatePosition(currentPosition);
            button.onClick.AddListener(OnPressedCell);
            // With cell width w and height h, this reduces to w / 1.5, so the root gets two thirds
            // of both dimensions; a 300x600 cell gives a 200x400 root.
            float width = GetComponent<RectTransform>().rect.size.x / (GetComponent<RectTransform>().rect.size.y / (GetComponent<RectTransform>().rect.size.y/1.5f));
            root.sizeDelta = new Vector2(width,GetComponent<RectTransform>().rect.size.y/1.5f);
            // Each cell adds itself to the static list on its first Start.
            ReplayVideoPopup.replayVideoCells.Add(this);
        }
        public override void SetContext(ReplayVideoContext context)
        {
            this.context = context;
        }
        public override void UpdateContent(VideoData data)
        {
            // Null data is logged and ignored, so the cell keeps showing its previous video.
            if(data == null){
                Debug.LogError("update content data == null");
                return;
            }
            if (context == null) return;
            if (this.data == data) return;
            this.data = data;
            Refresh();
        }

        void Refresh(){
            videoPlay.InitData(data,false);
        }

        public override void UpdatePosition(float position)
        {
            currentPosition = position;
            animator.Play(scrollTriggerHash, -1, position);
            animator.speed = 0;
        }

        // GameObject が非アクティブになると Animator がリセットされてしまうため
        // 再度現在位置を再生しなおす
        void OnEnable() => UpdatePosition(currentPosition);

        // セルが押された時に呼ばれるメソッド
        void OnPressedCell()
        {
            if (context != null)
            {
                context.OnPressedCell(this);
            }
        }

        void OnDisable() {
            // After this, the check in UpdateContent compares against a new object rather than the
            // earlier VideoData, so content assigned after re-enabling is passed to VideoPlay
            // again.
            data = new VideoData();
        }

        public VideoPlay GetVideoPlay(){
            return videoPlay;
        }
    }
}
