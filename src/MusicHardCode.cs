/*
 * A serializable value type that holds one song's file name, display name, artist, duration, path
 * and extension, all set together by its constructor.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct MusicHardCode
{
    public string filename;
    public string name;
    public string artist;
    public int duration;
    public string path;
    public SongExtension extension;
    public MusicHardCode(string filename, string _name, string _artist,int _duration,string _path,SongExtension _ex)
    {
        this.filename = filename;
        name = _name;
        artist = _artist;
        duration = _duration;
        path = _path;
        extension = _ex;
    }
}
