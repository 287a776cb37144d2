using UnityEngine;

/// <summary>
/// The player's notification switch. TurnOn is called once the OS has been asked for the
/// notification permission; the choice is kept on the device.
/// </summary>
public class NotificationManager
{
    private const string NOTIFICATION_KEY = "NOTIFICATION_ON";

    public static readonly NotificationManager Instance = new NotificationManager();

    public void TurnOn()
    {
        StorageManager.Save(NOTIFICATION_KEY, true);
        Debug.Log("Notifications turned on");
    }
}
