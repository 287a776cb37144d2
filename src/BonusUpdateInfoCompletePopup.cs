/*
 * Popup with a single claim button that reports the bonus-coin info update as complete to
 * PlayerManager and then closes itself.
 */
using Zalvevik.Common.Http;
using Zalvevik.Common.Popup;
using GameSparks.Api.Responses;
using UnityEngine;
using UnityEngine.UI;

public class BonusUpdateInfoCompletePopup : BasePopup {
	[SerializeField] private Button _claimButton;

	public override string PopupName => "BonusUpdateInfo";

	protected override void OnAddEvent(){
		base.OnAddEvent();
		_claimButton.onClick.AddListener(OnClickClaimButtonHandler);
	}

	protected override void OnRemoveEvent(){
		base.OnRemoveEvent();
		_claimButton.onClick.RemoveListener(OnClickClaimButtonHandler);
	}
	
	/// <summary>
	/// The call passes no callback, so the popup hides at once without waiting for any reply.
	/// </summary>
	private void OnClickClaimButtonHandler(){
		PlayerManager.Instance.BonusCoinUpdateInfoComplete(null);
		HidePopupSelf();
	}
}
