/*
 * Drives the loading scene. It registers itself as the receiver for an AssetsDownloader's
 * callbacks and attaches downloaded textures and audio clips to their data records. It also turns
 * the server's song and filter lists into the top-chart and set-filter collections held by other
 * singletons. When downloading finishes, it creates a MissionManager and hands the server data to
 * GameManager. Once a region string is present, it picks the next scene and loads it
 * asynchronously. Callbacks are wired in Awake and cleared in OnDestroy, so they apply only while
 * this component lives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommonUnity;
using DG.Tweening;
using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using GameSparks.Api.Requests;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour
{
    [HideInInspector]
    public bool isReagionDetectionCompleted;
    public AssetsDownloader AssetsDownloader;
    /// <summary>
    /// Assigns all five downloader callbacks with plain assignment, so any handlers previously set
    /// on the same downloader are replaced rather than added to.
    /// </summary>
    private void Awake()
    {
        RequestNotificationPermissions();

        AssetsDownloader.OnActionGetFilter = (arg1, arg2) => GetFilter(arg1, arg2);
        AssetsDownloader.OnActionGetArtWork = (arg1, arg2) => GetArtWork(arg1, arg2);
        AssetsDownloader.OnActionGetSongData = (arg1, arg2) => GetSong(arg1, arg2);
        AssetsDownloader.OnActionCompleteDownload = obj => HandleCompleteDownload(obj);
        AssetsDownloader.OnActionDownloadFinish = FinishDownload;
    }

    private void Start()
    {
        LogTracking();
        if (SingletonMono<GameManager>.Instance.isFirstLaunch)
        {
        }
    }

    public void GetFilter(FilterData data, Texture2D texture)
    {
        data.texture = texture;
    }

    public void GetArtWork(SongData data, Texture2D texture)
    {
        data.texture = texture;
    }

    public void GetSong(SongData data, AudioClip audioclip)
    {
        // AudioClip.length is measured in seconds, so song_length is stored in seconds.
        data.song_length = audioclip.length;
        data.audioclip = audioclip;
    }

    public void FinishDownload()
    {
        // While an update is pending, no MissionManager is created and no scene is loaded.
        if (SingletonPersistent<GameSparkController>.Instance.shouldUpdate) return;
        var missionMaster = new GameObject("MissionManager");
        missionMaster.AddComponent<MissionManager>();
        SingletonMono<GameManager>.Instance.jsonDataFromServer = AssetsDownloader.jsonDataFromServer;

        // The scene choice waits on a non-empty region location, because the China check below
        // reads it.
        this.RunAction(() => !string.IsNullOrEmpty(SingletonMono<SGConfigManager>.Instance.dr.regionLocation),
            () =>
            {
                // Case-insensitive match: a region of "China" lowers to "china" and compares
                // equal, giving true.
                bool isChina = SingletonMono<SGConfigManager>.Instance.dr.regionLocation.ToLower().CompareTo("china") == 0;
            
                if (SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.acceptShare == 2)
                {
                    // An acceptShare of 2 takes precedence over region and tutorial state and
                    // sends the player to online registration.
                    StartCoroutine(HandleLoadScene("OnlineRegister"));
                    GameManager.CurrentScene = GameScene.ONLINE_REGISTER;
                }
                else if (!isChina && PlayerPrefs.GetInt(SaveTag.SKIP_TUT) == 0)
                {
                    // Reached only outside China when SKIP_TUT is 0, which is also what GetInt
                    // returns if the key was never saved.
                    StartCoroutine(HandleLoadScene("Menu"));
                    GameManager.CurrentScene = GameScene.LOGINFACEBOOK;
                }
                else
                {
                    StartCoroutine(HandleLoadScene("Menu"));
                    GameManager.CurrentScene = GameScene.MENU;
                    // Every other case, including China players whose acceptShare is not 2, goes
                    // to the menu recorded as coming from online registration.
                    GameManager.PreviousScene = PreviousScene.ONLINE_REGISTER;
                }

            });
    }

    // Handler complete download 
    public void HandleCompleteDownload(DOWNLOADER_TYPE type)
    {
        if (type == DOWNLOADER_TYPE.SongData)
        {
            // The list is cleared first, so a repeated SongData completion rebuilds it instead of
            // appending duplicates.
            SingletonMono<TopChartMusicDownloader>.Instance.listTopSongData.Clear();
            for (int i = 0; i < AssetsDownloader.jsonDataFromServer.scriptData.song_list.Count; i++)
            {
                TopSongData topSongData = new TopSongData();
                topSongData.name = AssetsDownloader.jsonDataFromServer.scriptData.song_list[i].name;
                topSongData.artwork = AssetsDownloader.jsonDataFromServer.scriptData.song_list[i].artwork_url;
                topSongData.artist = AssetsDownloader.jsonDataFromServer.scriptData.song_list[i].artist;
                topSongData.clip = AssetsDownloader.jsonDataFromServer.scriptData.song_list[i].audioclip;
                topSongData.imgArtwork = AssetsDownloader.jsonDataFromServer.scriptData.song_list[i].texture;
                // song_id and set_filter_id arrive as strings; Int32.Parse throws if either is not
                // numeric, which stops the loop part-way through.
                topSongData.song_id = Int32.Parse(AssetsDownloader.jsonDataFromServer.scriptData.song_list[i].song_id);
                topSongData.set_filter_id = Int32.Parse(AssetsDownloader.jsonDataFromServer.scriptData.song_list[i].set_filter_id);
                topSongData.url = AssetsDownloader.jsonDataFromServer.scriptData.song_list[i].song_path;
                SingletonMono<TopChartMusicDownloader>.Instance.listTopSongData.Add(topSongData);
            }
            SingletonMono<GameManager>.Instance.GetListSongOnline();
        }
        if (type == DOWNLOADER_TYPE.ArtWork)
        {
            for (int i = 0; i < AssetsDownloader.jsonDataFromServer.scriptData.filter_list.Count; i++)
            {
                ConfigFilterRecord filterFromServer = new ConfigFilterRecord();
                filterFromServer.name = AssetsDownloader.jsonDataFromServer.scriptData.filter_list[i].name;
                // The filter name doubles as its id, so names must be numeric strings such as
                // "12".
                filterFromServer.id = int.Parse(filterFromServer.name);
                filterFromServer.type = 2; // Set, in the older version's FaceEffect enum (Item, Mesh, Set)
                filterFromServer.category = FilterCategory.Set;
                filterFromServer.coin = int.Parse(AssetsDownloader.jsonDataFromServer.scriptData.filter_list[i].price);
                filterFromServer.isEnable = true;
                // Joins the set's member ids with a comma and space; for example, ids 3 and 7
                // become "3, 7".
                string filterList = string.Join(", ", AssetsDownloader.jsonDataFromServer.scriptData.filter_list[i].filter_list.Select(filterId => filterId.ToString()).ToArray());
                filterFromServer.package = filterList;
                SingletonMono<FilterDowloadData>.Instance.listSetFilter.Add(filterFromServer);
            }
        }
        if (type == DOWNLOADER_TYPE.Filter)
        {
        }
        if (type == DOWNLOADER_TYPE.Beat)
        {
        }
    }

    private void RequestNotificationPermissions()
    {
    }

    private void LogTracking()
    {
        // Logging waits until a GameManager instance exists.
        this.RunAction(() => SingletonMono<GameManager>.Instance != null, () =>
        {
            if (SingletonMono<AnalyticTrackingManager>.Instance.isFirstLaunch)
            {
                SingletonMono<AnalyticTrackingManager>.Instance.LogTracking(EnumTrackingStage.flow_new_loadding);
            }
            else
            {
                // On later launches, the loading stage is logged only if the loading scene has not
                // already been flagged as started.
                if (!SingletonMono<AnalyticTrackingManager>.Instance.IsLoadingSceneStartedOnce)
                {
                    SingletonMono<AnalyticTrackingManager>.Instance.LogTracking(EnumTrackingStage.flow2_loading);
                }
            }
        });
    }

    private void OnDestroy()
    {
        AssetsDownloader.OnActionGetFilter = (a, b) =>
        { };
        AssetsDownloader.OnActionGetArtWork = (a, b) =>
        { };
        AssetsDownloader.OnActionGetSongData = (a, b) =>
        { };
        AssetsDownloader.OnActionCompleteDownload = a =>
        { };
        AssetsDownloader.OnActionDownloadFinish = () =>
        { };
        // The final state is all five callbacks null, so the downloader keeps no references into
        // this destroyed component.
        AssetsDownloader.OnActionGetFilter = null;
        AssetsDownloader.OnActionGetArtWork = null;
        AssetsDownloader.OnActionGetSongData = null;
        AssetsDownloader.OnActionCompleteDownload = null;
        AssetsDownloader.OnActionDownloadFinish = null;
    }
    public IEnumerator HandleLoadScene(string NameScene, System.Action onDone = null)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(NameScene, LoadSceneMode.Single);
        // With activation held off, Unity's reported progress stops at 0.9, so the 0.7 threshold
        // below can be reached before the scene switches.
        async.allowSceneActivation = false;
        while (async.progress < 0.7f)
        {
            yield return new WaitForEndOfFrame();
        }
        async.allowSceneActivation = true;

        // Yielding on the operation waits for loading to finish before onDone is invoked.
        yield return async;

        onDone?.Invoke();
    }
}
