using System;
using UnityEngine;

/// <summary>
/// The two disc renderers the menu backdrop cross-fades between.
/// </summary>
[Serializable]
public class BackgroundMenuRef
{
    public SpriteRenderer disc1;
    public SpriteRenderer disc2;
}
