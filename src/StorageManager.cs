/*
 * Typed save and load helpers over PlayerPrefs, keyed by string. Each Load reads back what the
 * matching Save wrote and returns the caller's default when the key is absent. Exist and Remove
 * work on the key whatever type it was saved as.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// The program's saved values over PlayerPrefs. A bool is stored as the int 1 or 0; a long, which
/// PlayerPrefs cannot hold, as its decimal text.
/// </summary>
public static class StorageManager
{
    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void Save(string key, long value)
    {
        // Invariant culture writes the same digits on any device locale, matching the invariant
        // parse in LoadLong.
        PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void Save(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static int LoadInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static long LoadLong(string key, long defaultValue)
    {
        long value;
        // A missing key, or text that is not a whole number within long range, returns
        // defaultValue.
        if (PlayerPrefs.HasKey(key) && long.TryParse(PlayerPrefs.GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defaultValue;
    }

    public static string LoadString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static bool LoadBool(string key, bool defaultValue = false)
    {
        // The default becomes 1 or 0 first; any non-zero stored int reads as true, so both 1 and 5
        // give true.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    public static bool Exist(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void Remove(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
}
