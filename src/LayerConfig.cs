/// <summary>
/// A single layer name string, compiled into callers as a constant.
/// </summary>
public static class LayerConfig
{
    public const string FACECORE = "FaceMesh4Anim";
}
