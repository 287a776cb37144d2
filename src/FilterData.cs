using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One filter set from the server list: name holds the set's numeric id, price its coin cost and
/// filter_list the ids of the filters it contains. texture stays null until downloaded.
/// </summary>
[Serializable]
public class FilterData
{
    public string name;
    public string price;
    public string icon_url;
    public List<int> filter_list = new List<int>();

    [NonSerialized]
    public Texture2D texture;
}
