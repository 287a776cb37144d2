using UnityEngine;

public static class BackKey
{
    /// <summary>
    /// The Android back button arrives as Escape.
    /// </summary>
    public static bool IsPressBackKey()
    {
        return Input.GetKeyDown(KeyCode.Escape);
    }
}
