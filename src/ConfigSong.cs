/*
 * Song table indexed only by fileName. GetSongByFilename looks a song up through that index, and
 * GetAllSongs returns the table's Records.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigSongItem
{
    public string fileName;
    public string _name;
    public string artist;
    public string artwork;
    public int duration;
    public string songExtension;
    public int starRequired;
    public int unlockModel;
    public int coin;
}

public class ConfigSong : SGConfigDataTable<ConfigSongItem>
{
    protected override void RebuildIndex()
    {
        // No other field is indexed, so songs can only be found by another field by scanning
        // GetAllSongs.
        RebuildIndexByField<string>("fileName");
    }

    public ConfigSongItem GetSongByFilename(string _fileName)
    {
        return GetRecordByIndex("fileName", _fileName);

    }
    public List<ConfigSongItem> GetAllSongs()
    {
        return Records;
    }
}
