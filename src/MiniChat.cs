/*
 * Shows the chat with the current contact in an EnhancedScroller, acting as its delegate over
 * MessageManager.Chats. Reload recomputes every message's cell height, reloads the scroller and
 * tweens it to the bottom. It runs on init, when a message arrives, after a successful send and
 * when a cell finishes a translation. Text comes from the touch screen keyboard, polled in Update,
 * or from a random canned phrase in the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using System.Collections.Generic;

public class MiniChat : BaseView, IEnhancedScrollerDelegate {

	[SerializeField]
	private ChatFriendCollectionRow _myChatCellPrefab;
	[SerializeField]
	private ChatFriendCollectionRow _othersChatCellPrefab;
	[SerializeField]
	private EnhancedScroller _scroll;
	private TouchScreenKeyboard _virtualKeyboard;

	private Vector2 _oldNormalizedPosition;

	private static string[] PRECENTENCE = new string[] {
		"Hello",
		"How are you",
		"I'm fine",
		"Thank you"
	};

	private List<ChatFriendData> _chats {
		get { return MessageManager.Instance.Chats; }
	}

	private ContactData _contact {
		get { return VideoQuickMatchManager.Instance.Contact; }
	}

	/// <summary>
	/// The delegate is set before any reload so the scroller can ask this class for counts and
	/// sizes. The prefabs stay inactive as templates; only cells taken from the scroller are
	/// activated.
	/// </summary>
	private void Awake () {
		_scroll.Delegate = this;

		_myChatCellPrefab.gameObject.SetActive (false);
		_othersChatCellPrefab.gameObject.SetActive (false);
	}

	protected override void OnInit () {
		base.OnInit ();
		this.ProcessScrollContent ();
		this.Reload ();
	}

	private void ProcessScrollContent () {
		VerticalLayoutGroup layout = _scroll.ScrollRect.content.GetComponent<VerticalLayoutGroup> ();
		if (layout != null) {
			layout.childAlignment = TextAnchor.LowerCenter;
			layout.childForceExpandHeight = false;
		}
	}

	protected override void OnAddEvent () {
		base.OnAddEvent ();
		MessageManager.Instance.receiverMessageOnConnectChat.AddListener (this.OnReceiverMessageOnConnectChatHandler);
	}

	protected override void OnRemoveEvent () {
		base.OnRemoveEvent ();
		MessageManager.Instance.receiverMessageOnConnectChat.RemoveListener (this.OnReceiverMessageOnConnectChatHandler);
	}

	private void OnReceiverMessageOnConnectChatHandler (ChatFriendData chatFriendData) {
		this.Reload ();
	}

	public void Reload () {
		this.InitAllDatas ();
		this._scroll.ReloadData (0);
		ScrollToEnd ();
	}

	public void OpenInputKey () {
		if (Application.isEditor) {
			this.SendChat (PRECENTENCE [Random.Range (0, PRECENTENCE.Length)]);
		} else {
			_virtualKeyboard = TouchScreenKeyboard.Open (string.Empty, TouchScreenKeyboardType.Default);
		}
	}

	private void LateUpdate () {
		RectTransform content = _scroll.ScrollRect.content;
		RectTransform view = this._scroll.ScrollRect.transform as RectTransform;
		// Content shorter than the viewport is stretched to the viewport's height, so with the
		// lower-center layout a few messages sit at the bottom.
		if (content.rect.height < view.rect.height) {
			content.sizeDelta = new Vector2 (content.sizeDelta.x, view.rect.height);
		}
	}

	private void Update () {
		if (!Application.isEditor && _virtualKeyboard != null) {
			//0 is visiable
			//1 is done
			if (_virtualKeyboard.status == TouchScreenKeyboard.Status.Done) {
				string textSend = _virtualKeyboard.text;
				// Text longer than 200 characters is cut to its first 200 before sending.
				if (textSend.Length > 200) {
					textSend = textSend.Substring (0, 200);
				}
				Debug.Log ("TEST: " + textSend + "/" + _virtualKeyboard.text);
				this.SendChat (textSend);
				_virtualKeyboard.text = string.Empty;
				// Dropping the reference stops polling until OpenInputKey opens a new keyboard;
				// cancel and lost focus end input the same way without sending.
				_virtualKeyboard = null;
			}
			//2 is cance
			else if (_virtualKeyboard.status == TouchScreenKeyboard.Status.Canceled) {
				_virtualKeyboard = null;
			}
			//3 is LostFocus
			else if (_virtualKeyboard.status == TouchScreenKeyboard.Status.LostFocus) {
				_virtualKeyboard = null;
			}
		}
	}

	public void SendChat (string content) {
		if (string.IsNullOrEmpty (content)) {
			return;
		}

		this._oldNormalizedPosition = this._scroll.ScrollRect.normalizedPosition;
		// Reload runs only when the response has no errors, so a failed send leaves the list
		// unchanged.
		MessageManager.Instance.SendChatOnConnect (content, (LogEventResponse res) => {
			if (!res.HasErrors) {
				this.Reload ();
			}
		});
	}

	private void ScrollToEnd () {
		// Starts 120 units above the bottom, as a fraction of content height: 1200-tall content
		// starts y at 0.1 and eases it to 0 over 0.2 seconds.
		Vector2 np = new Vector2 (0f, 120f / this._scroll.ScrollRect.content.rect.height);
		DOTween.To (() => np, x => np = x, Vector2.zero, 0.2f).OnUpdate (() => {
			this._scroll.ScrollRect.normalizedPosition = np;
		});
	}

	private bool CheckTranslate () {
		return true;
	}

	/// <summary>
	/// Delegates the cell view.
	/// </summary>
	public EnhancedScrollerCellView GetCellView (EnhancedScroller scroller, int dataIndex, int cellIndex) {

		ChatFriendData _data = _chats [dataIndex];
		ChatFriendCollectionRow _cellData = null;

		// Another's message gets a third SetData argument of true when it is at index 0 or follows
		// one of the user's own messages, and false inside a run of the other side's messages.
		if (!_data.IsOther) {
			_cellData = scroller.GetCellView (_myChatCellPrefab) as ChatFriendCollectionRow;
			_cellData.gameObject.SetActive (true);
			_cellData.SetData (_data, this._contact, false, this.CheckTranslate ());
		} else {
			_cellData = scroller.GetCellView (_othersChatCellPrefab) as ChatFriendCollectionRow;
			_cellData.gameObject.SetActive (true);
			if (dataIndex > 0) {
				if (!_chats [dataIndex - 1].IsOther) {
					_cellData.SetData (_data, this._contact, true, this.CheckTranslate ());
				} else {
					_cellData.SetData (_data, this._contact, false, this.CheckTranslate ());
				}
			} else if (dataIndex == 0) {
				_cellData.SetData (_data, this._contact, true, this.CheckTranslate ());
			}
		}
		// Reused cells get the handler again, so a finished translation triggers Reload, which
		// recomputes heights from Content.
		_cellData.TranslateCompleteHandler = this.OnTranslateCompleteHandler;
		return _cellData;
	}

	private void OnTranslateCompleteHandler () {
		this.Reload ();
	}

	/// <summary>
	/// Gets the cell view size.
	/// </summary>
	public float GetCellViewSize (EnhancedScroller scroller, int dataIndex) {
		// Heights come from InitCellInfo, so InitAllDatas in Reload must run before the scroller
		// asks for sizes.
		ChatFriendData _data = _chats [dataIndex];
		return _data.Height;
	}

	/// <summary>
	/// Gets the number of cells.
	/// </summary>
	public int GetNumberOfCells (EnhancedScroller scroller) {
		return _chats.Count;
	}

	private void InitCellInfo (ChatFriendData _data) {
		// IsNewMsg is cleared for every message each time heights are rebuilt.
		_data.IsNewMsg = false;

		float sizeRect;
		if (!_data.IsOther) {
			sizeRect = _myChatCellPrefab.contentTxt.GetComponent<RectTransform> ().rect.width;
			// Height is the CalculateLineHeight value (width argument 500 here, 350 for others) ×
			// 1.2 + 52, with a minimum of 120. So 100 becomes 172, and 40 becomes 100, which is
			// raised to 120.
			_data.Height = Utilities.CalculateLineHeight (_myChatCellPrefab.contentTxt, _data.Content, 500f, 40f);
			_data.Height *= 1.2f;

			_data.Height += 52f;
			if (_data.Height < 120f) {
				_data.Height = 120f;
			}
		} else {
			sizeRect = _othersChatCellPrefab.contentTxt.GetComponent<RectTransform> ().rect.width;
			_data.Height = Utilities.CalculateLineHeight (_othersChatCellPrefab.contentTxt, _data.Content, 350f, 40f);
			_data.Height *= 1.2f;

			_data.Height += 52f;
			if (_data.Height < 120f) {
				_data.Height = 120f;
			}
		}
	}

	private void InitAllDatas () {
		_chats.ForEach ((ChatFriendData _data) => {
			this.InitCellInfo (_data);
		});
	}
}
