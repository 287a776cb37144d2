/*
 * Drives the challenge panel's tabs: each tab button shows one list, records the choice in
 * typePanel, clears that list's new mark and has ScrollFDChallengeController load its data. Search
 * hides the panel and opens the search panel, and Update brings the panel back to the challenges
 * tab.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The challenge panel of the older menu, with three tabs: challenges received, friends and
/// friend requests, and a friend search. typePanel tells ScrollFDChallengeController which list
/// its scrollers show.
/// </summary>
public class FDPanel : SingletonMono<FDPanel>
{
    public GameObject panel;
    public TYPEPANEL typePanel = TYPEPANEL.CHALLENGER;

    [Header("New marks")]
    public Image imgNewInvitation;
    public Image imgNewFriend;

    [Header("Tabs")]
    public Button btnChallenger;
    public Button btnFriends;
    public Button btnPending;
    public Button btnSearch;
    public Button btnClose;
    public GameObject challengerList;
    public GameObject friendsList;
    public GameObject pendingList;

    public SearchFriend searchPanel;
    public ChatPanelController chatPanel;

    void Start()
    {
        btnChallenger.onClick.AddListener(() => ShowTab(TYPEPANEL.CHALLENGER));
        btnFriends.onClick.AddListener(() => ShowTab(TYPEPANEL.FRIENDS));
        btnPending.onClick.AddListener(() => ShowTab(TYPEPANEL.PENDING));
        btnSearch.onClick.AddListener(OnSearch);
        btnClose.onClick.AddListener(OnClose);
    }

    void Update()
    {
        // Leaving the search sets Challenge: the panel comes back on the challenges received.
        if (typePanel == TYPEPANEL.Challenge && panel.activeSelf)
        {
            // ShowTab sets typePanel to CHALLENGER, so this runs once per return and not every
            // frame.
            ShowTab(TYPEPANEL.CHALLENGER);
        }
    }

    /// <summary>
    /// Opens the panel on the challenges received.
    /// </summary>
    public void Active()
    {
        Sounds.PlaySound(SoundAudio.Popup);
        panel.SetActive(true);
        // Reopening always lands on the challenges tab and reloads its data, whichever tab was
        // open before.
        ShowTab(TYPEPANEL.CHALLENGER);
    }

    public void ShowTab(TYPEPANEL type)
    {
        typePanel = type;
        // Only the list matching type stays active; any other value, such as Challenge, hides all
        // three, and the switch below loads nothing.
        challengerList.SetActive(type == TYPEPANEL.CHALLENGER);
        friendsList.SetActive(type == TYPEPANEL.FRIENDS);
        pendingList.SetActive(type == TYPEPANEL.PENDING);

        ScrollFDChallengeController controller = ScrollFDChallengeController.instance;
        switch (type)
        {
            case TYPEPANEL.CHALLENGER:
                // Opening a tab counts as seeing its news, so its new mark is hidden here.
                imgNewInvitation.enabled = false;
                if (ChallengeAlert.Instance != null)
                {
                    ChallengeAlert.Instance.ClearNew();
                }
                controller.InitDataChallenger();
                break;
            case TYPEPANEL.FRIENDS:
                imgNewFriend.enabled = false;
                controller.InitDataFriends();
                break;
            case TYPEPANEL.PENDING:
                controller.InitDataPending();
                break;
        }
    }

    void OnSearch()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        // With the panel hidden, Update's activeSelf check keeps it from reopening the tabs until
        // the panel is shown again.
        panel.SetActive(false);
        searchPanel.gameObject.SetActive(true);
        searchPanel.Init();
    }

    void OnClose()
    {
        Sounds.PlaySound(SoundAudio.ExitPanel);
        panel.SetActive(false);
    }
}
