/*
 * Holds the Image that Guider fades as its dimming backdrop, and on Awake stores that image's
 * sprite texture in origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiderBG : MonoBehaviour
{
    public Image img;

    private Texture2D origin;
    private Texture2D tex;

    private float width;
    private float height;

    private int length;
    private Vector2 coord;
    private Color col = new Color(1, 1, 1, 0);
    private Color32[] texPixels;

    private void Awake()
    {
        origin = img.sprite.texture;
    }

    private void recreateTexture()
    {
    }

    public void Reset()
    {
    }

    public void Circle(int posx, int posy, int radius)
    {
    }

    public void Rectangle(int x, int y, int w, int h)
    {
    }
}
