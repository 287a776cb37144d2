using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's coins and what they have unlocked with them: filter models (UnlockIds) and songs.
/// All three are kept in PlayerPrefs under the SaveTag keys; id lists are saved as "3|7|".
/// </summary>
public class CoinManager : SingletonMono<CoinManager>
{
    public const int COIN_UPLOAD = 10;
    public const int COIN_REWARD_WIN = 20;
    public const int COIN_REWARD_DRAW = 10;
    public const int COIN_REWARD_LOST = 5;

    private List<int> _unlockIds;
    private List<int> _unlockSongs;

    /// <summary>
    /// Unlocked filter model ids. DataFilter also adds the saved ids to it directly, so a saved id
    /// may appear twice; the list is saved without repeats.
    /// </summary>
    public List<int> UnlockIds
    {
        get
        {
            if (_unlockIds == null)
            {
                _unlockIds = LoadIds(SaveTag.MODEL_UNLOCK);
            }
            return _unlockIds;
        }
    }

    private List<int> UnlockSongs
    {
        get
        {
            if (_unlockSongs == null)
            {
                _unlockSongs = LoadIds(SaveTag.SONG_UNLOCK);
            }
            return _unlockSongs;
        }
    }

    public int GetCoin()
    {
        return DataManager.GetInt(SaveTag.COIN_NUM, 0);
    }

    /// <summary>
    /// Adds delta coins (negative to spend). With showEffect, the menu's coin effect is played
    /// when the menu is loaded.
    /// </summary>
    public void AddCoin(int delta, bool showEffect = true)
    {
        DataManager.SetInt(SaveTag.COIN_NUM, GetCoin() + delta);
        if (showEffect && delta > 0 && !SingletonMono<MenuManager>.IsNull() && SingletonMono<MenuManager>.Instance.coinFX != null)
        {
            Instantiate(SingletonMono<MenuManager>.Instance.coinFX);
        }
    }

    public void AddUnlockId(int id)
    {
        if (!UnlockIds.Contains(id))
        {
            UnlockIds.Add(id);
            SaveIds(SaveTag.MODEL_UNLOCK, UnlockIds);
        }
    }

    public bool CheckUnlockModel(int id)
    {
        return UnlockIds.Contains(id);
    }

    public void AddUnlockSong(int id)
    {
        if (!UnlockSongs.Contains(id))
        {
            UnlockSongs.Add(id);
            SaveIds(SaveTag.SONG_UNLOCK, UnlockSongs);
        }
    }

    public bool CheckUnlockSong(int id)
    {
        return UnlockSongs.Contains(id);
    }

    private static List<int> LoadIds(string key)
    {
        List<int> ids = new List<int>();
        string text = DataManager.GetString(key, string.Empty);
        foreach (string part in text.Split('|'))
        {
            int id;
            if (int.TryParse(part, out id) && !ids.Contains(id))
            {
                ids.Add(id);
            }
        }
        return ids;
    }

    private static void SaveIds(string key, List<int> ids)
    {
        List<int> written = new List<int>();
        string text = string.Empty;
        foreach (int id in ids)
        {
            if (!written.Contains(id))
            {
                written.Add(id);
                text += id + "|";
            }
        }
        DataManager.SetString(key, text);
    }
}
