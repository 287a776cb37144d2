/*
 * Logs players met in a SQLite file, historylog.db, in the persistent data path. Every public
 * operation opens the connection, runs one statement and closes it again, so no connection is held
 * between calls. InsertData adds rows, GetListHistoryLog reads them newest first, the update
 * methods change flags per player id, and CheckExistId tests whether an id is present.
 */
using System.Collections.Generic;
using SQLite4Unity3d;
using UnityEngine;

public class HistoryLogSystem : SingletonMono<HistoryLogSystem>
{
    private SQLiteConnection connection;

    public void ConnectDatabase()
    {
        string connectionString = string.Format("{0}/{1}", Application.persistentDataPath, "historylog.db");
        bool isFileExist = false;
        if (System.IO.File.Exists(connectionString))
        {
            isFileExist = true;
        }
        connection = new SQLite4Unity3d.SQLiteConnection(connectionString, SQLite4Unity3d.SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);
        // The table is created only when the file did not exist before opening, so an existing
        // file is expected to contain it already.
        if ((!isFileExist) && connection != null)
        {
            connection.CreateTable<HistoryLogData>();
        }
    }

    public void DisconnectDatabase()
    {
        if (connection != null)
        {
            connection.Close();
            connection = null;
        }
    }

    /// <summary>
    /// Each call adds a new row, so one player can have several rows, and the update methods change
    /// all of them.
    /// </summary>
    public void InsertData(string playerID, string playerName, bool isFriend, bool isHasSendFriendRequest, System.DateTime time, string countryCode)
    {
        ConnectDatabase();
        if (connection == null)
        {
            Debug.Log("connection null");
            return;
        }
        HistoryLogData historyLogData = new HistoryLogData();
        historyLogData.idPlayer = playerID;
        historyLogData.namePlayer = playerName;
        historyLogData.Time = time;
        historyLogData.isFriend = isFriend;
        historyLogData.isHasSendFriendRequest = isHasSendFriendRequest;
        historyLogData.countryCode = countryCode;
        connection.Insert(historyLogData);
        DisconnectDatabase();
    }

    public List<HistoryLogData> GetListHistoryLog(int limit = 20)
    {
        ConnectDatabase();
        if (connection == null)
        {
            Debug.Log("connection null");
            return null;
        }
        // Rows come back newest first by Time, at most limit of them, and the limit is bound as a
        // parameter.
        List<HistoryLogData> results = connection.Query<HistoryLogData>("SELECT * FROM HistoryLogData ORDER BY Time DESC LIMIT ?", limit);
        DisconnectDatabase();
        return results;
    }

    public void UpdateHistoryRequestFriendByIdLog(string playerID, bool isHasSendFriendRequest)
    {
        ConnectDatabase();
        if (connection == null)
        {
            Debug.Log("connection null");
            return;
        }
        // An UPDATE returns no rows, so results is empty, and every row whose idPlayer matches is
        // changed.
        List<HistoryLogData> results = connection.Query<HistoryLogData>("UPDATE HistoryLogData SET isHasSendFriendRequest = ? WHERE idPlayer = ?", isHasSendFriendRequest, playerID);
        DisconnectDatabase();
    }

    public void UpdateHistoryFriendByIdLog(string playerID, bool isFriend)
    {
        ConnectDatabase();
        if (connection == null)
        {
            Debug.Log("connection null");
            return;
        }
        List<HistoryLogData> results = connection.Query<HistoryLogData>("UPDATE HistoryLogData SET isFriend = ? WHERE idPlayer = ?", isFriend, playerID);
        DisconnectDatabase();
    }

    public bool CheckExistId(string id)
    {
        ConnectDatabase();
        if (connection == null)
        {
            Debug.Log("connection null");
            return false;
        }
        List<HistoryLogData> results = connection.Query<HistoryLogData>("SELECT * FROM HistoryLogData WHERE idPlayer = ?", id);
        DisconnectDatabase();
        // True when at least one row has this idPlayer.
        return results.Count > 0 ? true : false;
    }
}
