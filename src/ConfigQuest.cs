/*
 * Holds quest records and indexes all six of their fields whenever the table rebuilds. The lookup
 * methods follow the same pattern as the filter table, querying the id, category and isEnable
 * indexes by field name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigQuestRecord
{
    public int id;
    public string description;
    public int reward;
    public QuestCategory category;
    public bool isEnable;
    public int process;
}
public class ConfigQuest : SGConfigDataTable<ConfigQuestRecord>
{
    protected override void RebuildIndex()
    {
        RebuildIndexByField<int>("id");
        RebuildIndexByField<string>("description"); 
        RebuildIndexByField<int>("reward");
        RebuildIndexByField<QuestCategory>("category");
        RebuildIndexByField<bool>("isEnable");
        RebuildIndexByField<int>("process");

    }
    public ConfigQuestRecord GetItemById(int id)
    {
        return GetRecordByIndex("id", id);
    }
    public List<ConfigQuestRecord> GetItemsByCategory(FilterCategory cate)
    {
        return GetRecordsByIndex("category", cate);
    }
    public List<ConfigQuestRecord> GetItemsByCategoryEvent()
    {
        return GetRecordsEvent("category", FilterCategory.Hat, FilterCategory.Glass);
    }
    public List<ConfigQuestRecord> GetEnableItems()
    {
        // ConfigQuestManager builds its pool of candidate quests from this list, so only enabled
        // quests can ever be chosen.
        return GetRecordsByIndex("isEnable", true);
    }
}
