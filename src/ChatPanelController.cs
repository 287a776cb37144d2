/*
 * Opens and closes the chat view for one friend and drives the unfriend flow. SetData stores the
 * friend's id, name, online dot and avatar sprite, then calls ShowChat. ShowChat pauses the song,
 * hides the banner, registers this panel with GameSparkController and scales the scroller in
 * before loading the log. CloseChat reverses these steps. The show, close and unfriend actions
 * share isProcessing, which blocks overlapping tweens. ConfirmUnfriend leaves that flag set for
 * PopupRemoveFriend to clear.
 */
using EnhancedUI.EnhancedScroller;
using Firebase.Analytics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChatPanelController : MonoBehaviour {

	public Text chatName;
	public Image status;

	public ChatScrollerController scroller;

	public GameObject panel;
	public Image arrow;
	public RectTransform unfriend;
	public PopupRemoveFriend removePanel;

	[HideInInspector]
	public Sprite avatar;
	[HideInInspector]
	public string playerID;
	[HideInInspector]
	public bool isProcessing;

    /// <summary>
    /// True means the next ShowUnfriend slides the option open, and false means it slides it shut;
    /// show and close reset it to true.
    /// </summary>
    private bool unfriendClick;

	void Awake() {
        unfriendClick = true;
        // The chat log database is loaded before any chat can be opened, because LoadChatLog and
        // message inserts read and write it.
        Singleton<ChatLogSystem>.Instance.LoadDatabase ();
	}

	void ShowChat() {
		if (isProcessing) {
			return;
		}
        SingletonMono<SongManager>.Instance.Pause();
        SingletonMono<AdsManager>.Instance.HideBanner();
        isProcessing = true;
        unfriendClick = true;
        // This resets the arrow and the unfriend option to their collapsed state, so the unfriend
        // toggle always starts closed when a chat opens.
        arrow.transform.rotation = new Quaternion (0f, 0f, -180f, 0f);
        unfriend.localPosition = new Vector3 (-70f, 0f, 0f);
        // CloseChat sets this back to null.
        SingletonPersistent<GameSparkController>.Instance.chatController = this;

        // While the flag is false, every message added is also written to the local chat log.
        scroller.stopInsertData = false;
        scroller.gameObject.SetActive (true);
        CanvasGroup scrollerCanvasGroup = scroller.GetComponent<CanvasGroup> ();
		// isProcessing is cleared only after the scale-in finishes and the log has loaded, so a
		// close request during the tween is ignored.
		LeanTween.scale (scroller.gameObject, new Vector3 (1f, 1f), 0.2f).setOnComplete (delegate {
			scroller.LoadChatLog();
			isProcessing = false;
		}).setEaseOutSine ();
		LeanTween.alphaCanvas (scrollerCanvasGroup, 1f, 0.25f).setEaseOutSine();
	}

	public void SetData ( string id, string name, bool stat, Texture2D userAvatar ) {
		playerID = id;
		chatName.text = name;

		if (stat) {
			status.gameObject.SetActive (true);
		} else {
			status.gameObject.SetActive (false);
		}

		// userAvatar must not be null, since its width and height are read; the sprite covers the
		// whole texture and is pivoted at its centre.
		avatar = Sprite.Create (userAvatar, new Rect(0, 0, userAvatar.width, userAvatar.height), new Vector2(0.5f, 0.5f));

		ShowChat ();
	}

	public void CloseChat() {
		if (isProcessing) {
			return;
		}
        SingletonMono<FDPanel>.Instance.imgNewFriend.enabled = false;
        SingletonMono<SongManager>.Instance.Resume();
        isProcessing = true;
        unfriendClick = true;
        arrow.transform.rotation = new Quaternion(0f, 0f, -180f, 0f);
        unfriend.localPosition = new Vector3(-70f, 0f, 0f);
        SingletonPersistent<GameSparkController>.Instance.chatController = null;
        // The rows are cleared before the fade-out starts, so the scroller shrinks away empty.
        scroller.CloseAllData();
        scroller.stopInsertData = false;
		CanvasGroup scrollerCanvasGroup = scroller.GetComponent<CanvasGroup> ();
		LeanTween.alphaCanvas (scrollerCanvasGroup, 0f, 0.15f).setEaseInSine();
		LeanTween.scale (scroller.gameObject, new Vector3 (0f, 0f), 0.15f).setOnComplete (delegate {
			scroller.gameObject.SetActive (false);
			isProcessing = false;
		}).setEaseInSine ();
	}

	public void ShowUnfriend() {
		if (isProcessing) {
			return;
		}
		isProcessing = true;
        if (unfriendClick) {
            unfriend.gameObject.SetActive(true);
            arrow.transform.rotation = Quaternion.identity;
            LeanTween.moveLocalY(unfriend.gameObject, -140f, 0.2f).setOnComplete(delegate
            {
                isProcessing = false;
            });
        }
        else {
            arrow.transform.rotation = new Quaternion(0f, 0f, -180f, 0f);
            LeanTween.moveLocalY(unfriend.gameObject, 0f, 0.2f).setOnComplete(delegate
            {
                unfriend.gameObject.SetActive(false);
                isProcessing = false;
            });
        }
        // The flag flips as soon as the tween starts, while isProcessing blocks another toggle
        // until the tween completes.
        unfriendClick = !unfriendClick;
    }

	public void ConfirmUnfriend() {
		if (isProcessing) {
			return;
		}
        isProcessing = true;
        // isProcessing stays true here; the popup's ClosePopup clears it after fading out.
        removePanel.ShowPopup();
	}

    public void StartRefreshFriendList() {
        StartCoroutine(RefreshFriend());
    }

    /// <summary>
    /// After a 0.5 s wait, this removes the first friend-list entry whose trimmed idGameSpark
    /// equals the trimmed playerID (so " abc " matches "abc") and reloads the list. If nothing
    /// matches, posRemove stays -1 and the list is left unchanged.
    /// </summary>
    private IEnumerator RefreshFriend () {
        yield return new WaitForSeconds (0.5f);

        bool isStop = false;
        int posRemove = -1;
        for (int a = 0; a < ScrollFDChallengeController.instance._friendList.Count && !isStop; a++) {
            if (ScrollFDChallengeController.instance._friendList [a].idGameSpark.Trim () == this.playerID.Trim ()) {
                isStop = true;
                posRemove = a;
            }
        }

        if (posRemove >= 0 && posRemove < ScrollFDChallengeController.instance._friendList.Count) {
            ScrollFDChallengeController.instance._friendList.RemoveAt (posRemove);
            ScrollFDChallengeController.instance.ReloadFriends ();
        }
    }
}
