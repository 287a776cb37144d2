/*
 * View that asks for notification permission on iOS and shows an open-settings button when it is
 * denied. OnInit shows the popup on the first launch; later it hides the popup and asks natively
 * at once, and the request button repeats that ask and shows the popup again with the answer.
 */
using UnityEngine;
using UnityEngine.Events;



using UnityEngine.UI;

public class PermissionNotificationView : BaseView
{
	/// <summary>
	/// Separate from PermissionManager's own first-launch key, so each class tracks its first
	/// launch on its own.
	/// </summary>
	private const string FIRST_REQUEST_PERMISSION_KEY = "FirstRequestPermission";

	[SerializeField]
	private Button btnOpenSetting;
	[SerializeField]
	private Button btnRequestPermisison;

	[SerializeField]
	private GameObject popupPermissionNoti;

	private	bool _first = true;

	protected override void OnInit()
	{
		base.OnInit();

		_first = StorageManager.LoadBool(FIRST_REQUEST_PERMISSION_KEY, true);

		// Saved as false right after reading, so only the very first OnInit sees true.
		StorageManager.Save(FIRST_REQUEST_PERMISSION_KEY, false);

		if (Application.platform == RuntimePlatform.Android)
		{

		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (!_first)
			{
				popupPermissionNoti.gameObject.SetActive(false);

				PermissionManager.Instance.AddCallBackPermissionNotification( (isRequest) => 
				{
					if( isRequest )
					{
						btnOpenSetting.gameObject.SetActive(false);
					}
					else
					{
						btnOpenSetting.gameObject.SetActive(true);
					}
				});

				PermissionNativeCode.requestPermissionNotification();
			}
			else
			{
				popupPermissionNoti.gameObject.SetActive(true);

				btnOpenSetting.gameObject.SetActive(false);
			}

		}
	}

	protected override void OnAddEvent()
	{
		base.OnAddEvent();
		btnRequestPermisison.onClick.AddListener(BtnRequestPermissionNotification);
		btnOpenSetting.onClick.AddListener(BtnOpenSetting);
	}

	protected override void OnRemoveEvent()
	{
		base.OnRemoveEvent();
		btnRequestPermisison.onClick.RemoveListener(BtnRequestPermissionNotification);
		btnOpenSetting.onClick.RemoveListener(BtnOpenSetting);
	}

	void BtnOpenSetting()
	{
		PermissionNativeCode.requestSettingPrivacy();
	}

	void BtnRequestPermissionNotification()
	{
		RequestPermissionNotification();
	}

	void RequestPermissionNotification()
	{
		// The callback is registered before the native request so an answer cannot arrive with no
		// handler; a denial shows the settings button.
		PermissionManager.Instance.AddCallBackPermissionNotification( ( isRequest ) => 
		{
			if( isRequest )
			{
				btnOpenSetting.gameObject.SetActive(false);
			}
			else
			{
				btnOpenSetting.gameObject.SetActive(true);
			}

			popupPermissionNoti.gameObject.SetActive(true);
		});

		PermissionNativeCode.requestPermissionNotification();
	}
}
