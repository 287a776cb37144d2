using FDSDK;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handle of face recognition.
/// </summary>
public class Recognition : MonoBehaviour
{
    /// <summary>
    /// Face parameter setting.
    /// </summary>
    [Header("Face parameter setting")]

    /// <summary>
    /// Container model of widget.
    /// </summary>
    public GameObject container;

    /// <summary>
    /// CanvasGroup of widget.
    /// </summary>
    public CanvasGroup canvas;

    /// <summary>
    /// Detector slider.
    /// </summary>
    public Image slider;

    /// <summary>
    /// Container align detector.
    /// </summary>
    public Image border;

    /// <summary>
    /// icon_face.
    /// </summary>
    public Image face;

    /// <summary>
    /// Text of detect_face.
    /// </summary>
    public Text txt;

    /// <summary>
    /// Camera instruction camera.
    /// </summary>
    [Header("Camera instruction")]

    /// <summary>
    /// CanvasGroup of instruction camera.
    /// </summary>
    public CanvasGroup cameraInstruction;

    /// <summary>
    /// Go to settings button.
    /// </summary>
    public Button goSettingBtn;

    /// <summary>
    /// Is going to the settings.
    /// </summary>
    private bool _isGoSetting;

    /// <summary>
    /// Red color.
    /// </summary>
    private Color COLOR_RED = new Color(1.0f, 0.18431373f, 0.18431373f);

    /// <summary>
    /// Yellow color.
    /// </summary>
    private Color COLOR_YELLOW = new Color(1.0f, 0.9372549f, 0.44705883f);

    /// <summary>
    /// Green color.
    /// </summary>
    private Color COLOR_GREEN = new Color(0.46666667f, 1.0f, 0.44705883f);

    /// <summary>
    /// Current color.
    /// </summary>
    private Color c = Color.white;

    /// <summary>
    /// A elapsed time.
    /// </summary>
    private float elaspedTime;

    /// <summary>
    /// Count for count point string.
    /// </summary>
    private int count;

    /// <summary>
    /// First awake of recognition.
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// Active face parameter setting.
    /// </summary>
    /// <param name="fadeEffect">Is fade widget.</param>
    public void Active(bool fadeEffect)
    {
        // Every visible state is reset here, so the gauge can be shown again after an earlier run
        // left it full and green.
        container.gameObject.SetActive(true);
        cameraInstruction.gameObject.SetActive(false);
        _isGoSetting = false;

        elaspedTime = 0;

        txt.text = SGLocalizationManager.GetString("P_DETECT_FACE");
        count = 0;
        slider.fillAmount = 0;

        slider.color = COLOR_RED;
        border.color = COLOR_RED;
        face.color = COLOR_RED;

        if (!fadeEffect)
        {
            canvas.alpha = 1;
        }
        else
        {
            canvas.alpha = 0;
            // With fade on, the widget starts invisible and fades in over 0.5 seconds with no
            // delay.
            StartCoroutine(canvasAlpha(true, 0.5f, 0.0f, () =>
            {
            }));
        }
    }

    /// <summary>
    ///  Canvas Alpha. Fade in, Fade out effect.
    /// </summary>
    /// <param name="asc">Is ascendant.</param>
    /// <param name="duration">Effect duration.</param>
    /// <param name="delay">Effect delay.</param>
    /// <param name="callback">Something if effect work completed.</param>
    /// <returns></returns>
    private IEnumerator canvasAlpha(bool asc, float duration, float delay, System.Action callback = null)
    {
        if (delay > 0.0f)
        {
            yield return new WaitForSeconds(delay);
        }

        float length = duration;
        // The step per frame is fixed from the first frame's deltaTime; the fade only lasts about
        // the given duration if later frames are equally long.
        float value = Time.deltaTime / duration;

        while (true)
        {
            length -= Time.deltaTime;
            if (asc)
            {
                canvas.alpha += value;
                if (canvas.alpha >= 1.0f)
                {
                    break;
                }
            }
            else
            {
                canvas.alpha -= value;
                if (canvas.alpha <= 0.0f)
                {
                    break;
                }
            }

            yield return null;
        }

        if (callback != null)
        {
            callback();
        }
        // The callback runs only once alpha has reached 1 or 0.
        yield return null;
    }

    /// <summary>
    /// Handle when widget face recognition stopped.
    /// </summary>
    public void Stop()
    {
        Debug.Log("Recognition Stopped");
        FaceDanceManager.Instance.StartShowIntroduction();
        FaceDanceManager.Instance.TryAutoRecordVideo();
        // isRecog is cleared before the container hides, so FaceDanceManager stops treating the
        // scene as in recognition.
        FaceDanceManager.Instance.isRecog = false;
        container.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fade and stop recognition.
    /// </summary>
    public void StopAndFade()
    {
        // isRecog is cleared at once, before the fade, and cleared again when Stop runs in the
        // callback.
        FaceDanceManager.Instance.isRecog = false;
        StartCoroutine(canvasAlpha(false, 0.5f, 0.0f, () =>
        {
            BlackPanel.ActiveAndFade(0.5f, false);
            Stop();
        }));
    }

    /// <summary>
    /// Start detect recognition.
    /// </summary>
    public void Run()
    {
        FaceDanceManager.Instance.isRecog = true;
        StartCoroutine(Detect());
    }

    /// <summary>
    /// Coroutine detect face with current time.
    /// </summary>
    /// <returns></returns>
    private IEnumerator Detect()
    {
        // The steps are fixed from one frame's deltaTime: about 3 seconds of face to fill the
        // gauge, about 10 seconds without a face to empty it.
        float asc = Time.deltaTime / 3.0f;
        float dsc = Time.deltaTime / 10.0f;
        while (true)
        {
            yield return new WaitForEndOfFrame();

            elaspedTime += Time.deltaTime;
            // Once a second the label gains a dot, showing none, one, two and three dots in turn.
            if (elaspedTime >= 1.0f)
            {
                elaspedTime = 0.0f;
                count++;
                if (count == 0)
                {
                    txt.text = SGLocalizationManager.GetString("P_DETECT_FACE");
                }
                else if (count == 1)
                {
                    txt.text = SGLocalizationManager.GetString("P_DETECT_FACE") + " .";
                }
                else if (count == 2)
                {
                    txt.text = SGLocalizationManager.GetString("P_DETECT_FACE") + " ..";
                }
                else if (count == 3)
                {
                    txt.text = SGLocalizationManager.GetString("P_DETECT_FACE") + " ...";
                    // Setting count to -1 means the next increment gives 0, so the plain label
                    // shows again and the dots cycle.
                    count = -1;
                }
            }

            if (!FDController.Instance.HasFace())
            {
                // Decrease slider
                if (slider.fillAmount > 0)
                {
                    slider.fillAmount -= dsc;

                    if (slider.fillAmount <= 0)
                    {
                        slider.fillAmount = 0;
                    }
                }
            }
            else
            {
                // Increase slider.
                slider.fillAmount += asc;
                if (slider.fillAmount >= 1.0f)
                {
                    // Leaving the loop here means recognition ends only once the gauge is full;
                    // there is no timeout.
                    break;
                }
            }

            // Change slider color.
            if (slider.fillAmount > 0.5f)
            {
                // Yellow - Green color.
                c = Color.Lerp(COLOR_YELLOW, COLOR_GREEN, (slider.fillAmount - 0.5f) / 0.5f);
            }
            else if (slider.fillAmount < 0.5f)
            {
                // Red - Yellow color.
                c = Color.Lerp(COLOR_RED, COLOR_YELLOW, slider.fillAmount / 0.5f);
            }
            else
            {
                // At exactly 0.5 the colour is pure yellow, where the two blends meet.
                c = COLOR_YELLOW;
            }

            slider.color = c;
            border.color = c;
            face.color = c;
        }

        StopAndFade();
        yield return null;
    }

    /// <summary>
    /// Active camera instruction.
    /// </summary>
    public void CameraInstruction()
    {
        cameraInstruction.gameObject.SetActive(true);
        cameraInstruction.alpha = 0.0f;

        IgnorePanel.Stop();
        StartCoroutine(Supports.canvasAlpha(cameraInstruction, true, 0.5f, 0.0f));
    }

    private void onGoSetting()
    {
        _isGoSetting = true;

        // Open settings apple.
        Application.OpenURL("App-Prefs:root=Settings");
    }
}
