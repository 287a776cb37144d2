using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A config table loaded from a Resources text asset holding a JSON array of records, one object
/// per record with the record's field names as keys (enum fields by name or number). Subclasses
/// index the fields they look up in RebuildIndex.
/// </summary>
public abstract class SGConfigDataTable<TRecord> : ConfigDataTable where TRecord : class
{
    private class FieldIndex
    {
        public FieldInfo Field;
        public Type KeyType;
        public Dictionary<object, List<TRecord>> Rows = new Dictionary<object, List<TRecord>>();
    }

    private readonly Dictionary<string, FieldIndex> _indexes = new Dictionary<string, FieldIndex>();

    public List<TRecord> Records { get; private set; } = new List<TRecord>();

    public void LoadFromAssetPath(string resourcesPath)
    {
        Clear();
        TextAsset asset = Resources.Load<TextAsset>(resourcesPath);
        if (asset == null)
        {
            // The table stays empty, and indexed, so lookups find nothing.
            Debug.LogError("Config table not found in Resources: " + resourcesPath);
        }
        else
        {
            Records = JsonConvert.DeserializeObject<List<TRecord>>(asset.text) ?? new List<TRecord>();
        }
        RebuildIndex();
    }

    public void Clear()
    {
        Records = new List<TRecord>();
        _indexes.Clear();
    }

    protected abstract void RebuildIndex();

    protected void RebuildIndexByField<TField>(string field)
    {
        FieldIndex index = new FieldIndex();
        index.Field = typeof(TRecord).GetField(field, BindingFlags.Instance | BindingFlags.Public);
        if (index.Field == null)
        {
            throw new ArgumentException(typeof(TRecord).Name + " has no public field " + field);
        }
        index.KeyType = typeof(TField);
        foreach (TRecord record in Records)
        {
            object key = ToKey(index.KeyType, index.Field.GetValue(record));
            if (key == null)
            {
                continue;
            }
            List<TRecord> rows;
            if (!index.Rows.TryGetValue(key, out rows))
            {
                rows = new List<TRecord>();
                index.Rows.Add(key, rows);
            }
            rows.Add(record);
        }
        _indexes[field] = index;
    }

    /// <summary>
    /// The first record whose field equals key, or null.
    /// </summary>
    protected TRecord GetRecordByIndex(string field, object key)
    {
        List<TRecord> rows = FindRows(field, key);
        return rows != null && rows.Count > 0 ? rows[0] : null;
    }

    protected List<TRecord> GetRecordsByIndex(string field, object key)
    {
        List<TRecord> rows = FindRows(field, key);
        return rows != null ? new List<TRecord>(rows) : new List<TRecord>();
    }

    /// <summary>
    /// The records whose field equals any of the keys, key by key.
    /// </summary>
    protected List<TRecord> GetRecordsEvent(string field, params object[] keys)
    {
        List<TRecord> result = new List<TRecord>();
        foreach (object key in keys)
        {
            result.AddRange(GetRecordsByIndex(field, key));
        }
        return result;
    }

    private List<TRecord> FindRows(string field, object key)
    {
        FieldIndex index;
        if (!_indexes.TryGetValue(field, out index))
        {
            throw new ArgumentException(GetType().Name + " has no index on " + field);
        }
        object indexKey = ToKey(index.KeyType, key);
        if (indexKey == null)
        {
            return null;
        }
        List<TRecord> rows;
        index.Rows.TryGetValue(indexKey, out rows);
        return rows;
    }

    /// <summary>
    /// Brings a key to the indexed field's type, so an enum of another type or a number finds the
    /// rows of the same value (ConfigQuest looks its QuestCategory up with FilterCategory values).
    /// </summary>
    private static object ToKey(Type keyType, object value)
    {
        if (value == null || value.GetType() == keyType)
        {
            return value;
        }
        if (keyType.IsEnum)
        {
            return Enum.ToObject(keyType, Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }
        if (value.GetType().IsEnum)
        {
            value = Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }
        return Convert.ChangeType(value, keyType, CultureInfo.InvariantCulture);
    }
}
