/*
 * Holds level and experience; AddExp adds exp and, at the current level's threshold, subtracts it,
 * advances one level, sets level_up and grants one spin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class UserInfoLevel
{
    public int level;
    public long current_exp;
    public bool level_up;
    public List<string> rank_title;
    public List<int> rank_level;
    public List<long> list_level;
    public void AddExp(int exp)
    {
        current_exp += exp;

        // At most one level per call, and none once level reaches list_level's count.
        if (level < list_level.Count && current_exp >= list_level[level - 1])
        {
            current_exp -= list_level[level - 1];
            level++;
            level_up = true;
            SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin + 1;
        }
    }
}
