using System;
using UnityEngine;

/// <summary>
/// Splash images, one per BackgroundType.
/// </summary>
[Serializable]
public class BackgroundSplashSprite
{
    public Sprite bgGreen;
    public Sprite bgBlue;
    public Sprite bgRed;
    public Sprite bgBrown;
}
