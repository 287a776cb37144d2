/*
 * Hands the rendered RenderTexture to the native plugin at the end of each frame while capture
 * runs, using SecondRanderTexture instead when SecondCapture is set. StartCapture restarts the
 * loop, and StopCapture ends it.
 */
using System.Collections;
using UnityEngine;

public class ImageCapturer : MonoBehaviour
{
    public RenderTexture renderedTexture = null;
    public RenderTexture SecondRanderTexture = null;
    public bool SecondCapture = false;

    private bool startCapture;

    void Awake()
    {
    }
    
    public void StartCapture()
    {
		// Stopping every coroutine first keeps a single capture loop running, even after repeated
		// StartCapture calls.
		StopAllCoroutines();
        startCapture = true;
        StartCoroutine(SendRenderedImageOld());
    }

    public void StopCapture()
    {
        if (startCapture)
        {
            startCapture = false;
            StopAllCoroutines();
        }
    }

	/// <summary>
	/// Performs one end-of-frame capture with the same texture choice as the loop.
	/// </summary>
	IEnumerator SendRenderImage()
	{
		yield return new WaitForEndOfFrame();

		if (SecondCapture)
		{
			FaceCorePlugin.CaptureRenderedLocalTexture(SecondRanderTexture.GetNativeTexturePtr().ToInt32(), SecondRanderTexture.width, SecondRanderTexture.height, 4);
            GL.IssuePluginEvent(FaceCorePlugin.GetRenderEventFunc(), 2);
		}
		else
		{
			FaceCorePlugin.CaptureRenderedLocalTexture(renderedTexture.GetNativeTexturePtr().ToInt32(), renderedTexture.width, renderedTexture.height, 4);
			GL.IssuePluginEvent(FaceCorePlugin.GetRenderEventFunc(), 2);
		}
	}

    IEnumerator SendRenderedImageOld()
    {
        // The loop begins one frame later, and each pass waits for end of frame so the texture
        // holds the finished render. SecondCapture is read again on each pass, so a change takes
        // effect on the next frame.
        yield return null;

        while (startCapture)
        {
            yield return new WaitForEndOfFrame();

            if (SecondCapture)
            {
                FaceCorePlugin.CaptureRenderedLocalTexture(SecondRanderTexture.GetNativeTexturePtr().ToInt32(), SecondRanderTexture.width, SecondRanderTexture.height, 4);
                GL.IssuePluginEvent(FaceCorePlugin.GetRenderEventFunc(), 2);
            }
            else
            {
                FaceCorePlugin.CaptureRenderedLocalTexture(renderedTexture.GetNativeTexturePtr().ToInt32(), renderedTexture.width, renderedTexture.height, 4);
                GL.IssuePluginEvent(FaceCorePlugin.GetRenderEventFunc(), 2);
            }
        }
    }
}
