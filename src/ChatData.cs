/// <summary>
/// One bubble of the older chat window (ChatScrollerController): its text and measured size.
/// </summary>
public class ChatData
{
    public bool IsOther;
    public string Text;
    /// <summary>
    /// Set for a message added while the window is open, so its bubble animates in.
    /// </summary>
    public bool AnimationOn;
    public float Height;
    public int Width;
}
