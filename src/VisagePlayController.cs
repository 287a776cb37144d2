using System;
using UnityEngine;

/// <summary>
/// The Visage tracking path of FDController: the camera FaceCore runs, whether it sees a face,
/// and the face's action detector.
/// </summary>
public class VisagePlayController : MonoBehaviour
{
    [Serializable]
    public class Face
    {
        public FaceActionDetect actionDetect;
    }

    public Face face = new Face();

    private bool _isPlaying;

    public void cameraEnable()
    {
        FaceCore faceCore = FaceCore.Instance;
        if (faceCore != null)
        {
            faceCore.TurnOnFaceCore();
        }
        _isPlaying = true;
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

    public bool HasFace()
    {
        FaceCore faceCore = FaceCore.Instance;
        return _isPlaying && faceCore != null && faceCore.isHasFaceDetect;
    }
}
