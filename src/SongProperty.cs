/*
 * Holds one song's metadata as settable properties and has no behavior of its own. The
 * parameterless constructor leaves everything at default values. The full constructor copies its
 * twelve arguments into the properties of the same meaning and sets isTop10 to false.
 */
using UnityEngine;

public class SongProperty
{
    public SongProperty()
    {
    }

    /// <summary>
    /// isPlaying, isUnlocked, ArtWork, Price, ID, setFilter, BGType and isMinion are not among the
    /// arguments, so they keep their defaults here.
    /// </summary>
    public SongProperty(int number, string name, int bestscore, string artist, int duration, int rank, int starrequire, bool isfavorite, bool isuserupload, string path, string filename, SongExtension extension)
    {
        isTop10 = false;
        this.Number = number;
        this.Name = name;
        this.BestScore = bestscore;
        this.Artist = artist;
        this.Duration = duration;
        this.Rank = rank;
        this.StarRequire = starrequire;
        this.isFavorite = isfavorite;
        this.isUserUploaded = isuserupload;
        this.Path = path;
        this.Filename = filename;
        this.Extension = extension;
    }

    public int Number { get; set; }
    public string Name { get; set; }
    public int BestScore { get; set; }
    public bool isPlaying { get; set; }
    public string Artist { get; set; }

    public int Duration { get; set; }
    public int Rank { get; set; }
    public int StarRequire { get; set; }
    public bool isFavorite { get; set; }

    public bool isUserUploaded { get; set; }
    public bool isTop10 { get; set; }
    public bool isUnlocked { get; set; }
    public Sprite ArtWork { get; set; }

    public string Path { get; set; }
    public string Filename { get; set; }
    public SongExtension Extension { get; set; }
    /// <summary>
    /// Unlike the other members, this is a public field rather than an auto-property.
    /// </summary>
    public bool isMinion;
    public int Price { get; set; }
    public int ID { get; set; }
    public int setFilter { get; set; }

    public BackgroundType BGType { get; set; }
}
