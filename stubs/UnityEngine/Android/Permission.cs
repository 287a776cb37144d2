// Stand-in for Unity's UnityEngine.Android.Permission: the runtime permission check and request,
// over the kept grants of DevicePermissions. The program only imports the namespace
// (CheckPermissionPopup.cs).
namespace UnityEngine.Android
{
    public struct Permission
    {
        public static bool HasUserAuthorizedPermission(string permission)
        {
            return DevicePermissions.IsGranted(permission);
        }

        public static void RequestUserPermission(string permission)
        {
            DevicePermissions.Request(permission);
        }
    }
}
