/*
 * Keeps up to five recorded replay videos, saved as JSON under the PlayerPrefs key "REPLAY_VIDEO".
 * StartVideo and StopVideo drive Everyplay recording. The constructor subscribes to Everyplay's
 * events, so a starting recording captures a thumbnail and a stopped one requests its file path.
 * When the file is ready, OnFileReadyHandler builds a VideoData, copies the recording into
 * persistent storage and hands it to SaveVideo, which puts it first in the list and saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using Zalvevik.Common.Popup;
using FancyScrollView;
using Newtonsoft.Json;

public class VideoLocalManager
{
    private Texture2D textureThumbnail;
    public static readonly VideoLocalManager Instance = new VideoLocalManager();

    /// <summary>
    /// Set by StartVideo and stamped onto the entry built when that recording's file arrives.
    /// </summary>
    private GameType GameType;

    public List<VideoData> videoLocal = new List<VideoData>();

    public VideoLocalManager()
    {
        Everyplay.RecordingStopped += RecordingStopped;
        Everyplay.FileReady += OnFileReadyHandler;
        Everyplay.RecordingStarted += OnStartRecording;
        InitVideoLocal();
    }

    void OnStartRecording()
    {
        // The screenshot arrives through a callback and is kept as the thumbnail for the next
        // ready file.
        Controller.Instance.CaptureScreenshot((Texture) =>
        {
            textureThumbnail = Texture;
        });
    }

    void RecordingStopped()
    {
        Everyplay.GetFilepath();
    }

    void OnFileReadyHandler(string filepath)
    {
        string _nameFile = "Video" + videoLocal.Count + ".mp4";
        VideoData data = new VideoData();
        data.name = $"{_nameFile}";
        data.id = videoLocal.Count.ToString();
        data.type = GameType;
        // Once the list holds five entries, the new video takes the last entry's file name, so
        // that file is replaced and SaveVideo drops that entry; with three entries the name is
        // "Video3.mp4".
        if (videoLocal.Count < 5)
        {
            data.name = $"{_nameFile}";
        }
        else
        {
            data.name = videoLocal[videoLocal.Count - 1].name;
        }

        data.FilePath = GetPathPersistentDataPath(data.name);

        // Kept as JPEG bytes at quality 80 so the thumbnail survives JSON serialization; the
        // texture is rebuilt from them, and LoadImage resizes it to the image.
        data.dataThumbnail = textureThumbnail.EncodeToJPG(80);

        Texture2D tex = new Texture2D(Screen.width, Screen.height);
        tex.LoadImage(data.dataThumbnail);
        data.textureThumbnail = tex;

        SaveToPersistentDataPath(data, filepath);
    }


    public void StartVideo(GameType gameType)
    {
        if (Everyplay.IsReadyForRecording())
        {
            Everyplay.StartRecording();
        }

        GameType = gameType;
    }

    public void StopVideo()
    {
        if (Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
        }
    }

    public void CallShowPopup()
    {
        if (videoLocal.Count > 0)
        {
            PopupManager.Instance.ShowPopup("VideoLocal", ReplayVideoPopup.Build(0), 0f);
        }
        else
        {
            "No video to show".ShowAlert();
        }
    }

    public void InitVideoLocal()
    {
        // An empty or absent key leaves the list as it was.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("REPLAY_VIDEO")))
        {
            videoLocal = JsonConvert.DeserializeObject<List<VideoData>>(PlayerPrefs.GetString("REPLAY_VIDEO"));
        }

        for (int i = 0; i < videoLocal.Count; i++)
        {
            Texture2D tex = new Texture2D(Screen.width, Screen.height);
            tex.LoadImage(videoLocal[i].dataThumbnail);
            videoLocal[i].textureThumbnail = tex;
        }
    }

    public void SaveVideo(VideoData data)
    {
        // Newest first; at five entries the last one is removed before inserting, so the count
        // stays at five.
        if (videoLocal.Count < 5)
        {
            videoLocal.Insert(0, data);
        }
        else
        {
            videoLocal.RemoveAt(videoLocal.Count - 1);
            videoLocal.Insert(0, data);
        }

        PlayerPrefs.SetString("REPLAY_VIDEO", JsonConvert.SerializeObject(videoLocal));
    }

    public void SaveVideoWhenShare(int index)
    {
        // Throws if the index is outside the list.
        videoLocal[index].isShare = true;
        PlayerPrefs.SetString("REPLAY_VIDEO", JsonConvert.SerializeObject(videoLocal));
    }

    public static string GetPathPersistentDataPath(string filePath)
    {
        var path = string.Format("{0}/{1}", Application.persistentDataPath, filePath);

        return path;
    }

    void SaveToPersistentDataPath(VideoData data, string pathVideoRecord)
    {
        if (File.Exists(data.FilePath))
        {
            File.Delete(data.FilePath);
        }

        string localPath = pathVideoRecord.StartsWith("file://") ? pathVideoRecord.Substring("file://".Length) : pathVideoRecord;
        File.WriteAllBytes(data.FilePath, File.ReadAllBytes(localPath));
        SaveVideo(data);
    }

    public static string ReturnPathDevice(string str)
    {
        if (str.Contains("file://"))
        {
            return str;
        }
        else
        {
            return "file://" + str;
        }
    }
}
