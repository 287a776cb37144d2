using System;
using System.Collections.Generic;

/// <summary>
/// The server's answer with the chart songs and the filter sets, in the shape of a GameSparks
/// event response (both lists sit under scriptData).
/// </summary>
[Serializable]
public class JsonDataFromServer
{
    public ScriptDataFromServer scriptData = new ScriptDataFromServer();

    [Serializable]
    public class ScriptDataFromServer
    {
        public List<SongData> song_list = new List<SongData>();
        public List<FilterData> filter_list = new List<FilterData>();
    }
}
