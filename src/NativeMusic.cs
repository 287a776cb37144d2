using UnityEngine;

/// <summary>
/// Opens the device's music picker through the Android plugin, so the player can pick a song of
/// their own to upload. Made on first use and kept across scenes.
/// </summary>
public class NativeMusic : MonoBehaviour
{
    private const string ANDROID_CLASS = "com.dalsaren.androidnative.NativeMusicUpload";

    private static NativeMusic _instance;

    public static NativeMusic Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("NativeMusic");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<NativeMusic>();
            }
            return _instance;
        }
    }

    public void OpenMusicPlayer()
    {
        using (AndroidJavaClass androidClass = new AndroidJavaClass(ANDROID_CLASS))
        {
            androidClass.CallStatic("openMusicNativeUpload");
        }
    }
}
