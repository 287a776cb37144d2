// Stand-in for Stan's Assets' SA_UnityExtensions: the texture-to-sprite helper.
using UnityEngine;

public static class SA_UnityExtensions
{
    public static Sprite ToSprite(this Texture2D texture)
    {
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
