/*
 * Serializable quest data: Quest defines one quest and its reward, CurrentQuest adds a player's
 * progress and completed and claimed flags, and UserInfoQuest holds the definitions.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Quest 
{
    public int index;
    public string content;
    public int value_reward;
    public int total_process;
    public bool once;
    public ListTypeQuest list_type;
    public TypeReward type_reward;
}

[System.Serializable]
public class CurrentQuest
{
    public Quest current_quest;
    public bool is_complete;
    public bool is_get_reward;
    public int process;
}

[System.Serializable]
public class UserInfoQuest
{
    public List<Quest> list_quest;
}
