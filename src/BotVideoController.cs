/*
 * Plays a video file through FaceCorePlugin's bot functions and shows its frames on a material.
 * OpenBot opens the file and turns on per-frame work. Each Update then resizes the texture if the
 * plugin's frame size changed, grabs a frame, runs the tracker and hands the texture's native
 * pointer to the plugin. CloseBot stops the updates, fills the texture with a solid colour and
 * releases the plugin's video.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotVideoController : MonoBehaviour {
    [Header("Bot Camera Setting")]
    public Material VideoScreenMaterial;
    public Transform VideoQuad;
    public Camera LocalCamera;

    Texture2D videoTexture;
    public MeshFilter FaceMesh;

    [HideInInspector]
    public int VideoWidth = 0, VideoHeight = 0, VideoRotation = 0;

    private int texWidth = 512, texHeight = 512;

    private const int HdVerticesMax = 750;
    private const int HdTrianglesMax = 1500;

    private Vector3[] HdVertices;
    private int[] HdTriangles;
    private Vector2[] HdUv;

    private float[] HdVerticesFlat = new float[3 * HdVerticesMax];
    private int[] HdTrianglesFlat = new int[3 * HdTrianglesMax];
    private float[] HdTextureCoordinateFlat = new float[2 * HdVerticesMax];

    /// <summary>
    /// Gates all per-frame plugin calls, so Update does nothing until a video has opened
    /// successfully.
    /// </summary>
    private bool StartBot = false;

    void Start()
    {
      
    }

    void Update()
    {
        if (StartBot)
        {
            RefreshVideoImage();
        }
    }

    void RefreshVideoImage()
    {
        // Runs before the frame grab, so the texture bound to the plugin always matches the
        // current frame size.
        ReAllocateRemoteTextureIfNeeded();
        //update video frame
        if (FaceCorePlugin.BotGrabVideoFrame())
        {
            FaceCorePlugin.BotUpdateTracker();
           
            //update bot position
            float t_x, t_y, t_z, r_x, r_y;
            float r_z = 0;
            FaceCorePlugin.BotGetLegacyHeadPose(out t_x, out t_y, out t_z, out r_x, out r_y, out r_z);
            //re-bind frame texture
            if (videoTexture != null)
            {
                VideoScreenMaterial.SetTexture("_MainTex", videoTexture);
                // Rebinds the native texture pointer after every grabbed frame, so the plugin
                // keeps writing into this texture.
                FaceCorePlugin.BotBindTexture(videoTexture.GetNativeTexturePtr().ToInt32());
            }
        }
    }

    void ReAllocateRemoteTextureIfNeeded()
    {
        // Compared on every call, so a size change mid-video also triggers a new texture.
        if (FaceCorePlugin.BotGetFrameWidth() != VideoWidth || FaceCorePlugin.BotGetFrameHeight() != VideoHeight)
        {
            //update current remote frame size
            VideoWidth = FaceCorePlugin.BotGetFrameWidth();
            VideoHeight = FaceCorePlugin.BotGetFrameHeight();

            //new texture for remote frame
            Debug.Log("Allocate Video Texture (" + VideoWidth + ", " + VideoHeight + ")");
            if (videoTexture != null)
            {
                // Releases the old texture before replacing it, so a resize does not keep the
                // previous one alive.
                Destroy(videoTexture);
            }
            videoTexture = new Texture2D(VideoWidth, VideoHeight, TextureFormat.RGBA32, false);

            var pix = videoTexture.GetPixels32();
            for (int i = 0; i < pix.Length; i++)
            {
                // Magenta fills the new texture until the plugin writes the first frame into it.
                pix[i] = Color.magenta;
            }
            videoTexture.SetPixels32(pix);
            videoTexture.Apply(false);
            VideoScreenMaterial.SetTexture("_MainTex", videoTexture);
            FaceCorePlugin.BotBindTexture(videoTexture.GetNativeTexturePtr().ToInt32());
        }
    }

    public void OpenBot()
    {
        string path = Application.streamingAssetsPath + "/BotVideo/aaa.mp4";
        path = Application.persistentDataPath + "/aaa.mp4";
        // StartBot takes the plugin's open result, so Update only starts polling after a
        // successful open.
        StartBot = FaceCorePlugin.BotOpenVideo(path);
        Debug.Log("Bot ok = " + StartBot);
    }

    public void CloseBot()
    {
        // Zeroing the cached size makes the next reopen allocate a fresh texture, even when the
        // new video has the same size.
        VideoWidth = VideoHeight = 0;

        StartBot = false;

        if (videoTexture != null)
        {
            var pix = videoTexture.GetPixels32();
            // Fills the texture with this colour so the screen shows a flat colour after closing.
            var col = new Color(0.3f,0f,0.45f);
            for (int i = 0; i < pix.Length; i++)
            {
                pix[i] = col;
            }
            videoTexture.SetPixels32(pix);
            videoTexture.Apply(false);
            VideoScreenMaterial.SetTexture("_MainTex", videoTexture);
        }

        // Closes the video before BotDealloc releases the plugin's bot resources.
        FaceCorePlugin.BotCloseVideo();

        FaceCorePlugin.BotDealloc();
    }
}
