/// <summary>
/// Crazy-phase state of the OpenCV tracking path, read through Singleton&lt;FDPredict&gt;.
/// </summary>
public class FDPredict
{
    public bool isOnCrazy;
}
