// Stand-in for Unity's ScreenCapture: nothing is drawn, so a capture of the screen is a
// screen-sized opaque black texture.
namespace UnityEngine
{
    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture()
        {
            var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            tex.Fill(new Color32(0, 0, 0, 255));
            return tex;
        }
    }
}
