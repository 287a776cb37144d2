// Stand-in for the NativeGallery plugin (global class NativeGallery): the gallery picker. Picking
// asks for the storage permission (granted once asked, see DevicePermissions) and answers, on a
// later frame, with the image file named by the setting GALLERY_IMAGE (environment, a path), or
// as cancelled (null path) when it is unset or names no file.
using System;
using System.IO;
using StandIns;
using UnityEngine;
using UnityEngine.Android;

public static class NativeGallery
{
    private const string GalleryImageSetting = "GALLERY_IMAGE";
    private const string StoragePermission = "android.permission.READ_EXTERNAL_STORAGE";
    // The plugin's receiver object, through which its callbacks come.
    private const string CallbackReceiver = "NGMediaReceiveCallbackAndroid";

    public enum Permission
    {
        Granted = 1
    }

    public delegate void MediaPickCallback(string path);

    public static Permission GetImageFromGallery(MediaPickCallback callback, string title = "", string mime = "image/*", int maxSize = -1)
    {
        DevicePermissions.Request(StoragePermission);
        string path = Environment.GetEnvironmentVariable(GalleryImageSetting);
        if (string.IsNullOrEmpty(path))
        {
            path = null;
        }
        else if (!File.Exists(path))
        {
            Debug.LogWarning("NativeGallery: " + GalleryImageSetting + " names no file: " + path);
            path = null;
        }
        Debug.Log("NativeGallery: \"" + title + "\" (" + mime + ") picked " + (path ?? "nothing"));
        CallbackPump.Post(CallbackReceiver, () =>
        {
            if (callback != null)
            {
                callback(path);
            }
        });
        return Permission.Granted;
    }

    /// <summary>
    /// Loads the image file into a new texture; null when it cannot be read. The texture keeps the
    /// file's size: maxSize and the other options change nothing here.
    /// </summary>
    public static Texture2D LoadImageAtPath(string imagePath, int maxSize = -1, bool markTextureNonReadable = true, bool generateMipmaps = true, bool linearColorSpace = false)
    {
        if (string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath))
        {
            Debug.LogWarning("NativeGallery: no image at " + imagePath);
            return null;
        }
        Texture2D texture = new Texture2D(2, 2);
        if (!texture.LoadImage(File.ReadAllBytes(imagePath)))
        {
            Debug.LogWarning("NativeGallery: could not load the image at " + imagePath);
            UnityEngine.Object.Destroy(texture);
            return null;
        }
        return texture;
    }
}
