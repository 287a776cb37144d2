/*
 * Keeps a call history of contacts in a JSON file under the persistent data path, using
 * Newtonsoft.Json. Awake creates an empty file if none exists. Each public method re-reads the
 * whole file into saveDataJson and deserializes it into saveData, or starts a fresh SaveData when
 * the text is empty. The writers serialize saveData back and read the file again, so the cached
 * text matches disk. File errors are logged, not thrown.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class FileOperations : SingletonMono<FileOperations>
{
    private string fileName;
    private string saveDataJson;
    public SaveData saveData;
    public void Awake()
    {
        fileName = Application.persistentDataPath + "/HistoryData.json";
        ChechDataFile();
    }

    private void ChechDataFile()
    {
        try
        {
            if (!File.Exists(fileName))
            {
                FileStream file = File.Create(fileName);
                file.Close();
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log($"Exeption: {ex}");
        }
    }

    private void ReadDataFile()
    {
        // The text is cleared first, so a missing file or a read error leaves it empty, and
        // callers treat empty as no history.
        saveDataJson = string.Empty;
        try
        {
            if (File.Exists(fileName))
            {
                saveDataJson = File.ReadAllText(fileName);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log($"Exeption: {ex}");
        }
    }

    public void SaveGameFileJson(ContactData data)
    {
        ReadDataFile();
        // A null contact returns after the read and before any write.
        if (data == null) return;
        // A file just created by ChechDataFile reads as an empty string, so the first save starts
        // a new list.
        if (saveDataJson != string.Empty)
        {
            saveData = JsonConvert.DeserializeObject<SaveData>(saveDataJson);
        }
        else
        {
            saveData = new SaveData();
            saveData.listHistory = new List<ContactData>();
        }
        // Contacts are matched by id. A new id appends a copy holding id, name, countryCode and
        // isReport, while a known id only gets isReport updated.
        ContactData contact = saveData.listHistory.Find(item => item.id == data.id);
        if (contact == null)
        {
            contact = new ContactData();
            contact.id = data.id;
            contact.name = data.name;
            contact.countryCode = data.countryCode;
            contact.isReport = data.isReport;
            saveData.listHistory.Add(contact);
        }
        else
        {
            Debug.Log("data Update");
            contact.isReport = data.isReport;
        }
        saveDataJson = JsonConvert.SerializeObject(saveData);
        try
        {
            File.WriteAllText(fileName, saveDataJson);
        }
        catch (System.Exception ex)
        {
            Debug.Log($"Exeption: {ex}");
        }
        ReadDataFile();
    }

    public void UpdateDataByID(string id, bool isHasSendFriendRequest = false)
    {
        ReadDataFile();
        if (id == null) return;
        if (saveDataJson != string.Empty)
        {
            saveData = JsonConvert.DeserializeObject<SaveData>(saveDataJson);
        }
        else
        {
            saveData = new SaveData();
            saveData.listHistory = new List<ContactData>();
        }
        ContactData contact = saveData.listHistory.Find(item => item.id == id);
        // An unknown id returns without touching the file.
        if (contact == null)
        {
            return;
        }

        saveDataJson = JsonConvert.SerializeObject(saveData);
        try
        {
            File.WriteAllText(fileName, saveDataJson);
        }
        catch (System.Exception ex)
        {
            Debug.Log($"Exeption: {ex}");
        }
        ReadDataFile();
    }

    public void LoadHistoryFileJson()
    {
        ReadDataFile();
        if (saveDataJson != string.Empty)
        {
            saveData = JsonConvert.DeserializeObject<SaveData>(saveDataJson);
            Debug.Log("data history count: " + saveData.listHistory.Count);
        }
        else
        {
            // This branch leaves listHistory null, so readers of saveData must check it before
            // use.
            saveData = new SaveData();
            Debug.Log("data history empty");
        }
    }
}

public class SaveData
{
    public List<ContactData> listHistory { get; set; }
}
