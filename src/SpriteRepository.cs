/*
 * Caches the sprites from five Resources folders in memory and hands them out by sprite name.
 * Awake loads each folder once into a static two-level dictionary, mapping folder path to sprite
 * name to sprite, and keeps the object alive across scene loads. Each getter then reads one
 * folder's inner dictionary. Because the cache is static it outlives any single instance, and a
 * later instance's Awake skips folders that are already present.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteRepository : SingletonMono<SpriteRepository>
{	
	/// <summary>
	/// The outer key is a Resources folder path and the inner key is the sprite's asset name. Only
	/// Awake writes to it, and it adds the folder key even when that folder yields no sprites.
	/// </summary>
	private static Dictionary<string, Dictionary<string, Sprite>> dict = new Dictionary<string, Dictionary<string, Sprite>>();
	private static string pathFaceDanceEmo = "FaceDance/Emo";
    private static string pathFaceDanceEmoMinion = "FaceDance/EmoMinion";
	private static string pathMenuUI = "Menu/UI";
	private static string pathRateUI = "Rate";
    private static string pathArtwork = "SongArtwork";

    void Awake()
	{
		// This guard stops another instance's Awake from loading the folder again and from hitting
		// a duplicate-key exception on dict.Add.
		if (!dict.ContainsKey(pathFaceDanceEmo))
		{
			Sprite[] sprList = Resources.LoadAll<Sprite>(pathFaceDanceEmo);

			Dictionary<string, Sprite> dictData = new Dictionary<string, Sprite>();
			for (int i=0; i<sprList.Length; i++)
			{
				// If two sprites in one folder share a name, Add throws, and Awake stops before
				// the remaining folders load.
				dictData.Add(sprList[i].name, sprList[i]);
			}

			// An empty or absent folder still gets an empty entry, because LoadAll returns an
			// empty array. Its getter then logs the not-found message, not the missing-resource
			// one.
			dict.Add(pathFaceDanceEmo, dictData);
		}

        if (!dict.ContainsKey(pathFaceDanceEmoMinion))
        {
            Sprite[] sprList = Resources.LoadAll<Sprite>(pathFaceDanceEmoMinion);

            Dictionary<string, Sprite> dictData = new Dictionary<string, Sprite>();
            for (int i = 0; i < sprList.Length; i++)
            {
                dictData.Add(sprList[i].name, sprList[i]);
            }

            dict.Add(pathFaceDanceEmoMinion, dictData);
        }

        if (!dict.ContainsKey(pathMenuUI))
		{
			Sprite[] sprList = Resources.LoadAll<Sprite>(pathMenuUI);

			Dictionary<string, Sprite> dictData = new Dictionary<string, Sprite>();
			for (int i=0; i<sprList.Length; i++)
			{
				dictData.Add(sprList[i].name, sprList[i]);
			}

			dict.Add(pathMenuUI, dictData);
		}

		if (!dict.ContainsKey(pathRateUI))
		{
			Sprite[] sprList = Resources.LoadAll<Sprite>(pathRateUI);

			Dictionary<string, Sprite> dictData = new Dictionary<string, Sprite>();

			for (int i=0; i<sprList.Length; i++)
			{
				dictData.Add(sprList[i].name, sprList[i]);
			}

			dict.Add(pathRateUI, dictData);
		}

        if (!dict.ContainsKey(pathArtwork))
        {
            Sprite[] sprList = Resources.LoadAll<Sprite>(pathArtwork);

            Dictionary<string, Sprite> dictData = new Dictionary<string, Sprite>();

            for (int i = 0; i < sprList.Length; i++)
            {
                dictData.Add(sprList[i].name, sprList[i]);
            }

            dict.Add(pathArtwork, dictData);
        }

        // Keeps the repository object across scene changes. The sprite data is static and would
        // survive scene loads anyway.
        DontDestroyOnLoad(this.gameObject);
	}

    /// <summary>
    /// Returns the sprite whose asset name equals name in FaceDance/Emo, or logs an error and
    /// returns null. For example, GetEmoSprite("smile") reads dict["FaceDance/Emo"]["smile"]. The
    /// outer-key miss is reached only if no instance has run Awake yet. A null name makes
    /// ContainsKey throw.
    /// </summary>
    public Sprite GetEmoSprite(string name)
    {
        if (dict.ContainsKey(pathFaceDanceEmo))
        {
            if (dict[pathFaceDanceEmo].ContainsKey(name))
                return dict[pathFaceDanceEmo][name];
            else
            {
                Debug.LogError("Can't find emo icon by name = " + name);
                return null;
            }
        }
        else
        {
            Debug.LogError("Missing Resource EmoIconSprite -> " + name);
            return null;
        }
    }

    /// <summary>
    /// Same lookup as GetEmoSprite, against the FaceDance/EmoMinion folder.
    /// </summary>
    public Sprite GetEmoMinionSprite(string name)
    {
        if (dict.ContainsKey(pathFaceDanceEmoMinion))
        {
            if (dict[pathFaceDanceEmoMinion].ContainsKey(name))
                return dict[pathFaceDanceEmoMinion][name];
            else
            {
                Debug.LogError("Can't find emo icon by name = " + name);
                return null;
            }
        }
        else
        {
            Debug.LogError("Missing Resource EmoIconSprite -> " + name);
            return null;
        }
    }

    /// <summary>
    /// Same lookup, against the Menu/UI folder.
    /// </summary>
    public Sprite GetMenuUISprite(string name)
    {
        if (dict.ContainsKey(pathMenuUI))
        {
            if (dict[pathMenuUI].ContainsKey(name))
                return dict[pathMenuUI][name];
            else
            {
                Debug.LogError("Can't find menuUI icon by name = " + name);
                return null;
            }
        }
        else
        {
            Debug.LogError("Missing Resource MenuUISprite -> " + name);
            return null;
        }
    }

    /// <summary>
    /// Same lookup, against the Rate folder.
    /// </summary>
    public Sprite GetRateUISprite(string name) {
		if (dict.ContainsKey(pathRateUI))
		{
			if (dict[pathRateUI].ContainsKey(name))
				return dict[pathRateUI][name];
			else 
			{
				Debug.LogError("Can't find RateUI icon by name = " + name);
				return null;
			}
		} else 
		{
			Debug.LogError("Missing Resource RateUISprite -> " + name);
			return null;
		}
	}

    /// <summary>
    /// Same lookup, against the SongArtwork folder.
    /// </summary>
    public Sprite GetArtwork(string name)
    {
        if (dict.ContainsKey(pathArtwork))
        {
            if (dict[pathArtwork].ContainsKey(name))
                return dict[pathArtwork][name];
            else
            {
                Debug.LogError("Can't find Artwork by name = " + name);
                return null;
            }
        }
        else
        {
            Debug.LogError("Missing Resource ArtworkSprite -> " + name);
            return null;
        }
    }
}
