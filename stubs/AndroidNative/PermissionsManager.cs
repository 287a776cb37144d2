// Stand-in for Stan's Assets Android Native runtime permissions (global AN_Permission and
// PermissionsManager, with the members this game added: CheckDisableRequest, OpenAppSetting,
// OnCameraPermissionGranted, OnReadExternalPermissionGranted). Grants live in the device's kept
// state (UnityEngine.Android.DevicePermissions): a request is allowed at once and remembered.
using System;
using UnityEngine;
using UnityEngine.Android;

public enum AN_Permission
{
    CAMERA,
    READ_EXTERNAL_STORAGE
}

public class PermissionsManager : SA.Common.Pattern.Singleton<PermissionsManager>
{
    public event Action<bool> OnCameraPermissionGranted;

    public event Action<bool> OnReadExternalPermissionGranted;

    public static bool IsPermissionGranted(AN_Permission permission)
    {
        return DevicePermissions.IsGranted(AndroidName(permission));
    }

    /// <summary>
    /// Android's rationale flag: true only after the user has refused once. Requests are never
    /// refused here, so it stays false.
    /// </summary>
    public static bool ShouldShowRequestPermission(AN_Permission permission)
    {
        return false;
    }

    /// <summary>
    /// Whether asking again is disabled: the game's saved count is 2 after a refusal with "don't ask
    /// again", and Android gives no rationale for a permission still not granted.
    /// </summary>
    public static bool CheckDisableRequest(int count, AN_Permission permission)
    {
        return count >= 2 && !IsPermissionGranted(permission) && !ShouldShowRequestPermission(permission);
    }

    public static void OpenAppSetting()
    {
        Debug.Log("PermissionsManager: opened the app's settings screen");
    }

    public void RequestPermissions(params AN_Permission[] permissions)
    {
        foreach (AN_Permission permission in permissions)
        {
            DevicePermissions.Request(AndroidName(permission));
            bool granted = IsPermissionGranted(permission);
            if (permission == AN_Permission.CAMERA && OnCameraPermissionGranted != null)
            {
                OnCameraPermissionGranted(granted);
            }
            if (permission == AN_Permission.READ_EXTERNAL_STORAGE && OnReadExternalPermissionGranted != null)
            {
                OnReadExternalPermissionGranted(granted);
            }
        }
    }

    private static string AndroidName(AN_Permission permission)
    {
        return "android.permission." + permission;
    }
}
