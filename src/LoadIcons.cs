using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Icon and flag sprites from Resources: Icons/&lt;id&gt; (gifts, filters, games, emoji) and
/// Flags/&lt;country code in capitals&gt;. Loaded sprites are kept; a missing one is null.
/// </summary>
public class LoadIcons : SingletonMono<LoadIcons>
{
    private const string ICON_PATH = "Icons/";
    private const string FLAG_PATH = "Flags/";

    private readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

    public Sprite GetIcon(string id)
    {
        return string.IsNullOrEmpty(id) ? null : Load(ICON_PATH + id);
    }

    public Sprite GetFlag(string countryCode)
    {
        return string.IsNullOrEmpty(countryCode) ? null : Load(FLAG_PATH + countryCode.ToUpperInvariant());
    }

    private Sprite Load(string path)
    {
        Sprite sprite;
        if (!_sprites.TryGetValue(path, out sprite))
        {
            sprite = Resources.Load<Sprite>(path);
            _sprites[path] = sprite;
        }
        return sprite;
    }
}
