/*
 * Declares static extern entry points into the native FaceCoreUnityPlugin library, with no managed
 * logic of its own. The first region covers camera capture, face tracking, texture binding and
 * per-frame face queries. The second region is prefixed Bot and offers a parallel set that takes a
 * video path in place of a camera. Results come back through return values or out parameters, and
 * mesh and amount queries fill arrays the caller allocates. Strings use the default ANSI
 * marshalling and bools the default 4-byte native BOOL.
 */
using System.Runtime.InteropServices;

public static class FaceCorePlugin
{
    #region face capture api

    [DllImport("FaceCoreUnityPlugin")]
    public static extern System.IntPtr GetRenderEventFunc();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void PrepareAndroidEnvironmentIfNeeded();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void InitVisageLicense(string license_path);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void Init();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void Dealloc();

    /// <summary>
    /// cam_pos is a plain int, so no managed enum constrains which values reach the native side.
    /// </summary>
    [DllImport("FaceCoreUnityPlugin")]
    public static extern void OpenCamera(int cam_pos, bool is_mirrored);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void CloseCamera();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern bool GrabFrame();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void InitTracker(string folder_contains_models, string visage_config, string banuba_folder);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern bool UpdateTracker();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void GetLegacyHeadPose(out float tx, out float ty, out float tz, out float rx, out float ry,
        out float rz);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void GetNativeFaceDetection(out int x, out int y, out int w, out int h);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern int GetFrameWidth();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern int GetFrameHeight();

    /// <summary>
    /// The int form passes a texture id, while the Metal form passes a native pointer as IntPtr, so
    /// callers choose by graphics API.
    /// </summary>
    [DllImport("FaceCoreUnityPlugin")]
    public static extern void BindTexture(int texId);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void BindTextureMetal(System.IntPtr texId);

    /// <summary>
    /// Width, height and channel count travel with the texture id because nothing else tells the
    /// native side the texture's layout.
    /// </summary>
    [DllImport("FaceCoreUnityPlugin")]
    public static extern void CaptureRenderedLocalTexture(int texId, int tex_width, int tex_height, int channel_count);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void BindLocalRenderedTexture(int texId);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void SetBackgroundSeperationFunctionEnabled(bool enabled);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void BindBGMaskTextureMetal(System.IntPtr texId);


    /// <summary>
    /// Counts return through out parameters while the three arrays are filled in place. No capacity
    /// is passed, so the caller must size vertices, triangles and texture_coordinates before the
    /// call.
    /// </summary>
    [DllImport("FaceCoreUnityPlugin")]
    public static extern void GetMorphedFaceHd(out int vert_count, float[] vertices, out int triangle_count,
        int[] triangles, out int uv_count, float[] texture_coordinates);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void EnableDrawDebugToCameraImageBuffer(bool enabled);


    /// <summary>
    /// Each amount query follows one pattern: count reports how many entries were written into the
    /// caller's amount array.
    /// </summary>
    [DllImport("FaceCoreUnityPlugin")]
    public static extern void GetMouthOpenAmount(out int count, float[] amount);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void GetLeftEyebrowsRaiseAmount(out int count, float[] amount);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void GetRightEyebrowsRaiseAmount(out int count, float[] amount);

    #endregion


    #region Bot and video file

    /// <summary>
    /// The bool result is marshalled from a native BOOL, so any nonzero native value reads as true.
    /// </summary>
    [DllImport("FaceCoreUnityPlugin")]
    public static extern bool BotCheckIfVideoAvailable(string video_path);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern bool BotOpenVideo(string video_path);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void BotCloseVideo();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void BotDealloc();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void BotInitTracker(string folder_contains_models, string visage_config, string banuba_folder);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern bool BotGrabVideoFrame();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern bool BotUpdateTracker();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void BotGetLegacyHeadPose(out float tx, out float ty, out float tz, out float rx, out float ry,
        out float rz);

    /// <summary>
    /// Mirrors GetMorphedFaceHd for the video path, with the same caller-sized arrays and out
    /// counts.
    /// </summary>
    [DllImport("FaceCoreUnityPlugin")]
    public static extern void BotGetMorphedFaceHd(out int vert_count, float[] vertices, out int triangle_count,
        int[] triangles, out int uv_count, float[] texture_coordinates);

    [DllImport("FaceCoreUnityPlugin")]
    public static extern int BotGetFrameWidth();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern int BotGetFrameHeight();

    [DllImport("FaceCoreUnityPlugin")]
    public static extern void BotBindTexture(int texId);

    /// <summary>
    /// Metal counterpart of BotBindTexture, taking the texture as a native pointer.
    /// </summary>
    [DllImport("FaceCoreUnityPlugin")]
    public static extern void BotBindTextureMetal(System.IntPtr texId);

    #endregion
}
