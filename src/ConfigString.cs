/*
 * Localized string table keyed by id. RebuildIndex indexes the id field, GetStringItem fetches one
 * entry through that index, and GetAllStringItem returns every record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ConfigStringItem
{
    public string id;
    public string String;
}

public class ConfigString : SGConfigDataTable<ConfigStringItem>
{
    protected override void RebuildIndex()
    {
        RebuildIndexByField<string>("id");
    }

    public ConfigStringItem GetStringItem(string ID)
    {
        return GetRecordByIndex("id", ID);

    }
    public List<ConfigStringItem> GetAllStringItem()
    {
        return Records;
    }
}
