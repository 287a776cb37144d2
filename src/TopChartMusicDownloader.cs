using System.Collections.Generic;

/// <summary>
/// Holds the chart songs of the top-chart panel, one TopSongData per server song.
/// </summary>
public class TopChartMusicDownloader : SingletonMono<TopChartMusicDownloader>
{
    public List<TopSongData> listTopSongData = new List<TopSongData>();
}
