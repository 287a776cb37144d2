using UnityEngine;

/// <summary>
/// Cuts the part of spriteToCrop's picture that lies inside the crop window: a square of cropSize
/// units centred on the origin of spriteToCrop's parent. The cut is clipped to the picture.
/// </summary>
public class CropSprite : MonoBehaviour
{
    /// <summary>
    /// The object whose SpriteRenderer shows the picture, moved and scaled by DragImage.
    /// </summary>
    public GameObject spriteToCrop;

    /// <summary>
    /// Side of the crop window in the units of spriteToCrop's parent.
    /// </summary>
    public float cropSize = 5.12f;

    /// <summary>
    /// The last cut, in pixels of the picture's texture.
    /// </summary>
    public Rect RectCroppedSprite;

    public Sprite cropSprite()
    {
        Sprite source = spriteToCrop.GetComponent<SpriteRenderer>().sprite;
        Transform target = spriteToCrop.transform;
        float scale = target.localScale.x;
        float ppu = source.pixelsPerUnit;
        Rect bounds = source.rect;

        // The window centre seen from the picture: the sprite's pivot sits at its position.
        float centreX = bounds.x + source.pivot.x - target.localPosition.x / scale * ppu;
        float centreY = bounds.y + source.pivot.y - target.localPosition.y / scale * ppu;
        float half = cropSize / scale * ppu / 2f;

        float xMin = Mathf.Round(Mathf.Clamp(centreX - half, bounds.xMin, bounds.xMax - 1f));
        float yMin = Mathf.Round(Mathf.Clamp(centreY - half, bounds.yMin, bounds.yMax - 1f));
        float xMax = Mathf.Round(Mathf.Clamp(centreX + half, xMin + 1f, bounds.xMax));
        float yMax = Mathf.Round(Mathf.Clamp(centreY + half, yMin + 1f, bounds.yMax));

        RectCroppedSprite = new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
        return Sprite.Create(source.texture, RectCroppedSprite, new Vector2(0.5f, 0.5f), ppu);
    }
}
