/// <summary>
/// Saved state of the song list: the best score of each song, by list position, and the
/// position of the song selected last.
/// </summary>
public class InfoSong
{
    public int[] listhighscore = new int[0];
    public int currentindexsong;
}
