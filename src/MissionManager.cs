using System;
using UnityEngine;

/// <summary>
/// The song mission: the mission of the song next to the selected one, and whether the coming
/// play counts as that mission. Created by the loading scene and kept across scenes.
/// </summary>
public class MissionManager : MonoBehaviour
{
    public static MissionManager Instance { get; private set; }

    public EnumMission EnumMissionStage { get; private set; }

    public bool isPlayMission { get; private set; }

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void EnablePlayMission()
    {
        isPlayMission = true;
    }

    public void DisablePlayMission()
    {
        isPlayMission = false;
    }

    /// <summary>
    /// Each song carries one of the missions, picked by its id: ids 0..4 give Mission_1..Mission_5
    /// and the cycle repeats.
    /// </summary>
    public void HandleGetNextMissionSong(SongProperty song)
    {
        if (song == null)
        {
            return;
        }
        int count = Enum.GetValues(typeof(EnumMission)).Length;
        EnumMissionStage = (EnumMission)(Math.Abs(song.ID) % count);
    }
}
