using System.Runtime.InteropServices;

/// <summary>
/// Native side of the Twilio video plugin: the face tracker run on the remote peer's stream and
/// the local voice switch. Every entry point uses default P/Invoke marshaling: strings are passed
/// as ANSI char pointers and bool as a 4-byte value, so the native signatures must match.
/// </summary>
public static class TwilioNative
{
    [DllImport("TwilioUnityPlugin")]
    public static extern void TwilioInitTracker(string folder_contains_models, string visage_config, string banuba_folder,
        bool enable_debug);

    [DllImport("TwilioUnityPlugin")]
    public static extern void TwilioGetLegacyHeadPose(out float tx, out float ty, out float tz, out float rx, out float ry,
        out float rz);

    /// <summary>
    /// Same buffer rule as FaceCorePlugin.GetMorphedFaceHd: the caller preallocates the arrays and
    /// the out counts give how many entries were filled.
    /// </summary>
    [DllImport("TwilioUnityPlugin")]
    public static extern void TwilioGetMorphedFaceHd(out int vert_count, float[] vertices, out int triangle_count,
        int[] triangles, out int uv_count, float[] texture_coordinates);

    [DllImport("TwilioUnityPlugin")]
    public static extern void TwilioSetVoiceEnabled(bool enabled);
}
