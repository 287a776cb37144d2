using UnityEngine;

/// <summary>
/// The OpenCV tracking path of FDController: the camera's state (playing, paused, which camera,
/// zoom, full screen) over the device camera that FaceCore runs, and whether a face is seen.
/// </summary>
public class FDOpenCV : MonoBehaviour
{
    public const float MIN_ZOOM = 1f;
    public const float MAX_ZOOM = 3f;

    private bool _isSetup;
    private bool _isPlaying;
    private bool _isFrontCamera = true;
    private float _zoom = MIN_ZOOM;

    private bool _isFullscreen;

    public void Setup()
    {
        _isSetup = true;
        _zoom = MIN_ZOOM;
    }

    /// <summary>
    /// The play scene starts: tracking begins with the camera.
    /// </summary>
    public void OnPlay()
    {
        if (!_isSetup)
        {
            Setup();
        }
        cameraEnable();
    }

    public void OnExit()
    {
        cameraStop();
        _isFullscreen = false;
    }

    public void Reset()
    {
        _zoom = MIN_ZOOM;
        _isFullscreen = false;
    }

    public void cameraEnable()
    {
        FaceCore faceCore = FaceCore.Instance;
        if (faceCore != null)
        {
            faceCore.TurnOnFaceCore();
        }
        _isPlaying = true;
    }

    public void cameraPause()
    {
        _isPlaying = false;
    }

    public void cameraStop()
    {
        FaceCore faceCore = FaceCore.Instance;
        if (faceCore != null)
        {
            faceCore.TurnOffFaceCore();
        }
        _isPlaying = false;
    }

    /// <summary>
    /// Switches between the front and the back camera.
    /// </summary>
    public void cameraChange()
    {
        _isFrontCamera = !_isFrontCamera;
    }

    public void cameraDispose()
    {
        cameraStop();
        _isSetup = false;
    }

    public void cameraZoom(float value)
    {
        _zoom = Mathf.Clamp(value, MIN_ZOOM, MAX_ZOOM);
    }

    public bool isCameraPlaying()
    {
        return _isPlaying;
    }

    public void Fullscreen()
    {
        _isFullscreen = true;
    }

    public bool HasFace()
    {
        FaceCore faceCore = FaceCore.Instance;
        return _isPlaying && faceCore != null && faceCore.isHasFaceDetect;
    }
}
