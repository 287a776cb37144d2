// Stand-in for the device's runtime permission state (Android): a permission starts not granted,
// is granted once requested, and stays granted on the device (kept in the data folder's
// permissions.txt, one a line). The permission stand-ins (UnityEngine.Android.Permission,
// AndroidPermissionsManager, Stan's Assets PermissionsManager, NativeGallery) all read and write
// this one state.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Android
{
    public static class DevicePermissions
    {
        private static HashSet<string> _granted;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "permissions.txt"); }
        }

        private static HashSet<string> Granted
        {
            get
            {
                if (_granted == null)
                {
                    _granted = File.Exists(FilePath) ? new HashSet<string>(File.ReadAllLines(FilePath)) : new HashSet<string>();
                }
                return _granted;
            }
        }

        public static bool IsGranted(string permission)
        {
            return Granted.Contains(permission);
        }

        /// <summary>Asks for the permission; the user allows it. Returns whether it was new.</summary>
        public static bool Request(string permission)
        {
            if (!Granted.Add(permission))
            {
                return false;
            }
            File.WriteAllLines(FilePath, Granted);
            Debug.Log("Device: permission " + permission + " granted");
            return true;
        }

        /// <summary>Forgets what was read, for a new start (on whatever data folder is set then).</summary>
        public static void Reset()
        {
            _granted = null;
        }
    }
}
