/*
 * SQLite row type for a history entry, with an auto-incremented key, an indexed player id, and
 * name, friend-state, country and time columns.
 */
using System;
using UnityEngine;
using SQLite4Unity3d;

public class HistoryLogData
{
    [PrimaryKey, AutoIncrement]
    public int ID { get; set; }
    [Indexed]
    public string idPlayer { get; set; }
    public string namePlayer { get; set; }
    public bool isFriend { get; set; }
    public bool isHasSendFriendRequest { get; set; }
    public string countryCode { get; set; }
    public DateTime Time { get; set; }
}
