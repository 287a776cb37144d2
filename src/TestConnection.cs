using UnityEngine;

/// <summary>
/// Tells whether the device has any network connection.
/// </summary>
public static class TestConnection
{
    public static bool CheckConnection()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
