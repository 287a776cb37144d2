using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The uploaded picture under the avatar frame: the player drags it into place and may turn it by
/// quarter turns. The on-screen image (ImgUpload) has a copy in the crop scene
/// (SpriteRendererCrop) that follows it, at size_canvas / pixels-per-unit of its scale, for
/// CropSprite to cut from.
/// </summary>
public class DragImage : MonoBehaviour, IDragHandler
{
    public Image ImgUpload;
    public Button BtnRotate;
    /// <summary>
    /// Created by PanelLogin when first shown.
    /// </summary>
    public SpriteRenderer SpriteRendererCrop;
    /// <summary>
    /// Scale of the crop copy for a picture shown at its native size.
    /// </summary>
    public float size_canvas = 1f;

    void Awake()
    {
        BtnRotate.onClick.AddListener(BtnRotate_Click);
    }

    /// <summary>
    /// Centres the new picture and scales it so its shorter side fills the crop window.
    /// </summary>
    public void SetUpImage()
    {
        Sprite sprite = SpriteRendererCrop.sprite;
        float ppu = sprite.pixelsPerUnit;
        float shortSide = Mathf.Min(sprite.rect.width, sprite.rect.height);
        float fit = OnlineManager.Instance.CropSprite.cropSize * ppu / (shortSide * size_canvas);

        ImgUpload.rectTransform.anchoredPosition = Vector2.zero;
        ImgUpload.rectTransform.localScale = new Vector3(fit, fit, 1f);
        SpriteRendererCrop.transform.localPosition = Vector3.zero;
        SpriteRendererCrop.transform.localScale = new Vector3(size_canvas * fit, size_canvas * fit, size_canvas * fit);
        BtnRotate.gameObject.SetActive(true);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (SpriteRendererCrop == null || SpriteRendererCrop.sprite == null)
        {
            return;
        }

        ImgUpload.rectTransform.anchoredPosition += eventData.delta;
        Vector2 position = ImgUpload.rectTransform.anchoredPosition * (size_canvas / SpriteRendererCrop.sprite.pixelsPerUnit);
        SpriteRendererCrop.transform.localPosition = new Vector3(position.x, position.y, 0f);
    }

    /// <summary>
    /// Turns the picture's pixels a quarter turn clockwise, so the crop needs no rotation.
    /// </summary>
    public void BtnRotate_Click()
    {
        Sprite sprite = SpriteRendererCrop.sprite;
        if (sprite == null)
        {
            return;
        }

        Texture2D source = sprite.texture;
        int width = source.width;
        int height = source.height;
        Color[] pixels = source.GetPixels();
        Color[] turned = new Color[pixels.Length];
        // Row 0 is the bottom row; pixel (x, y) moves to (y, width - 1 - x).
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                turned[(width - 1 - x) * height + y] = pixels[y * width + x];
            }
        }

        Texture2D texture = new Texture2D(height, width);
        texture.SetPixels(turned);
        texture.Apply();
        Sprite rotated = Sprite.Create(texture, new Rect(0, 0, height, width), new Vector2(0.5f, 0.5f), sprite.pixelsPerUnit);

        ImgUpload.sprite = rotated;
        ImgUpload.SetNativeSize();
        SpriteRendererCrop.sprite = rotated;
        SetUpImage();
    }
}
