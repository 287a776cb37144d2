/*
 * Chooses the player's active quest from a quest table in the current language. InitQuestInfo
 * loads the table and then picks a quest, so LoadQuest must run before ChoseQuest. The pick starts
 * from the enabled quests and drops the ids listed as completed in the logged-in user's info. It
 * then either draws a random quest or restores the one whose id is stored under CurrentQuestID.
 * The result is kept in the static questCurrent, and progress flags are written through
 * DataManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ConfigQuestManager : SingletonMono<ConfigQuestManager>
{
    public Language defaultLanguage = Language.English;

    private List<ConfigQuestRecord> allConfigs = null;
    public static ConfigQuest configQuest = null;
    /// <summary>
    /// Set to null once every enabled quest has been completed.
    /// </summary>
    public static ConfigQuestRecord questCurrent = null;
    public bool isComplete = false;
    public int countQuestProcess = 0;
    public bool questNew = false;

    private void Awake()
    {

        // Reads the stored id straight from PlayerPrefs, where -1 means no quest id is stored.
        int currentQuestId = PlayerPrefs.GetInt(SaveTag.CurrentQuestID, -1);
        if (currentQuestId == 3)
        {
           
            CompleteQuest(3);
        }
    }

    void Start()
    {
        // Keeps this manager and its quest state alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    public void InitQuestInfo()
    {
        LoadQuest();
        ChoseQuest();
    }
    public void LoadQuest()
    {
        configQuest = new ConfigQuest();
        // Any language without its own asset falls back to the English quest table.
        switch (SGLocalizationManager.language)
        {
            case Language.English:
                configQuest.LoadFromAssetPath("Configs/ConfigQuest_EN");
                break;
            case Language.Vietnamese:
                configQuest.LoadFromAssetPath("Configs/ConfigQuest_VN");
                break;
            case Language.Japanese:
                configQuest.LoadFromAssetPath("Configs/ConfigQuest_JP");
                break;
            case Language.Chinese:
                configQuest.LoadFromAssetPath("Configs/ConfigQuest_CN");
                break;
            case Language.Korean:
                configQuest.LoadFromAssetPath("Configs/ConfigQuest_KR");
                break;
            default:
                configQuest.LoadFromAssetPath("Configs/ConfigQuest_EN");
                break;
        }
    }

    /// <summary>
    /// Maps the device language to a supported Language, keeping the defaultLanguage field for any
    /// system language not listed.
    /// </summary>
    private Language CheckUserSystemLangauge()
    {
        Language defaultLang = defaultLanguage;
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Vietnamese:
                defaultLang = Language.Vietnamese;
                break;
            case SystemLanguage.Japanese:
                defaultLang = Language.Japanese;
                break;
            case SystemLanguage.ChineseSimplified:
                defaultLang = Language.Chinese;
                break;
            case SystemLanguage.ChineseTraditional:
                defaultLang = Language.Chinese;
                break;
            case SystemLanguage.Chinese:
                defaultLang = Language.Chinese;
                break;
            case SystemLanguage.English:
                defaultLang = Language.English;
                break;
            case SystemLanguage.Korean:
                defaultLang = Language.Korean;
                break;
        }
        return defaultLang;
    }
    private void LoadAllConfig()
    {
        // A fresh list is built on each call, so quests removed in ChoseQuest do not stay removed
        // in later calls.
        List<ConfigQuestRecord> enableRec = configQuest.GetEnableItems();
        allConfigs = new List<ConfigQuestRecord>();
        allConfigs.Clear();
        allConfigs.AddRange(enableRec);
    }
    public void ChoseQuest()
    {
        LoadAllConfig();
        var questID = LoadListQuestComplete();

        // Ends the quest line when the completed count equals the enabled count. For example, 5
        // completed ids against 5 enabled quests sets QuestEnd and returns before QuestNew is
        // written.
        if (questID.Length == allConfigs.Count())
        {
            Debug.Log("end quest!!!!");
            DataManager.SetBool(SaveTag.QuestEnd, true);
            questCurrent = null;
            return;
        }
        else
        {
            // Each completed id removes the enabled quest that carries that id, if there is one.
            // For example, completed ids {3,1} remove the quests with ids 3 and 1.
            for (var i = 0; i < questID.Length; i++)
            {
                var completedId = questID[i];
                allConfigs.RemoveAll(q => q.id == completedId);
            }
            countQuestProcess = 0;
            // A random quest is drawn only when no quest is flagged complete and no current id is
            // stored. Otherwise the stored id is looked up again through GetItemById.
            if (!DataManager.GetBool(SaveTag.QuestComplete, false) && DataManager.GetInt(SaveTag.CurrentQuestID, -1) == -1)
            {
                // Random.Range with int arguments excludes the upper bound, so any index from 0 to
                // Count-1 can be picked.
                questCurrent = allConfigs[UnityEngine.Random.Range(0, allConfigs.Count)];
                DataManager.SetInt(SaveTag.CurrentQuestID, questCurrent.id);
                questNew = true;
            }
            else
            {
                questCurrent = configQuest.GetItemById(DataManager.GetInt(SaveTag.CurrentQuestID, 0));
                questNew = DataManager.GetBool(SaveTag.QuestNew, true);
            }
        }
        DataManager.SetBool(SaveTag.QuestNew, questNew);
    }

    /// <summary>
    /// Sets the QuestComplete and RandomQuest flags. With QuestComplete set, the next ChoseQuest
    /// keeps the stored quest instead of drawing a new one.
    /// </summary>
    public void CompleteQuest(int _id)
    {
        DataManager.SetBool(SaveTag.QuestComplete, true);
        DataManager.SetBool(SaveTag.RandomQuest, true);
    }

    private int[] LoadListQuestComplete()
    {
        string str = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.ListQuestComplete;
        // The list is expected to end with a comma, because the final piece of the split is
        // dropped. For example, "3,1," yields {3,1}, and an empty string yields an empty array.
        // Any other piece that is not an integer makes int.Parse throw.
        string[] arrayQuestId = str.Split(',');
        int[] arr1 = new int[arrayQuestId.Length - 1];
        for (int i = 0; i < arrayQuestId.Length - 1; i++)
        {
            arr1[i] = int.Parse(arrayQuestId[i]);
        }
        Sort(arr1);
        return arr1;
    }

    /// <summary>
    /// Sorts in place in descending order, swapping whenever a later element is larger, so {1,3,2}
    /// becomes {3,2,1}.
    /// </summary>
    void Sort(int[] arr1)
    {

        int temp;
        for (int i = 0; i < arr1.Length - 1; i++)
        {
            for (int j = i + 1; j < arr1.Length; j++)
            {
                if (arr1[i] < arr1[j])
                {
                    temp = arr1[i];
                    arr1[i] = arr1[j];
                    arr1[j] = temp;
                }
            }
        }
    }
}
