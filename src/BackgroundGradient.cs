using System;
using UnityEngine;

/// <summary>
/// Particle colour gradients, one per BackgroundType.
/// </summary>
[Serializable]
public class BackgroundGradient
{
    public Gradient blue;
    public Gradient brown;
    public Gradient green;
    public Gradient red;
}
