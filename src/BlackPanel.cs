/*
 * Dims the screen with one overlay image, driven through static calls on the instance that
 * registers itself in Awake. Active shows the overlay at once, with a darker alpha in the "Filter"
 * scene. ActiveAndFade and StopAndFade tween its alpha with LeanTween, and only when the overlay
 * must change visibility.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BlackPanel : MonoBehaviour
{
    public static BlackPanel _instance;
    public Image layer_camera1;

    private void Awake()
    {
        // Static methods need Awake to have run first; if several instances exist, the last one to
        // wake is used.
        _instance = this;
    }

    public static void Active(bool useCamera2 = false)
    {
        _instance.layer_camera1.gameObject.SetActive(true);
        if(SceneManager.GetActiveScene().name == "Filter")
        {
            _instance.layer_camera1.color = new Color(0, 0, 0, 210f / 255);
        }
        else
        _instance.layer_camera1.color = new Color(0, 0, 0, 150f/255);
    }
    public static void Stop()
    {
        _instance.layer_camera1.gameObject.SetActive(false);
    }
    public static void StopAndFade(float time)
    {
        _instance.stopFade(time);
    }
    public void stopFade(float time)
    {
        if (layer_camera1.gameObject.activeSelf)
        {
            // The overlay is turned off only in the completion callback, so it stays visible while
            // the fade runs.
            LeanTween.alpha(layer_camera1.GetComponent<RectTransform>(), 0, time).setOnComplete(() =>
            {
                layer_camera1.gameObject.SetActive(false);
            });
        }
    }

    public static void ActiveAndFade (float time, bool useCamera2 = false)
    {
        _instance.activeFade(time, useCamera2);
    }

    public void activeFade(float time, bool useCamera2)
    {
        if (!layer_camera1.gameObject.activeSelf)
        {
            layer_camera1.gameObject.SetActive(true);
            Image Object = layer_camera1.GetComponent<Image>();
            // Alpha is set to zero first so the tween starts fully transparent, rising to 150/255
            // (about 0.59) by default.
            Object.color = new Color(Object.color.r, Object.color.g, Object.color.b, 0);
            LeanTween.alpha(layer_camera1.GetComponent<RectTransform>(), useCamera2 ? 90f / 255 : 150f / 255, time);
        }
    }
}
