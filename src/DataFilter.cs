/*
 * Builds the filter lists once at startup and keeps the object across scene loads. LoadDataUnlock
 * must run first, because it fills CoinManager's unlock ids from the saved string. LoadDataFilter
 * then uses those ids to split the enabled event, normal and premium filters into unlocked and
 * locked lists, while allConfigs keeps every one of them. AddNewFillter later moves a bought
 * filter from the locked list to the front of the unlocked one.
 */
using DG.Tweening;
using GameSparks.Api.Requests;
using GameSparks.Core;
using System.Collections.Generic;
using UnityEngine;

public class DataFilter : SingletonMono<DataFilter>
{
    public List<ConfigFilterRecord> allConfigs;
    public List<ConfigFilterRecord> allConfigsLock;
    public List<ConfigFilterRecord> allConfigsUnlock;
    private void Start()
    {
        LoadDataUnlock();
        LoadDataFilter();
        DontDestroyOnLoad(this.gameObject);
    }
    public void AddNewFillter(ConfigFilterRecord item)
    {
        CoinManager.Instance.AddUnlockId(item.id);
        allConfigsLock.Remove(item);
        allConfigsUnlock.Insert(0, item);
    }
    private void LoadDataFilter()
    {
        List<ConfigFilterRecord> configFilters = SGConfigManager.configFilter.GetEnableItems();
        List<ConfigFilterRecord> configEvents = SGConfigManager.configFilterEvent.GetEnableItems();
        List<ConfigFilterRecord> configPremiums = SGConfigManager.configFilterPremium.GetEnableItems();

        allConfigs = new List<ConfigFilterRecord>();
        allConfigsUnlock = new List<ConfigFilterRecord>();
        allConfigsLock = new List<ConfigFilterRecord>();

        allConfigsUnlock.AddRange(configEvents);
        allConfigsUnlock.AddRange(configFilters);
        allConfigsUnlock.AddRange(configPremiums);

        allConfigs.AddRange(configEvents);
        allConfigs.AddRange(configFilters);
        allConfigs.AddRange(configPremiums);
           
        // Walks backwards so that removing the item at i does not skip the next one; a filter
        // stays unlocked when its id is saved as unlocked or when it costs zero coins.
        for (int i = allConfigsUnlock.Count - 1; i >= 0; i--)
        {
            if (CoinManager.Instance.CheckUnlockModel(allConfigsUnlock[i].id)) continue;

            if (allConfigsUnlock[i].coin > 0)
            {
                allConfigsLock.Add(allConfigsUnlock[i]);
                allConfigsUnlock.Remove(allConfigsUnlock[i]);
            }
        }

        Debug.Log("allConfigs Count = " + allConfigs.Count);
        Debug.Log("allConfigsLock Count = " + allConfigsLock.Count);
        Debug.Log("allConfigsUnlock Count = " + allConfigsUnlock.Count);
    }

    private void LoadDataUnlock()
    {
        string lockText = PlayerPrefs.GetString(SaveTag.MODEL_UNLOCK);
        string[] lockArr = lockText.Split('|');
        // The last split part is skipped, so a saved string such as "3|7|" adds 3 and 7 and
        // ignores the empty tail.
        for (int i = 0; i < lockArr.Length - 1; i++)
        {
            CoinManager.Instance.UnlockIds.Add(int.Parse(lockArr[i]));
        }
    }
}
