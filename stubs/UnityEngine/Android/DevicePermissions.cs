// Stand-in for the device's runtime permission state (Android): a permission starts not granted,
// is granted once requested, and stays granted for the run. The permission stand-ins
// (UnityEngine.Android.Permission, AndroidPermissionsManager, Stan's Assets PermissionsManager,
// NativeGallery) all read and write this one state.
using System.Collections.Generic;

namespace UnityEngine.Android
{
    public static class DevicePermissions
    {
        private static readonly HashSet<string> Granted = new HashSet<string>();

        public static bool IsGranted(string permission)
        {
            lock (Granted)
            {
                return Granted.Contains(permission);
            }
        }

        /// <summary>Asks for the permission; the user allows it. Returns whether it was new.</summary>
        public static bool Request(string permission)
        {
            bool added;
            lock (Granted)
            {
                added = Granted.Add(permission);
            }
            if (added)
            {
                Debug.Log("Device: permission " + permission + " granted");
            }
            return added;
        }

        /// <summary>Forgets every grant, as on a fresh install.</summary>
        public static void Reset()
        {
            lock (Granted)
            {
                Granted.Clear();
            }
        }
    }
}
