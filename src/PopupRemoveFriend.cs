/*
 * Confirmation popup for unfriending the friend shown in the parent chat panel. Either button logs
 * an analytics event with the choice and fades the popup out, clearing parent.isProcessing when
 * the fade ends. Choosing Yes also sends the removal, deletes the local chat log, then closes the
 * chat and refreshes the friend list after a delay.
 */
using Firebase.Analytics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupRemoveFriend : MonoBehaviour {

	public ChatPanelController parent;

	public CanvasGroup board;
    public Button yesBtn;
    public Button noBtn;

	public void ShowPopup () {
        board.gameObject.SetActive(true);
        LeanTween.alphaCanvas(board, 1f, 0.25f);
	}

    public void YesButtonHandle () {
        SingletonPersistent<GameSparkController>.Instance.SendRemoveFriend (parent.playerID);
        Singleton<ChatLogSystem>.Instance.RemoveFriendLog (parent.playerID);
        ClosePopup();
        // The 0.75 s wait outlasts the 0.25 s fade, so isProcessing is already false when
        // CloseChat checks it; otherwise CloseChat would return early.
        StartCoroutine (StartCloseChat ());
        FirebaseAnalytics.LogEvent ("PVP_Friend_UnfriendConfirm", "unfriend_confirm", "Yes");
    }

	public void NoButtonHandle () {
        FirebaseAnalytics.LogEvent ("PVP_Friend_UnfriendConfirm", "unfriend_confirm", "No");
        ClosePopup();
	}

	private void ClosePopup () {
        LeanTween.alphaCanvas(board, 0f, 0.25f).setOnComplete(delegate
        {
            parent.isProcessing = false;
            board.gameObject.SetActive (false);
        });
	}

    private IEnumerator StartCloseChat () {
        yield return new WaitForSeconds (0.75f);
        parent.CloseChat();
        parent.StartRefreshFriendList ();
    }
}
