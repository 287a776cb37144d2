/*
 * Keeps one FDController alive across scene loads and forwards face-tracking and camera calls to
 * one of two backends, picked by CurrentTracking. Setting CurrentTracking activates the chosen
 * backend's GameObject and deactivates the other. Every other method switches on the stored value
 * and forwards the call. Most operations act only for OpenCV and do nothing under Visage. Visage
 * is handled only by cameraEnable, cameraPause, cameraStop, HasFace and IsCrazy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FDController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; null until some FDController has awoken.
    /// </summary>
    private static FDController _instance;
    public enum TrackingType
    {
        OpenCV = 0,
        Visage = 1
    }

    public FDOpenCV fdOpenCV;
    public VisagePlayController fdVisage;
    /// <summary>
    /// Starts as OpenCV, the enum's zero value. Only the property setter toggles GameObjects, so
    /// until CurrentTracking is assigned, both backends keep whatever active state the scene gave
    /// them.
    /// </summary>
    TrackingType current;
    public static FDController Instance {
        get { return _instance; }
    }

    public TrackingType CurrentTracking {
        get { return current; }
        // Each branch enables one backend and disables the other. A null reference is skipped, so
        // a missing backend is simply left alone. A value outside the enum is still stored but
        // toggles nothing.
        set {
            current = value;

            switch (current) {
                case TrackingType.OpenCV:
                    if (fdOpenCV != null)
                        fdOpenCV.gameObject.SetActive(true);
                    if (fdVisage != null)
                        fdVisage.gameObject.SetActive(false);
                    break;
                case TrackingType.Visage:
                    if (fdOpenCV != null)
                        fdOpenCV.gameObject.SetActive(false);
                    if (fdVisage != null)
                        fdVisage.gameObject.SetActive(true);
                    break;
            }
        }
    }

    void Awake()
    {
        // The first FDController to run Awake becomes Instance; a later one is destroyed.
        if (_instance != null && _instance != this) {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);

        // Only the kept instance adds its handler here and none removes it, so each
        // scene load calls UnloadUnusedAssets once per subscription.
        SceneManager.sceneLoaded += (Scene arg0, LoadSceneMode arg1) => {
            Resources.UnloadUnusedAssets();
        };
    }

    /// <summary>
    /// Only OpenCV needs setup; under Visage this does nothing. fdOpenCV must be assigned whenever
    /// OpenCV is current, because it is called without a null check.
    /// </summary>
    public void Setup()
    {
        switch (current) {
            case TrackingType.OpenCV:
                fdOpenCV.Setup();
                break;
        }
    }

    public void OnPlay()
    {
        switch (current) {
            case TrackingType.OpenCV:
                fdOpenCV.OnPlay();
                break;
        }
    }

    public void OnExit()
    {
        switch (current) {
            case TrackingType.OpenCV:
                fdOpenCV.OnExit();
                break;
        }
    }

    public void Reset()
    {
        switch (current) {
            case TrackingType.OpenCV:
                fdOpenCV.Reset();
                break;
        }
    }

    public void cameraEnable()
    {
        switch (current) {
            case TrackingType.OpenCV:
                fdOpenCV.cameraEnable();
                break;
            case TrackingType.Visage:
                if (fdVisage != null)
                    fdVisage.cameraEnable();
                break;
        }
    }

    public void cameraPause()
    {
        switch (current) {
            case TrackingType.OpenCV:
                fdOpenCV.cameraPause();
                break;
            case TrackingType.Visage:
                // Visage has no pause here, so pausing stops its camera instead.
                if (fdVisage != null)
                    fdVisage.cameraStop();
                break;
        }
    }

    /// <summary>
    /// Unlike cameraPause, this also deactivates the current backend's GameObject. Assigning
    /// CurrentTracking again is what reactivates it.
    /// </summary>
    public void cameraStop()
    {
        switch (current) {
            case TrackingType.OpenCV:
                if (fdOpenCV != null) {
                    fdOpenCV.cameraStop();
                    fdOpenCV.gameObject.SetActive(false);
                }
                break;
            case TrackingType.Visage:
                if (fdVisage != null) {
                    fdVisage.cameraStop();
                    fdVisage.gameObject.SetActive(false);
                }
                break;
        }
    }

    public void cameraChange()
    {
        switch (current) {
            case TrackingType.OpenCV:
                fdOpenCV.cameraChange();
                break;
        }
    }

    public void cameraDispose()
    {
        switch (current) {
            case TrackingType.OpenCV:
                fdOpenCV.cameraDispose();
                break;
        }
    }

    public void cameraZoom(float value)
    {
        switch (current) {
            case TrackingType.OpenCV:
                fdOpenCV.cameraZoom(value);
                break;
        }
    }

    /// <summary>
    /// Under Visage this returns false even if its camera is running.
    /// </summary>
    public bool isCameraPlaying()
    {
        switch (current) {
            case TrackingType.OpenCV:
                return fdOpenCV.isCameraPlaying();
        }
        return false;
    }

    /// <summary>
    /// Forwards to the same cameraZoom call as cameraZoom, passing force unchanged.
    /// </summary>
    public void cameraZoomUpdate(float force)
    {
        switch (current) {
            case TrackingType.OpenCV:
                fdOpenCV.cameraZoom(force);
                break;
        }
    }

    public void Fullscreen()
    {
        switch (current) {
            case TrackingType.OpenCV:
                fdOpenCV.Fullscreen();
                break;
        }
    }

    /// <summary>
    /// Defaults to false when neither case matches. Under Visage, fdVisage must be assigned.
    /// </summary>
    public bool HasFace()
    {
        bool hasFace = false;

        switch (current) {
            case TrackingType.OpenCV:
                hasFace = fdOpenCV.HasFace();
                break;
            case TrackingType.Visage:
                hasFace = fdVisage.HasFace();
                break;
        }

        return hasFace;
    }
    /// <summary>
    /// Under OpenCV the answer comes from the FDPredict singleton rather than from fdOpenCV. Under
    /// Visage it comes from the tracked face's action detector, so fdVisage and its face must
    /// exist.
    /// </summary>
    public bool IsCrazy()
    {
        switch (current) {
            case TrackingType.OpenCV:
                return Singleton<FDPredict>.Instance.isOnCrazy;
            case TrackingType.Visage:
                return fdVisage.face.actionDetect.IsCrazy;
        }

        return false;
    }
}
