/// <summary>
/// One cell of the song wheel: the song it shows (an empty file name marks the upload slot).
/// </summary>
public class Example04CellDto
{
    public SongProperty songProperty { get; set; }
}
