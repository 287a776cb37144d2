// Stand-in for Unity's SystemInfo: the device's unique id is the setting DEVICE_ID, else an id made
// on first use and kept in the data folder (device_id), so a later start is the same device.
using System;
using System.IO;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string setting = Environment.GetEnvironmentVariable("DEVICE_ID");
                if (!string.IsNullOrEmpty(setting))
                {
                    return setting;
                }
                string file = Path.Combine(Application.persistentDataPath, "device_id");
                string id = File.Exists(file) ? File.ReadAllText(file).Trim() : "";
                if (id.Length == 0)
                {
                    id = Guid.NewGuid().ToString("N");
                    File.WriteAllText(file, id);
                }
                return id;
            }
        }
    }
}
