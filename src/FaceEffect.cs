using UnityEngine;

/// <summary>
/// One effect worn on the face (a filter prefab's root): its slot and id, set on the prefab, and
/// the face pose it follows.
/// </summary>
public class FaceEffect : MonoBehaviour
{
    public EffectType Type;
    public string Id;

    /// <summary>
    /// Places the effect on the face: the face's translation and its rotation in degrees.
    /// </summary>
    public void UpdateTransform(Vector3 translation, Vector3 rotation)
    {
        transform.localPosition = translation;
        transform.localEulerAngles = rotation;
    }
}
