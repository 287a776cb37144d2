/*
 * Editor helper run from the Scale context menu. It resets the Image to its sprite's native size,
 * then multiplies width and height by scale; for example, native 200x80 with scale 0.5 gives
 * 100x40.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleObject : MonoBehaviour
{
    public float scale = 1.0f;

    [ContextMenu("Scale")]
    public void Scale()
    {
        gameObject.GetComponent<Image>().SetNativeSize();
        Vector2 sizeOfRectTransform = gameObject.GetComponent<RectTransform>().rect.size;
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2((sizeOfRectTransform.x * scale), (sizeOfRectTransform.y * scale));
    }
}
