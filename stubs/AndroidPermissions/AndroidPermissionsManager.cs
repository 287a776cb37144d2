// Stand-in for the Unity Android permissions plugin (global AndroidPermissionsManager and
// AndroidPermissionCallback). Grants live in the device's kept state
// (UnityEngine.Android.DevicePermissions): a request is allowed at once and remembered, and the
// callback hears "granted" for each permission asked.
using System;
using UnityEngine.Android;

public class AndroidPermissionCallback
{
    private readonly Action<string> _onGranted;
    private readonly Action<string> _onDenied;

    // Requests are never refused here, so "denied, never ask again" is never answered.
    public AndroidPermissionCallback(Action<string> onGrantedCallback, Action<string> onDeniedCallback, Action<string> onDeniedAndNeverAskAgainCallback)
    {
        _onGranted = onGrantedCallback;
        _onDenied = onDeniedCallback;
    }

    internal void Answer(string permission, bool granted)
    {
        Action<string> callback = granted ? _onGranted : _onDenied;
        if (callback != null)
        {
            callback(permission);
        }
    }
}

public static class AndroidPermissionsManager
{
    public static bool IsPermissionGranted(string permissionName)
    {
        return DevicePermissions.IsGranted(permissionName);
    }

    public static void RequestPermission(string[] permissionNames, AndroidPermissionCallback callback)
    {
        foreach (string permission in permissionNames)
        {
            DevicePermissions.Request(permission);
            if (callback != null)
            {
                callback.Answer(permission, DevicePermissions.IsGranted(permission));
            }
        }
    }
}
