// Stand-in for the GameSparks client SDK: the GS entry point (availability, reconnect) and the
// GameSparksUnity component that starts the SDK. The connection is to the server stand-in: it
// becomes available on a later frame, or never when the setting GS_OFFLINE=1 is set.
using System;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.Core
{
    public static class GS
    {
        /// <summary>
        /// True while the SDK is connected to the server.
        /// </summary>
        public static bool Available { get; private set; }

        /// <summary>
        /// Called with true when the SDK becomes available and with false when it loses the server.
        /// </summary>
        public static Action<bool> GameSparksAvailable { get; set; }

        public static void Reconnect()
        {
            GSServerStandIn.Connect();
        }

        internal static void SetAvailable(bool available)
        {
            if (Available == available)
            {
                return;
            }
            Available = available;
            Debug.Log("GameSparks available: " + available);
            if (GameSparksAvailable != null)
            {
                GameSparksAvailable(available);
            }
        }

        internal static void Reset()
        {
            Available = false;
            GameSparksAvailable = null;
        }
    }
}

/// <summary>
/// Starts the SDK when it starts, as the SDK's own component does in a scene.
/// </summary>
public class GameSparksUnity : MonoBehaviour
{
    void Start()
    {
        GSServerStandIn.Connect();
    }
}
