/*
 * Shows or hides a notification object to match DailyGiftManager.IsCanGetGift. It refreshes on
 * init and on every UpdateCanGetGiftHandler event, which it subscribes to in OnAddEvent and drops
 * in OnRemoveEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyNotificationBox : BaseView {
	[SerializeField]
	private GameObject _notiObject;

	protected override void OnInit () {
		base.OnInit ();
		this.UpdateObject ();
	}

	protected override void OnAddEvent () {
		base.OnAddEvent ();
		DailyGiftManager.Instance.UpdateCanGetGiftHandler += this.DailyGiftManager_UpdateCanGetGiftHandler;
	}

	protected override void OnRemoveEvent () {
		base.OnRemoveEvent ();
		DailyGiftManager.Instance.UpdateCanGetGiftHandler -= this.DailyGiftManager_UpdateCanGetGiftHandler;
	}

	/// <summary>
	/// The event's flag is ignored, and the state is read again from the manager.
	/// </summary>
	private void DailyGiftManager_UpdateCanGetGiftHandler (bool isOn) {
		this.UpdateObject ();
	}

	private void UpdateObject () {
		this._notiObject.SetActive (DailyGiftManager.Instance.IsCanGetGift);
	}
}
