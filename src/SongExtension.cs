/// <summary>
/// The format Supports.getExtension picks: MP3 loads as MPEG, OGG as Ogg Vorbis.
/// </summary>
public enum SongExtension
{
    MP3,
    OGG
}
