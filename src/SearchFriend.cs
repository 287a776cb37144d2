/*
 * Drives the friend search panel. Init clears the old results and their cached avatar images.
 * OnSearching sends two GameSparks requests: the friend list, which fills dicFriends with friend
 * ids, and a name search, which replaces the shared _SearchList in ScrollFDChallengeController and
 * rebuilds its scroller. The panel state on FDPanel switches between Searching and Challenge. The
 * loading indicator is turned off by the name search reply, or at once for an empty query, and
 * never by the friend list reply.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine.SceneManagement;

public class SearchFriend : SingletonMono<SearchFriend>
{
    public static SearchFriend instance;
    public InputField ipField;
    public Button searchBtn;
    public Button exitBtn;
    public GameObject noResultObj;
    public GameObject loadingObj;
    /// <summary>
    /// Friend ids gathered from friend list replies; entries are only ever added here, so the set
    /// grows across searches and is used to mark later results.
    /// </summary>
    private Dictionary<string, bool> dicFriends = new Dictionary<string, bool>();
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        exitBtn.onClick.AddListener(OnExit);
        searchBtn.onClick.AddListener(OnSearching);
    }
    public void Init()
    {
        Debug.LogError("init Searching");
        SingletonMono<FDPanel>.Instance.typePanel = TYPEPANEL.Searching;
        noResultObj.SetActive(false);
        loadingObj.SetActive(false);
        ipField.text = string.Empty;
        ClearImgFromSearchingData();
    }
    void ClearImgFromSearchingData()
    {
        // Avatar images cached for the previous results are removed by id before the list is
        // replaced, and UnloadUnusedAssets then lets Unity free any textures no longer referenced.
        for (int i = 0; i < ScrollFDChallengeController.instance._SearchList.Count; i++)
        {
            if (ScrollFDChallengeController.dicImgAvatar.ContainsKey(ScrollFDChallengeController.instance._SearchList[i].idGameSpark))
            {
                Debug.LogError("xoa dic img: " + ScrollFDChallengeController.instance._SearchList[i].idGameSpark);
                ScrollFDChallengeController.dicImgAvatar.Remove(ScrollFDChallengeController.instance._SearchList[i].idGameSpark);
            }
        }
        ScrollFDChallengeController.instance._SearchList = new List<FDPlayer>();
        Resources.UnloadUnusedAssets();
        // Rebuilding with the empty list shows a blank result view.
        ScrollFDChallengeController.instance.InitDataSearching();
    }
    void OnExit()
    {
        SingletonMono<FDPanel>.Instance.typePanel = TYPEPANEL.Challenge;
        SingletonMono<FDPanel>.Instance.panel.SetActive(true);
        gameObject.SetActive(false);
    }
    void OnSearching()
    {
        Debug.Log("Search data");
        noResultObj.SetActive(false);
        // The friend list and the name search are sent together and their replies can arrive in
        // either order, so results already listed are marked again once the friend list arrives.
        LogEventRequest_GetFriendListEvent _req = new LogEventRequest_GetFriendListEvent();
        loadingObj.SetActive(true);
        _req.Send((res) =>
        {
            // On an error the reply returns early and leaves existing friend marks unchanged.
            if (res.HasErrors)
            {
                Debug.Log("Get friend list failed!");
                return;
            }
            List<GSData> friends = res.ScriptData.GetGSDataList("friendList");
            foreach (var friend in friends)
            {
                FDPlayer pl = new FDPlayer();
                pl.ParseGSFriendInfo(friend);
                // An id that is already known is skipped, because Dictionary.Add throws on a
                // duplicate key.
                if (!dicFriends.ContainsKey(pl.idGameSpark))
                    dicFriends.Add(pl.idGameSpark, true);
            }
            // Only results that are still unmarked but now found among friends are changed, and
            // the scroller is rebuilt only when at least one changed, which covers the case where
            // the name search replied first.
            bool changed = false;
            foreach (var p in ScrollFDChallengeController.instance._SearchList)
            {
                if (!p.isFriend && dicFriends.ContainsKey(p.idGameSpark))
                {
                    p.isFriend = true;
                    changed = true;
                }
            }
            if (changed)
            {
                if (ScrollFDChallengeController.instance.mySearchScroller._container != null)
                {
                    ScrollFDChallengeController.instance.mySearchScroller.ClearAll();
                }
                ScrollFDChallengeController.instance.InitDataSearching();
            }
        });
        if (!string.IsNullOrEmpty(ipField.text))
        {
            new LogEventRequest_FindPlayerByName().Set_displayName(ipField.text).Send((rs) =>
            {
                if (!rs.HasErrors)
                {
                    List<GSData> _searchList = rs.ScriptData.GetGSDataList("Results");
                    // An empty or missing Results list shows the no-result message but still
                    // replaces _SearchList with an empty list, which clears the old results.
                    if (_searchList == null || _searchList.Count == 0)
                    {
                        noResultObj.SetActive(true);
                    }
                    if (_searchList == null)
                    {
                        _searchList = new List<GSData>();
                    }
                    ScrollFDChallengeController.instance._SearchList = new List<FDPlayer>();
                    Debug.Log("Lenght: " + _searchList.Count);
                    foreach (var player in _searchList)
                    {
                        FDPlayer pl = new FDPlayer();
                        pl.idGameSpark = player.GetString("id");
                        pl.name = player.GetString("displayName");
                        // Friend status uses whatever dicFriends holds when this reply arrives;
                        // friends learned later are marked by the friend list callback.
                        if (dicFriends.ContainsKey(pl.idGameSpark))
                        {
                            pl.isFriend = true;
                        }
                        else
                        {
                            pl.isFriend = false;
                        }
                        ScrollFDChallengeController.instance._SearchList.Add(pl);
                    }
                    if (ScrollFDChallengeController.instance.mySearchScroller._container != null)
                    {
                        ScrollFDChallengeController.instance.mySearchScroller.ClearAll();
                    }
                    ScrollFDChallengeController.instance.InitDataSearching();
                }
                else
                {
                    Debug.LogError("Find error:" + rs.Errors);
                }
                // Loading is hidden after both success and error.
                loadingObj.SetActive(false);
            });
        }
        else
        { 
            // An empty query shows no results without sending the name search, although the friend
            // list request above has already been sent.
            noResultObj.SetActive(true);
            loadingObj.SetActive(false);
        }
    }
}
