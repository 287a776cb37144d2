using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AvatarUserManager
{
    public List<string> url_current_avatar_user = new List<string>();
    public List<string> id_user = new List<string>();
    public List<string> path_avatar_user = new List<string>();

    public void Add(WWW www, string id, string new_url)
    {
        if (!Directory.Exists(Application.persistentDataPath + "/CacheAvatar/"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/CacheAvatar/");
        }

        // The file name comes from the id alone, so a second Add for the same id overwrites the
        // earlier image file on disk.
        string path_file = Application.persistentDataPath + "/CacheAvatar/" + id + ".png";

        using (FileStream fileStream = File.Open(path_file, FileMode.Create, FileAccess.Write, FileShare.Read))
        {
            fileStream.Write(www.bytes, 0, www.bytes.Length);
            fileStream.Close();
        }
        url_current_avatar_user.Add(new_url);
        id_user.Add(id);
        path_avatar_user.Add("file://" + path_file);
    }

    public bool ContainsKey(string id, string new_url)
    {
        for (int i = 0; i < id_user.Count; i++)
        {
            if (id == id_user[i])
            {
                if (new_url == url_current_avatar_user[i])
                {
                    return true;
                }
                else
                {
                    // A changed URL removes the stale entry at index i from all three lists
                    // together so they stay aligned; the file on disk stays until the next Add
                    // overwrites it.
                    url_current_avatar_user.RemoveAt(i);
                    id_user.RemoveAt(i);
                    path_avatar_user.RemoveAt(i);
                    return false;
                }
            }
            else if (i == id_user.Count - 1)
            {
                return false;
            }
        }
        return false;
    }

    public string Get(string id)
    {
        for (int i = 0; i < id_user.Count; i++)
        {
            if (id == id_user[i])
            {
                return path_avatar_user[i];
            }
        }
        return null;
    }

    public void Clear()
    {
        url_current_avatar_user.Clear();
        id_user.Clear();
        path_avatar_user.Clear();
    }
}
