using System;
using System.Collections.Generic;
using SQLite4Unity3d;
using UnityEngine;

/// <summary>
/// The local chat log: every message sent to or received from a player, in a SQLite file in the
/// data folder. One connection is kept open; every method opens it when needed. Reached both as
/// ChatLogSystem.Instance and Singleton&lt;ChatLogSystem&gt;.Instance, the same object.
/// </summary>
public class ChatLogSystem : Singleton<ChatLogSystem>
{
    private const string DATABASE_NAME = "chatlog.db";

    private SQLiteConnection _connection;
    private string _path;

    /// <summary>
    /// The older chat panel's name for ConnectDatabase.
    /// </summary>
    public void LoadDatabase()
    {
        ConnectDatabase();
    }

    /// <summary>
    /// Opens the log (creating the file and table when missing). A different data folder than
    /// the open file's opens the log there instead.
    /// </summary>
    public void ConnectDatabase()
    {
        string path = string.Format("{0}/{1}", Application.persistentDataPath, DATABASE_NAME);
        if (_connection != null && _path == path)
        {
            return;
        }

        DisconnectDatabase();
        _connection = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);
        _connection.CreateTable<ChatLogData>();
        _path = path;
    }

    private void DisconnectDatabase()
    {
        if (_connection != null)
        {
            _connection.Close();
            _connection = null;
            _path = null;
        }
    }

    public void InsertData(string playerId, string message, bool isOther)
    {
        ConnectDatabase();
        var data = new ChatLogData
        {
            PlayerID = playerId,
            Message = message,
            IsOther = isOther,
            Time = DateTime.Now
        };
        _connection.Insert(data);
    }

    public void RemoveFriendLog(string playerId)
    {
        ConnectDatabase();
        _connection.Execute("DELETE FROM ChatLogData WHERE PlayerID = ?", playerId);
    }

    /// <summary>
    /// Up to limit messages with an ID below beforeId, newest first; the last one's ID is the
    /// cursor for the next older page (int.MaxValue for the first page).
    /// </summary>
    public List<ChatLogData> GetByPlayerID(string playerId, int beforeId, int limit)
    {
        ConnectDatabase();
        return _connection.Query<ChatLogData>(
            "SELECT * FROM ChatLogData WHERE PlayerID = ? AND ID < ? ORDER BY ID DESC LIMIT ?",
            playerId, beforeId, limit);
    }

    /// <summary>
    /// The newest message with the player, or an empty string when there is none.
    /// </summary>
    public string GetMessageLastPlayerID(string playerId)
    {
        List<ChatLogData> last = GetByPlayerID(playerId, int.MaxValue, 1);
        return last.Count > 0 ? last[0].Message : string.Empty;
    }
}
