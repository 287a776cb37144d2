/*
 * Describes filter records loaded from a config asset and answers lookups over them. RebuildIndex
 * builds indexes on id, category and isEnable, and each query method reads one of those indexes by
 * its field name, so any field a query names must also be indexed in RebuildIndex.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ConfigFilterRecord
{
    public int id;
    public string name;
    public int type;
    public FilterCategory category;
    public string package;
    public bool isEnable;
    public int coin;
}
public class ConfigFilter : SGConfigDataTable<ConfigFilterRecord>
{
    protected override void RebuildIndex()
    {
        RebuildIndexByField<int>("id");
        RebuildIndexByField<FilterCategory>("category");
        RebuildIndexByField<bool>("isEnable");
    }
    public ConfigFilterRecord GetItemById(int id)
    {
        return GetRecordByIndex("id", id);
    }
    public List<ConfigFilterRecord> GetItemsByCategory(FilterCategory cate)
    {
        return GetRecordsByIndex("category", cate);
    }
    public List<ConfigFilterRecord> GetItemsByCategoryEvent()
    {
        return GetRecordsEvent("category", FilterCategory.Hat, FilterCategory.Glass);
    }
    public List<ConfigFilterRecord> GetEnableItems()
    {
        return GetRecordsByIndex("isEnable", true);
    }
}
