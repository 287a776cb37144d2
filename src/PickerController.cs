using System;
using UnityEngine;

/// <summary>
/// Picks a picture from the device gallery for the lobby avatar and hands it on as a sprite.
/// </summary>
public class PickerController : MonoBehaviour
{
    /// <summary>
    /// Longest side, in pixels, of the picture loaded from the gallery.
    /// </summary>
    private const int MAX_SIZE = 1024;

    /// <summary>
    /// Set by the screen waiting for a picture; a cancelled pick does not call it.
    /// </summary>
    public Action<Sprite> OnActionUploadComplete;

    public void OnPressShowPicker()
    {
        NativeGallery.Permission permission = NativeGallery.GetImageFromGallery(path =>
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            // Kept readable: the crop reads its pixels.
            Texture2D texture = NativeGallery.LoadImageAtPath(path, MAX_SIZE, false);
            if (texture == null)
            {
                Debug.LogError("Could not load the picture " + path);
                return;
            }

            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
            if (OnActionUploadComplete != null)
            {
                OnActionUploadComplete(sprite);
            }
        }, "Select a picture", "image/*");

        if (permission != NativeGallery.Permission.Granted)
        {
            Debug.Log("Gallery permission: " + permission);
        }
    }
}
