// Stand-in control for the Twilio video plugin's native side (libTwilioUnityPlugin,
// stubs/Twilio/twilio.c): resets the plugin between tests. The remote peer's face follows
// FaceTrackerStandIn's pose.
using System.Runtime.InteropServices;

namespace TwilioStandIn
{
    public static class TwilioPeerStandIn
    {
        [DllImport("TwilioUnityPlugin")]
        private static extern void TwilioStandIn_Reset();

        /// <summary>Back to a freshly started device: voice on, remote tracker not initialised.</summary>
        public static void Reset()
        {
            TwilioStandIn_Reset();
        }
    }
}
