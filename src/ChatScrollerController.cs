/*
 * Keeps chat messages as ChatData rows for an EnhancedScroller and sizes each row by measuring its
 * text with tempText's layout generator. Every new message goes through AddMessageAsync, which
 * appends the row, writes it to ChatLogSystem unless stopInsertData is set, and sends it through
 * GameSparkController if the player typed it. After that it reloads the view. LoadChatLog fills
 * the first page of stored messages. ScrollEvent then pulls older pages of MESSAGE_LIMIT rows
 * through LoadNextChatLog, using lastID as a cursor. estimateHeight sums the row heights from each
 * reload, and PushChatUp uses it to shift the chat rect.
 */
using EnhancedUI.EnhancedScroller;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChatScrollerController : MonoBehaviour, IEnhancedScrollerDelegate {

	/// <summary>
	/// This is the page size passed to GetByPlayerID.
	/// </summary>
	public static int MESSAGE_LIMIT = 30;
	/// <summary>
	/// Messages from the other player lose IMAGE_PADDING from their usable width. WIDTH_PADDING and
	/// HEIGHT_PADDING are added to the measured text size.
	/// </summary>
	public static int IMAGE_PADDING = 130;
	public static int WIDTH_PADDING = 80;
	public static int HEIGHT_PADDING = 50;

	public RectTransform chatTransform;
	public EnhancedScroller myScroller;
	public InputField field;
	public ChatPanelController panel;

	public ChatMessage tempObj; 
	public Text tempText;
	public ChatMessage playerPrebs;
	public ChatMessage otherPrebs;

	public Canvas canvas;

	/// <summary>
	/// Index 0 is the top row, and older pages are inserted at the front.
	/// </summary>
	private List<ChatData> _data; 

	/// <summary>
	/// The width is 80% of tempObj's width and the height is tempText's height; these are the
	/// extents for text measurement.
	/// </summary>
	private Vector2 sizeLimit;
	/// <summary>
	/// This sums every height returned by GetCellViewSize, so it is reset to 0 before each reload.
	/// </summary>
	private float estimateHeight;
	private float pushupHeight;
	private float scaleFactor;

	/// <summary>
	/// This holds the ID of the last row of the most recent page and is passed to GetByPlayerID to
	/// fetch the next page.
	/// </summary>
	private int lastID;
	private bool isLoadingChatlog;
	private bool isProcessMessage;

	[HideInInspector]
	public bool stopInsertData;

	void Awake() {
		field.onEndEdit.AddListener (delegate {
			LockInput (field);
		});
		stopInsertData = false;
		_data = new List<ChatData>();
		isLoadingChatlog = false;
		myScroller.Delegate = this;
		float step1 = tempObj.GetComponent<RectTransform> ().sizeDelta.x * 0.8f;
		float step2 = tempText.GetComponent<RectTransform> ().sizeDelta.y;
		estimateHeight = 0f;
		sizeLimit = new Vector2(step1,step2);
		// This converts generator pixels to canvas units; for example, a canvas scale of 2 gives
		// 0.5.
		scaleFactor = (1f / canvas.scaleFactor);
	}

	void OnEnable() { 
		field.onValidateInput += RemoveEmojis; 
	}

	void OnDisable() { 
		field.onValidateInput -= RemoveEmojis; 
	}

	#region EnhancedScroller Handlers

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return _data.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Every call adds to the total, so the sum is only meaningful if it was reset before the
		// reload.
		estimateHeight += _data [dataIndex].Height;
		return _data [dataIndex].Height;
	}

	public void ScrollEvent(EnhancedScroller scroller, Vector2 val, float scrollPosition) {
		// isLoadingChatlog keeps only one page load in flight until LoadNextChatLog clears it.
		if (val.y > 1 && !isLoadingChatlog) {
			isLoadingChatlog = true;
			StartCoroutine (LoadNextChatLog ());
		}
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		// An other-player row gets isPush only when it starts a run: it is row 0, or the row above
		// is the player's. For rows Player, Other, Other, row 1 gets true and row 2 gets false.
		if (_data[dataIndex].IsOther) {
			ChatMessage otherCellView = scroller.GetCellView (otherPrebs) as ChatMessage;
			bool isPush = false;
			if (dataIndex == 0) {
				isPush = true;
			} else {
				int sentenceOrder = dataIndex - 1;
				if (!_data [sentenceOrder].IsOther) {
					isPush = true;
				}
			}
			otherCellView.SetData (_data[dataIndex], panel.avatar, isPush);
			return otherCellView;
		} else {
			ChatMessage playerCellView = scroller.GetCellView (playerPrebs) as ChatMessage;
			playerCellView.SetData(_data[dataIndex], panel.avatar, false);
			return playerCellView;
		}
	}

	#endregion

	public void AddStringMessage() {
		// Only an exactly empty field is skipped; whitespace-only text is still sent.
		if (field.text == string.Empty) {
			return;
		}
		StartCoroutine (AddMessageAsync(field.text, false));

		field.text = string.Empty;
	}

	public void AddStringOtherMessage(string msg) {
		StartCoroutine (AddMessageAsync(msg, true));
	}

	private IEnumerator AddMessageAsync(string msg, bool isOther) {
		// isProcessMessage makes a second addition wait frame by frame until the running one
		// finishes.
		while (isProcessMessage) {
			yield return null;
		}
		isProcessMessage = true;

		// New messages animate, while rows from the log are built with animationOn false.
		_data.Add (CalculateData (msg, isOther, true));

		if(stopInsertData == false) {
			Singleton<ChatLogSystem>.Instance.InsertData (panel.playerID, msg, isOther);
		}
		if(isOther == false) {
			SingletonPersistent<GameSparkController>.Instance.SendChatMessage (panel.playerID, msg);
		}
		// The view reloads at normalized position 1.
		estimateHeight = 0;
		myScroller.ReloadData (1f);
		isProcessMessage = false;
	}

	private ChatData CalculateData(string msg, bool isOther, bool animationOn) {
		ChatData data = new ChatData ();
		int imagePadding = 0;
		if (isOther) {
			imagePadding = IMAGE_PADDING;
		}

		data.IsOther = isOther;
		data.Text = msg;
		data.AnimationOn = animationOn;
		tempText.text = msg;
		// Example: a tempObj width of 1000 gives sizeLimit.x 800, leaving 720 for the player's
		// text and 590 for the other player's.
		Vector2 sizeLimitForCalculate = new Vector2 (sizeLimit.x - WIDTH_PADDING - imagePadding, sizeLimit.y);
		float TextHeight = tempText.cachedTextGeneratorForLayout.GetPreferredHeight(tempText.text, tempText.GetGenerationSettings(sizeLimitForCalculate));
		float TextWidth = tempText.cachedTextGeneratorForLayout.GetPreferredWidth(tempText.text, tempText.GetGenerationSettings(sizeLimitForCalculate));

		TextWidth *= scaleFactor;
		TextHeight *= scaleFactor;
		TextWidth += WIDTH_PADDING;
		TextHeight += HEIGHT_PADDING;

		// Adding 1 after truncation rounds up. The width is then capped: with sizeLimit.x 800, an
		// other-player row that measures 700 becomes 671.
		data.Height = (int)TextHeight + 1;
		data.Width = (int)TextWidth + 1;
		if (data.Width > sizeLimit.x - imagePadding) {
			data.Width = (int)sizeLimit.x + 1 - imagePadding;
		}
		return data;

	}

	/// <summary>
	/// Queues 200 random messages, each randomly the player's or the other's. They pass through
	/// AddMessageAsync, so they are logged, and the player ones are also sent.
	/// </summary>
	public void AddTestData() {
		//Debug load 200 rows chat
		for (int f = 0; f < 200; f++) {
			string dummyMessage = "A: ";
			int sentenceLoop = UnityEngine.Random.Range (2, 20);
			for (int a = 0; a < sentenceLoop; a++) {
				int wordLoop = UnityEngine.Random.Range (2, 8);
				for (int b = 0; b < wordLoop; b++) {
					dummyMessage += f.ToString ();
				}
				dummyMessage += " ";
			}
			int rand = UnityEngine.Random.Range (0, 2);
			StartCoroutine (AddMessageAsync(dummyMessage, rand == 0));
		}
	}

	public void LoadChatLog() {
		// Starting from int.MaxValue, each row is inserted at index 0, so the last row of table
		// ends up first in _data. That last row's ID becomes the cursor.
		List<ChatLogData> table = Singleton<ChatLogSystem>.Instance.GetByPlayerID (panel.playerID, int.MaxValue, ChatScrollerController.MESSAGE_LIMIT);
		foreach (ChatLogData obj in table) {
			_data.Insert (0, CalculateData (obj.Message, obj.IsOther, false));
		}
		if (table.Count - 1 >= 0) {
			lastID = table [table.Count - 1].ID;
		}
		estimateHeight = 0;
		myScroller.ReloadData (1f);
		// The scroll handler is attached only after the first page loads, and CloseAllData
		// detaches it.
		myScroller.scrollerScrolled = ScrollEvent;
	}

	/// <summary>
	/// If the page comes back empty, isLoadingChatlog stays true, so no further loads run until
	/// CloseAllData resets it.
	/// </summary>
	private IEnumerator LoadNextChatLog() {
		yield return null;
		List<ChatLogData> table = Singleton<ChatLogSystem>.Instance.GetByPlayerID (panel.playerID, lastID, ChatScrollerController.MESSAGE_LIMIT);
		if (table.Count > 0) {
			foreach (ChatLogData obj in table) {
				_data.Insert (0, CalculateData (obj.Message, obj.IsOther, false));
			}
			if (table.Count - 1 >= 0) {
				lastID = table [table.Count - 1].ID;
			}
			yield return new WaitForSeconds (0.5f);
			myScroller.ReloadData (0f);

			// After inserting n rows, index n is the row that was on top before, so the view stays
			// on it; with 30 rows inserted, it jumps to 30.
			myScroller.JumpToDataIndex (table.Count, 0f, 0f, true, EnhancedScroller.TweenType.immediate, 0f, null);

			yield return null;
			isLoadingChatlog = false;
		}
	}

	/// <summary>
	/// This resets all loading and sending flags and detaches the scroll handler, so a reopened
	/// chat starts from an empty list.
	/// </summary>
	public void CloseAllData() {
		estimateHeight = 0;
		isLoadingChatlog = false;
		isProcessMessage = false;
		myScroller.scrollerScrolled = null;
		_data.Clear();
		myScroller.ClearAll ();
	}
		
	public char RemoveEmojis(string input, int charIndex, char addedChar) {
		int _addedChar = addedChar;
		// Characters with code 55357 or above are replaced by '\0', which InputField discards.
		if(_addedChar >= 55357) {
			return '\0';
		}
		return addedChar;
	}

	public void PushChatUp() {
		pushupHeight = 0;

		// The rect is raised by whatever part of estimateHeight exceeds 55% of the canvas height
		// minus 140, capped at 47.5% minus 140. With height 1920 and estimateHeight 1000, it rises
		// by 84.
		float upOffset = CanvasResize.Height * 0.55f - 140f;
		if (estimateHeight > upOffset) {
			pushupHeight = estimateHeight - upOffset;
		}

		float maxOffset = CanvasResize.Height * 0.475f - 140f;
		if (pushupHeight > maxOffset) {
			pushupHeight = maxOffset;
		}

		// Both offsets move by the same amount, so the rect shifts without resizing; PushChatDown
		// needs pushupHeight to undo it.
		chatTransform.offsetMax = new Vector2 (0f, chatTransform.offsetMax.y + pushupHeight);
		chatTransform.offsetMin = new Vector2 (0f, chatTransform.offsetMin.y + pushupHeight);
	}

	public void PushChatDown() {
		chatTransform.offsetMax = new Vector2 (0f, chatTransform.offsetMax.y - pushupHeight);
		chatTransform.offsetMin = new Vector2 (0f, chatTransform.offsetMin.y - pushupHeight);
		// Zeroing the amount makes a second call do nothing.
		pushupHeight = 0f;
	}

	private void LockInput(InputField input) {
		// The input field's end-of-edit listener calls this, and it ignores its argument.
		PushChatDown ();
	}
}
