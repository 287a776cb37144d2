/*
 * Holds app-wide user settings and login state in one instance. The constructor loads each value
 * from StorageManager, and each setter writes its value back as soon as it changes. The class also
 * tracks which filter ids are unlocked, keeps a one-shot flag for player updates, and records
 * whether this is the first launch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Model
{
    /// <summary>
    /// Created on first use of the type, which is when the constructor reads storage.
    /// </summary>
    public static readonly Model Instance = new Model();
    const string UNLOCK_FILTER = "[101,102,103,108,115]";
    public bool BlurSettingTemp;
    bool _updatePlayer;

    public List<ConfigFilterRecord> _dataFilter = new List<ConfigFilterRecord>();

    private List<int> _unlockFilters = new List<int>();
    public bool IsPreviewServer = false;
    public int VersionPreview = 3;

    public Model()
    {
        LoginType = (LoginType) StorageManager.LoadInt("ModelLoginType");
        Logged = StorageManager.LoadBool("ModelLogged");
        Tutorial = StorageManager.LoadBool("turorial_find", true);
        SearchGender = StorageManager.LoadInt("SEARCH_GENDER", 10);
        BlurSetting = StorageManager.LoadBool("BLUR_SETTING", true);
        // When nothing is saved, this falls back to the default JSON list of ids.
        string temp = StorageManager.LoadString("DATA_UNLOCK_FILTER", UNLOCK_FILTER);
        _unlockFilters = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(temp);

        // These nine ids are merged into memory on every start without duplicates; they reach
        // storage only when UnlockFilter next saves the list.
        AddUnlockFilter(116);
        AddUnlockFilter(117);
        AddUnlockFilter(118);
        AddUnlockFilter(119);
        AddUnlockFilter(120);
        AddUnlockFilter(121);
        AddUnlockFilter(122);
        AddUnlockFilter(123);
        AddUnlockFilter(124);

        // Reads PlayerPrefs directly and writes the key at once, so the flag is true only in the
        // first session until that key is cleared.
        if (PlayerPrefs.GetInt("FIRST_LAUNCH", 0) == 0)
        {
            isFirstLaunch = true;
            PlayerPrefs.SetInt("FIRST_LAUNCH", 1);
        }
        else
        {
            isFirstLaunch = false;
        }
        BuyUser = StorageManager.LoadBool("IS_BUY_TRUE");
    }

    public bool isFirstLaunch { get; private set; }
    public LoginType LoginType { get; private set; }
    public bool Logged { get; private set; }
    public bool Tutorial { get; private set; }
    public int SearchGender { get; private set; }
    public bool BlurSetting { get; private set; }
    public bool BuyUser { get; private set; }

    public int BuildVersion
    {
        // Strips the dots and parses the rest, so "1.2.3" gives 123 and "1.10.0" gives 1100; any
        // non-numeric part makes int.Parse throw.
        get { return int.Parse(Application.version.Replace(".", String.Empty)); }
    }

    public void UpdatePlayerComplete()
    {
        _updatePlayer = true;
    }

    public bool GetUpdatePlayerComplete()
    {
        // Read-and-clear: returns true once after UpdatePlayerComplete, then false until
        // UpdatePlayerComplete is called again.
        bool complete = _updatePlayer;
        _updatePlayer = false;
        return complete;
    }

    public void SetBuyUser()
    {
        BuyUser = true;
        StorageManager.Save("IS_BUY_TRUE", BuyUser);
    }

    public void SetBlurSetting(bool setting)
    {
        BlurSetting = setting;
        StorageManager.Save("BLUR_SETTING", BlurSetting);
    }

    public void SetLogin(bool isLoginFacebook)
    {
        Logged = true;
        StorageManager.Save("ModelLogged", Logged);
        if (isLoginFacebook)
        {
            LoginType = LoginType.FacebookLogin;
        }
        else
        {
            LoginType = LoginType.DeviceLogin;
        }

        StorageManager.Save("ModelLoginType", (int) LoginType);
    }

    public void SetLogout()
    {
        Logged = false;
        StorageManager.Save("ModelLogged", Logged);
        LoginType = LoginType.None;
        StorageManager.Save("ModelLoginType", (int) LoginType);
    }

    public void SetTutorial()
    {
        Tutorial = false;
        StorageManager.Save("turorial_find", Tutorial);
    }

    public void SetSearchGender(int searchGender)
    {
        SearchGender = searchGender;
        StorageManager.Save("SEARCH_GENDER", SearchGender);
    }

    public bool GetUnlockFilter(int id)
    {
        return _unlockFilters.Contains(id);
    }

    public void UnlockFilter(int id)
    {
        // Only ids present in the data from SetDataFilter can be unlocked, so that data must be
        // set first; the whole list is then saved as JSON.
        for (int i = 0; i < _dataFilter.Count; i++)
        {
            if (_dataFilter[i].id == id)
            {
                AddUnlockFilter(id);
                StorageManager.Save("DATA_UNLOCK_FILTER", Newtonsoft.Json.JsonConvert.SerializeObject(_unlockFilters));
                break;
            }
        }
    }

    void AddUnlockFilter(int id)
    {
        if (!_unlockFilters.Contains(id))
        {
            _unlockFilters.Add(id);
        }
    }

    public void SetDataFilter(List<ConfigFilterRecord> data)
    {
        // Only the first non-empty data is accepted and later calls are ignored; an empty first
        // call leaves room for another.
        if (_dataFilter.Count <= 0)
        {
            _dataFilter.AddRange(data);
        }
    }
}
