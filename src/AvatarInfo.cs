using UnityEngine;

/// <summary>
/// One of the player's profile photos. Slot 0 is the main avatar; the others are the gallery.
/// </summary>
public class AvatarInfo
{
    public int slot;
    public Texture2D avatar;
}
