// Stand-in control for the Twilio video plugin's native side (libTwilioUnityPlugin,
// stubs/Twilio/twilio.c): reads the voice switch the program sets through TwilioNative, and
// resets the plugin between tests. The remote peer's face follows FaceTrackerStandIn's pose.
using System.Runtime.InteropServices;

namespace TwilioStandIn
{
    public static class TwilioPeerStandIn
    {
        [DllImport("TwilioUnityPlugin")]
        private static extern bool TwilioStandIn_IsVoiceEnabled();

        [DllImport("TwilioUnityPlugin")]
        private static extern void TwilioStandIn_Reset();

        /// <summary>The last state given to TwilioNative.TwilioSetVoiceEnabled (on at start).</summary>
        public static bool IsVoiceEnabled
        {
            get { return TwilioStandIn_IsVoiceEnabled(); }
        }

        /// <summary>Back to a freshly started device: voice on, remote tracker not initialised.</summary>
        public static void Reset()
        {
            TwilioStandIn_Reset();
        }
    }
}
