/*
 * Multiplayer session states; Disconnected is zero and so the default value.
 */
using UnityEngine;

public enum MultiplayerSessionState
{
    Disconnected,
    Connecting,
    Connected,
    ConnectError,
}
