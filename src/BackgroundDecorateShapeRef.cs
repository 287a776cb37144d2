using System;
using UnityEngine;

/// <summary>
/// The menu backdrop's particle systems, one per BackgroundDecorateShape.
/// </summary>
[Serializable]
public class BackgroundDecorateShapeRef
{
    public ParticleSystem triangle;
    public ParticleSystem square;
    public ParticleSystem circle;
    public ParticleSystem x;
    public ParticleSystem heart;
}
