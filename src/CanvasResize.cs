using UnityEngine;

/// <summary>
/// Size of the full-screen canvas, which matches the screen.
/// </summary>
public static class CanvasResize
{
    public static float Width
    {
        get
        {
            return Screen.width;
        }
    }

    public static float Height
    {
        get
        {
            return Screen.height;
        }
    }
}
