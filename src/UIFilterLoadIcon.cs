/*
 * Caches filter icons by numeric id. At Start it loads the sprites of four Resources folders whose
 * names parse as integers, then adds set icons built from textures in the server data. A later
 * source overwrites an earlier one with the same id, in the order normal, event, premium,
 * universal, then server sets. GetIcon is a plain lookup that returns null for an id not loaded
 * yet, so items initialised before Start get no icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFilterLoadIcon : SingletonMono<UIFilterLoadIcon>
{
    public const string IconPath = "Filter/Icons";
    public const string IconPathPremium = "Filter/IconsPremium";
    public const string IconPathEvent = "Filter/IconsEvent";
    public const string IconPathUniversal = "Filter/IconsUniversal";
    public const string IconPathSet = "Filter/IconsSet";

    private Dictionary<int, Sprite> iconDic = new Dictionary<int, Sprite>();

    public Sprite GetIcon(int id, bool isLoadSong)
    {
        Sprite sprite = null;
        // TryGetValue leaves sprite null when the id is missing.
        iconDic.TryGetValue(id, out sprite);
        return sprite;
    }

    void Start()
    {
        Sprite[] icons = Resources.LoadAll<Sprite>(IconPath); //Load filter normal

        foreach (Sprite icon in icons)
        {
            int iconId = 0;
            // Sprites whose names are not whole numbers are skipped: "12" is stored under 12,
            // while "12_a" is ignored.
            if (int.TryParse(icon.name, out iconId))
            {
                iconDic[iconId] = icon;
            }
        }

        Sprite[] iconsEvent = Resources.LoadAll<Sprite>(IconPathEvent);
        foreach (Sprite icon in iconsEvent)
        {
            int iconId = 0;
            if (int.TryParse(icon.name, out iconId))
            {
                iconDic[iconId] = icon;
            }
        }

        Sprite[] iconsPremium = Resources.LoadAll<Sprite>(IconPathPremium);//Load filter premium
        foreach (Sprite icon in iconsPremium)
        {
            int iconId = 0;
            if (int.TryParse(icon.name, out iconId))
            {
                iconDic[iconId] = icon;
            }
        }
        Sprite[] iconsUniversal = Resources.LoadAll<Sprite>(IconPathUniversal);//Load filter universal
        foreach (Sprite icon in iconsUniversal)
        {
            int iconId = 0;
            if (int.TryParse(icon.name, out iconId))
            {
                iconDic[iconId] = icon;
            }
        }
        LoadIconSetFilter();
    }

    /// <summary>
    /// Set icons are keyed by the parsed name of each server entry; int.Parse throws on a
    /// non-numeric name, unlike the TryParse used for the folders.
    /// </summary>
    public void LoadIconSetFilter()
    {
        for (int i = 0; i < SingletonMono<GameManager>.Instance.jsonDataFromServer.scriptData.filter_list.Count; i++)
        {
            iconDic[int.Parse(SingletonMono<GameManager>.Instance.jsonDataFromServer.scriptData.filter_list[i].name)] = SA_UnityExtensions.ToSprite(SingletonMono<GameManager>.Instance.jsonDataFromServer.scriptData.filter_list[i].texture);
        }
    }
}
