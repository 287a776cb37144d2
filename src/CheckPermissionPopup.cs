/*
 * Popup that lists camera, microphone and storage permissions and lets the user request each one.
 * Every request result triggers a recheck that reads PermissionManager's stored flags, colours the
 * matching tick images and, once IsAllow is true, hides the popup and runs the optional completion
 * action. The storage row is shown on Android, hidden on iOS and left as it is on other platforms.
 */
using Zalvevik.Common.Popup;
using System;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;

public class CheckPermissionPopup : BasePopup
{
    [SerializeField] private Button btnRequestCamera;
    [SerializeField] private Button btnRequestMicrophone;
    [SerializeField] private Button btnRequestStorage;

    [SerializeField] private Image ImageTickCamera;
    [SerializeField] private Image ImageTickMicrophone;
    [SerializeField] private Image ImageTickStorage;

    [SerializeField] private GameObject storageCell;

    /// <summary>
    /// Set from the show data; invoked after the popup has started hiding.
    /// </summary>
    public Action OnSetupComplete;

    /// <summary>
    /// Tick colour for a granted permission; ungranted ones are set to white.
    /// </summary>
    public readonly Color colorActive = new Color32(237, 73, 125, 255);


    public override string PopupName => "Permission";

    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        btnRequestCamera.onClick.AddListener(BtnRequestCamera_Click);
        btnRequestMicrophone.onClick.AddListener(BtnRequestMicrophone_Click);
        btnRequestStorage.onClick.AddListener(btnRequestStorage_Click);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        btnRequestCamera.onClick.RemoveListener(BtnRequestCamera_Click);
        btnRequestMicrophone.onClick.RemoveListener(BtnRequestMicrophone_Click);
        btnRequestStorage.onClick.RemoveListener(btnRequestStorage_Click);
    }

    /// <summary>
    /// The recheck runs before base.OnShow, so with every permission already granted the popup
    /// hides and the action fires within this call.
    /// </summary>
    protected override void OnShow(object data)
    {
        if (data != null)
        {
            // Show data, when present, must be an Action; any other type makes this cast throw.
            OnSetupComplete = (Action)data;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            storageCell.SetActive(true);
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            storageCell.SetActive(false);
        }

        CheckAllowPermission();


        base.OnShow(data);
    }

    public void BtnRequestCamera_Click()
    {

        // The complete flag is ignored; the recheck reads the manager's stored flags for all three
        // permissions instead.
        SingletonComponent<PermissionManager>.Instance.RequestCameraPermission((bool complete) =>
        {
            CheckAllowPermission();
        });
    }

    public void BtnRequestMicrophone_Click()
    {
        SingletonComponent<PermissionManager>.Instance.RequestMicrophonePermission((bool complete) =>
        {
            CheckAllowPermission();
        });
    }

    public void btnRequestStorage_Click()
    {
        SingletonComponent<PermissionManager>.Instance.RequestStoragePermission((bool complete) =>
        {
            CheckAllowPermission();
        });
    }

    private void CheckAllowPermission()
    {
        ImageTickCamera.color = (SingletonComponent<PermissionManager>.Instance.cameraPermission == true) ? colorActive : Color.white;
        ImageTickMicrophone.color = (SingletonComponent<PermissionManager>.Instance.microphonePermission == true) ? colorActive : Color.white;
        ImageTickStorage.color = (SingletonComponent<PermissionManager>.Instance.storagePermission == true) ? colorActive : Color.white;

        // Hiding comes before the completion action, so the action runs with this popup already
        // closing.
        if (SingletonComponent<PermissionManager>.Instance.IsAllow)
        {
            HidePopupSelf();
            OnSetupComplete?.Invoke();
        }
    }
}
