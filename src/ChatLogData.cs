using System;
using SQLite4Unity3d;

/// <summary>
/// A row of the local SQLite chat log: one message to or from a player.
/// </summary>
public class ChatLogData
{
    /// <summary>
    /// Assigned on insert, rising, so it also orders the messages and pages the log.
    /// </summary>
    [PrimaryKey, AutoIncrement]
    public int ID { get; set; }
    [Indexed]
    public string PlayerID { get; set; }
    public string Message { get; set; }
    /// <summary>
    /// True when the other player wrote the message.
    /// </summary>
    public bool IsOther { get; set; }
    public DateTime Time { get; set; }
}
