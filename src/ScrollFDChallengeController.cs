/*
 * Feeds four EnhancedScroller lists (incoming challenges, friends, pending friend requests and
 * search results) through a single delegate, picking the list to show from the FDPanel's current
 * panel type rather than from the scroller asking. The challenge list is read from PlayerPrefs
 * once, grown by incoming GameSparks script messages, and written back after each addition. The
 * friend and pending lists are filled from GameSparks log-event responses. Each Reload method
 * points its scroller's Delegate at this controller before reloading, and Update ticks challenge
 * timeouts and friend cooldowns every frame.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class ScrollFDChallengeController : MonoBehaviour, IEnhancedScrollerDelegate
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component's first Start has run.
    /// </summary>
    public static ScrollFDChallengeController instance;
    public static Dictionary<string, Texture2D> dicImgAvatar = new Dictionary<string, Texture2D>();
    public Sprite spriteDefaultAvatar;

    /// <summary>
    /// Matched against each challenge's idMatch by UpdateChallengeState, which then resets it to
    /// "00000".
    /// </summary>
    public static string currentID;

    public EnhancedScroller myChallengeScroller;
    public EnhancedScroller myFriendsScroller;
    public EnhancedScroller myPendingScroller;
    public EnhancedScroller mySearchScroller;

    public FDChallengerCellView CellViewPrefab;
    /// <summary>
    /// Newest first. AddChallenger caps it at 100 entries, and SaveDataChallenger persists it.
    /// </summary>
    public List<FDPlayer> _data = new List<FDPlayer>(); //scroller challenger
    public List<FDPlayer> _friendList = new List<FDPlayer>();
    public List<FDPlayer> _PendingList = new List<FDPlayer>();
    public List<FDPlayer> _SearchList = new List<FDPlayer>(); //scroller search result
    public bool isShowing = false;

    /// <summary>
    /// Makes the PlayerPrefs load run once per instance, whether InitDataChallenger or
    /// AddChallenger is called first.
    /// </summary>
    bool isLoadChallengeData = false;

    /// <summary>
    /// Saved with the challenge data. A different stored version makes LoadDataChallenger wipe the
    /// saved entries instead of parsing them.
    /// </summary>
    int curVersion = 1; //version:1.0

    void Start()
    {
        instance = this; 
    }

    /// <summary>
    /// Sets gameResult only on the first challenge whose idMatch equals currentID, then resets
    /// currentID. It neither saves nor reloads the scroller.
    /// </summary>
    public void UpdateChallengeState(ResultMultiPlay status)
    {
        bool flag = false;
        for (int i = 0; i < _data.Count && !flag; i++)
        {
            if (_data[i].idMatch == currentID)
            {
                flag = true;
                _data[i].gameResult = status;
            }
        }
        currentID = "00000";
    }

    public void InitDataChallenger()
    {
        if (!isLoadChallengeData)
        {
            isLoadChallengeData = true;
            //LoadData challenger từ playerpref
            LoadDataChallenger();
        }
        

        // The act is hooked up only once, so repeated Init calls keep the existing delegate.
        if (myChallengeScroller.act == null)
        {
            myChallengeScroller.act = ReloadChallengeData; //gắn action
        }

        myChallengeScroller.isFirstUpdate = true;
        ReloadChallengeData();//load data
    }

    /// <summary>
    /// With Delegate set to this, ReloadData asks GetNumberOfCells and GetCellView, which choose
    /// the list by FDPanel's typePanel.
    /// </summary>
    void ReloadChallengeData()
    {
        myChallengeScroller.isFirstUpdate = true;
        myChallengeScroller.Delegate = this;//reload
        myChallengeScroller.ReloadData();
    }

    /// <summary>
    /// Sends the friend-list request and merges the reply in its callback. The act hookup at the
    /// end does not depend on the reply.
    /// </summary>
    public void InitDataFriends()
    {
        LogEventRequest_GetFriendListEvent request = new LogEventRequest_GetFriendListEvent();
        request.Send((res) =>
        {
            if (res.HasErrors)
            {
                Debug.Log("Get friend list failed!");
                return;
            }

            // New friends are inserted at the front unless an entry with the same idGameSpark
            // already exists. Existing entries are never removed or refreshed. Example: list [A]
            // plus reply [B, A, C] gives [C, B, A].
            List<GSData> data = res.ScriptData.GetGSDataList("friendList");
            foreach (var item in data)
            {
                FDPlayer fr = new FDPlayer();
                fr.ParseGSFriendInfo(item);

                fr.GetImgAvatar();
                bool flag = false;
                for (int i = 0; i < _friendList.Count && !flag; i++)
                {
                    if (fr.idGameSpark == _friendList[i].idGameSpark)
                    {
                        flag = true;
                    }
                }

                if (!flag)
                {
                    _friendList.Insert(0, fr);
                }
            }
            myFriendsScroller.isFirstUpdate = true;
            ReloadFriends();
        });
        if (myFriendsScroller.act == null)
        {
            myFriendsScroller.act = ReloadFriends;
        }
    }

    public void ReloadFriends()
    {
        myFriendsScroller.isFirstUpdate = true;
        myFriendsScroller.Delegate = this;
        myFriendsScroller.ReloadData(); //reload
    }

    public void InitDataPending()
    {
        LogEventRequest_GetFriendRequests request = new LogEventRequest_GetFriendRequests();
        request.Send((rs) =>
        {
            // On error this only logs, and _PendingList keeps its previous contents.
            if (rs.HasErrors) Debug.Log("Change status failed!");
            else
            {
                List<GSData> data = rs.ScriptData.GetGSDataList("friendList");
                Debug.LogError("------Friend request -----");
                // Unlike the friend list, pending requests are replaced wholesale on each
                // successful reply.
                _PendingList = new List<FDPlayer>();
                foreach (var item in data)
                {
                    Debug.LogError(item.GetString("friendId"));
                    Debug.LogError(item.GetString("friendName"));
                    FDPlayer playerPending = new FDPlayer();
                    playerPending.idGameSpark = item.GetString("friendId");
                    playerPending.name = item.GetString("friendName");

                    playerPending.GetImgAvatar();  //get image avatar fb
                    _PendingList.Add(playerPending); //add vào list
                }
                // ClearAll runs only once the scroller's container exists.
                if(myPendingScroller._container!=null) myPendingScroller.ClearAll();
                myPendingScroller.isFirstUpdate = true;
                ReloadPending(); //reload load data

                Debug.LogError("-------------------------");
            }
        });
    }

    public void ReloadPending()
    {
        myPendingScroller.isFirstUpdate = true;
        myPendingScroller.Delegate = this;
        // Turns off forced height expansion on the container's layout group before reloading, so
        // rows are not stretched beyond their layout size.
        myPendingScroller.Container.GetComponent<HorizontalOrVerticalLayoutGroup>().childForceExpandHeight = false;
        myPendingScroller.ReloadData();
    }

    /// <summary>
    /// Shows _SearchList, which SearchFriend fills.
    /// </summary>
    public void InitDataSearching()
    {
        // Same once-only act hookup as the other lists, then an immediate reload of whatever
        // _SearchList holds.
        if (mySearchScroller.act == null)
        {
            mySearchScroller.act = ReloadSearching;
        }
        mySearchScroller.isFirstUpdate = true;
        ReloadSearching();
    }

    public void ReloadSearching()
    {
        mySearchScroller.isFirstUpdate = true;
        mySearchScroller.Delegate = this;
        mySearchScroller.ReloadData();
    }

    public void AddInvitedPlayer(string id, string name)
    {
    }

    /// <summary>
    /// Builds a challenger from the message fields and marks it over when more seconds have passed
    /// since its timestamp than its lifeTime. Example: timestamp 1000, now 1500, lifeTime 300 gives
    /// 500 &gt; 300, so isOver is true.
    /// </summary>
    public void AddChallenger(ScriptMessage msg) //add challenger nhận được từ message
    {

        if (!isLoadChallengeData)
        {
            isLoadChallengeData = true;
            //LoadData challenger từ playerpref
            LoadDataChallenger();
        }

        FDPlayer newCha = new FDPlayer();

        newCha.idGameSpark = msg.Data.GetString("challengerid");
        newCha.name = msg.Data.GetString("challengername");
        newCha.idFb = msg.Data.GetString("idFb");
        newCha.timeStamp = msg.Data.GetDouble("timestamp");
        // Seconds since the Unix epoch in UTC, the same scale the timeout check compares the
        // message timestamp against.
        double timeNow = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;

        if (timeNow - newCha.timeStamp > newCha.lifeTime)//nếu time out
        {
            newCha.isOver = true;
        }

        newCha.GetImgAvatar(); //get facebbok avatar

        string chaMess = msg.Data.GetString("msg");

        // The literal "RANDOM_SONG" is a marker replaced by localized text. Any other message is
        // shown as sent.
        if (string.Compare(chaMess, "RANDOM_SONG") == 0)
        {
            newCha.textMessFDChallenger = SGLocalizationManager.GetString("RANDOM_SONG");
        }
        else
        newCha.textMessFDChallenger = msg.Data.GetString("msg");

        newCha.lastDateTime = System.DateTime.Now.ToString();
        // idMatch is generated locally as a 32-character hex GUID without dashes. It does not come
        // from the message.
        newCha.idMatch = System.Guid.NewGuid().ToString().Replace("-", string.Empty);
        // A failure reading idSong is logged and leaves idSong unchanged, so the challenge is
        // still added.
        try
        {
                newCha.idSong = msg.Data.GetInt("idSong");
        }
        catch(Exception)
        {
            Debug.LogError("id song null");
        }

        FDChallengerCellView moveScrollFDChallenger = new FDChallengerCellView();
        moveScrollFDChallenger.MatchingFDChallenger(newCha);
            // Inserting at index 0 keeps the newest first. When the count reaches 101,
            // RemoveAt(100) drops the oldest entry, leaving 100.
            _data.Insert(0, newCha); //luôn insert cha nhận được từ Message vào đầu tiên
        if (_data.Count > 100)
        {
            _data.RemoveAt(100);
        }
        //active chấm đỏ
        //setting chấm đỏ
        if (ChallengeAlert.Instance != null)
        {
            ChallengeAlert.Instance.ActiveNew();
            ChallengeAlert.Instance.CheckActive();
            SingletonMono<FDPanel>.Instance.imgNewInvitation.enabled = true;
        }
            //save xuống
        SaveDataChallenger();
        ReloadChallengeData(); //reload scrolloer
    }

    /// <summary>
    /// Runs every frame from Update. Challenges get their timeout updated, and friends get their
    /// fight-button cooldown updated.
    /// </summary>
    void UpdateStatusFDPlayer() //update trạng thái của các player
    {
        if (_data != null && _data.Count > 0)
        {
            for (int i = 0; i < _data.Count; i++)
            {
                FDPlayer player = _data[i];
                if (player != null && player != null) //up date time out
                {
                    player.UpdateTimeOut();
                }
            }
        }
        if (_friendList != null && _friendList.Count > 0)
        {
            for (int i = 0; i < _friendList.Count; i++)
            {
                FDPlayer player = _friendList[i];
                if (player != null && player != null)
                {
                    player.UpdateCooldDownFightButton(); //up date cool down fighbutton
                }
            }
        }
    }

    void Update()
    {
        UpdateStatusFDPlayer();
    }

    /// <summary>
    /// Flags only the first challenge from this sender.
    /// </summary>
    public void DisableAcceptButton(string idFDChallenger)
    {
        bool flag = false;
        for (int i = 0; i < _data.Count && !flag; i++)
        {
            if (_data[i].idGameSpark == idFDChallenger)
            {
                _data[i].isDisableAcceptBtn = true;
                flag = true;
            }
        }
    }

    /// <summary>
    /// Unlike DisableAcceptButton, this affects every challenge from the sender and restarts each
    /// one's countdown from TIME_RETRY.
    /// </summary>
    public void DisableReChallengeButton(string idFDChallenger)
    {
        for (int i = 0; i < _data.Count; i++)
        {
            if (_data[i].idGameSpark == idFDChallenger)
            {
                _data[i].isEnableButtonReChallenge = false;
                _data[i].countdownEnableReChallenge = (int)OnlineManagerVariable.TIME_RETRY;
            }
        }
    }

    #region Function Scroller
    /// <summary>
    /// Takes a cell from the scroller's pool and fills it from the list chosen by panel type. For
    /// any other panel type, the cell is returned without Init.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        FDChallengerCellView cell = scroller.GetCellView(CellViewPrefab) as FDChallengerCellView;

        if (SingletonMono<FDPanel>.Instance.typePanel == FDPanelAchord.TYPEPANEL.CHALLENGER)
        {
            cell.Init(_data[dataIndex], cellIndex);
        }
        else if (SingletonMono<FDPanel>.Instance.typePanel == FDPanelAchord.TYPEPANEL.FRIENDS)
        {
            cell.Init(_friendList[dataIndex], cellIndex);
        }
        else if (SingletonMono<FDPanel>.Instance.typePanel == FDPanelAchord.TYPEPANEL.PENDING)
        {

            cell.Init(_PendingList[dataIndex], cellIndex);
        }
        else if (SingletonMono<FDPanel>.Instance.typePanel == FDPanelAchord.TYPEPANEL.Searching)
        {
            cell.Init(_SearchList[dataIndex], cellIndex);
        }
        return cell;
    }


    /// <summary>
    /// Every row is 160 units tall in all four lists.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 160;
    }

    /// <summary>
    /// Returns 0 for panel types outside the four handled lists, so the scroller shows nothing.
    /// </summary>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        if (SingletonMono<FDPanel>.Instance.typePanel == FDPanelAchord.TYPEPANEL.CHALLENGER)
        {
            return (_data.Count);
        }
        else if (SingletonMono<FDPanel>.Instance.typePanel == FDPanelAchord.TYPEPANEL.FRIENDS)
        {
            return _friendList.Count;
        }
        else if (SingletonMono<FDPanel>.Instance.typePanel == FDPanelAchord.TYPEPANEL.PENDING)
        {
            return _PendingList.Count;
        }
        else if (SingletonMono<FDPanel>.Instance.typePanel == FDPanelAchord.TYPEPANEL.Searching)
        {
            return _SearchList.Count;
        }
        return 0;
    }
    #endregion

    #region save and load
    /// <summary>
    /// Reads the count key first. With no count, nothing is loaded and _data is left as is. A
    /// version mismatch, including a missing version key (which reads as 0), deletes every element
    /// key and the count, stores the current version, and also leaves _data untouched.
    /// </summary>
    public void LoadDataChallenger()
    {
        int version = PlayerPrefs.GetInt("VersionDataChallenger");
        string strElementCount = PlayerPrefs.GetString("countDataChallenger");

        if (string.IsNullOrEmpty(strElementCount)) //chưa có data
        {
            return;
        }
        //kiểm tra version
        if (version != curVersion)
        {
            //xóa hết
            int currentCount = int.Parse(strElementCount);

            for (int i = 0; i < currentCount; i++)
            {
                PlayerPrefs.DeleteKey("DataChallenger_Element" + i);
            }

            PlayerPrefs.DeleteKey("countDataChallenger");
            PlayerPrefs.SetInt("VersionDataChallenger", curVersion);

            return;
        }

        // A successful load replaces _data, discarding anything added before it.
        _data = new List<FDPlayer>();

        int count = int.Parse(strElementCount);
        for (int i = 0; i < count; i++)
        {
            string[] dataInfomation;

            string strGameObj = PlayerPrefs.GetString("DataChallenger_Element" + i);

            // Fields are newline-separated in the order SaveDataChallenger writes them. Name and
            // message have their newlines turned into spaces when saved, so the split yields the
            // nine expected fields. idMatch, idSong and timeStamp are not stored, so reloaded
            // entries keep FDPlayer's defaults for them.
            dataInfomation =  strGameObj.Split('\n');

            FDPlayer newChallenger = new FDPlayer();

            newChallenger.idGameSpark = dataInfomation[0];
            newChallenger.name = dataInfomation[1];
            newChallenger.idFb = dataInfomation[2];
            newChallenger.textMessFDChallenger = dataInfomation[3];
            newChallenger.isOver = bool.Parse(dataInfomation[4]);
            newChallenger.isDisableAcceptBtn = bool.Parse(dataInfomation[5]);
            newChallenger.lastDateTime = dataInfomation[6];
            newChallenger.gameResult = (ResultMultiPlay)Enum.Parse(typeof(ResultMultiPlay), dataInfomation[7]);
            newChallenger.type = sbyte.Parse(dataInfomation[8]);
            newChallenger.GetImgAvatar();

            _data.Add(newChallenger);
        }
    }

    /// <summary>
    /// Writes the count, the version, and one newline-joined string per challenge. With an empty
    /// list nothing is written, so earlier saved data stays. Element keys beyond the new count are
    /// not deleted, but loading reads only up to the stored count.
    /// </summary>
    public void SaveDataChallenger() //save lại data
    {
        Debug.LogError("SaveDataChallenger");
        //save num prefab
        
        if (_data != null && _data.Count > 0)
        {
            //lưu lại child

            PlayerPrefs.SetString("countDataChallenger", _data.Count +"");
            PlayerPrefs.SetInt("VersionDataChallenger", curVersion);
            for (int i = 0; i < _data.Count; i++)
            {
                FDPlayer thisGameObject = _data[i];
                //save từng props

                string info = ""
                     + thisGameObject.idGameSpark + '\n'
                     + (thisGameObject.name ?? "").Replace('\n', ' ') + '\n'
                     + thisGameObject.idFb + '\n'
                     + (thisGameObject.textMessFDChallenger ?? "").Replace('\n', ' ') + '\n'
                     + thisGameObject.isOver.ToString() + '\n'
                     + thisGameObject.isDisableAcceptBtn.ToString() + '\n'
                     + (thisGameObject.lastDateTime).ToString() + '\n'
                     + thisGameObject.gameResult.ToString() + '\n'
                     + thisGameObject.type.ToString();

                // Keys are indexed by list position, so element 0 is always the newest challenge.
                PlayerPrefs.SetString("DataChallenger_Element" + i, info);
            }
        }
    }
    #endregion
}
