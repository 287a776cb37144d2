/*
 * Drives the main screen. It holds the GameState that other views read and set, and the handlers
 * for the main buttons, most of which also close the history panel through historyViewController.
 * Bottom menus swap by sliding one down to -250 and the other up to 0 with DOTween. Swipes act
 * only in the Main state.
 */
using Zalvevik.Common.Popup;
using Facebook.Unity;
using MEC;
using UnityEngine.EventSystems;
using GameSparks.Api.Messages;
using UnityEngine;
using DG.Tweening;
using GameSparks.Api.Responses;
using UnityEngine.UI;
public class MainManager : MonoBehaviour
{
    public static MainManager Instance = null;
    public HistoryViewController historyViewController;
    public Button chatBtn;
    public Button dailyGiftBtn;
    public Button settingSearchBtn;
    public Button profileBtn;
    public Button filterBtn;
    public Button filterCloseBtn;
    public Button tapFilterCloseBtn;
    public Button shopBtn;
    public Button hintGameBtn;
    public GameObject contactPanel;
    public GameObject messagePanel;
    public RectTransform mainMenuRect;
    public RectTransform filterRect;
    private bool isAnimation = false;

    [HideInInspector] public Transform canvasUIOverlay;
    [HideInInspector] public Canvas canvasUI;

    public GameObject handTutorialObj;
    public GameObject newMessageObj;

    public UI_PlAYER UIPlayer;

    public GameState gameState;

    private float time_animation = 0.3f;
    private bool isCheckTutorial = false;
    public enum GameState
    {
        Login = 0,
        Main = 1,
        Filter = 2,
        History = 3,
        SelectGame = 4,
        Message = 5,
        Popup = 6,
        Shop = 7,
        Finding = 8,
        InGame = 9,
        Tutorial = 10
    }

    [System.Serializable]
    public struct UI_PlAYER
    {
        public Text displayName;
        public Image avatar;
        public Image flag;
        public Text like;
        public Text gemTxt;
        public int gender;
        public int age;
    }

    void Awake()
    {

    }

    void onBuyGemClick()
    {

    }

    public void onFindMatchClick()
    {
        Debug.Log("Find Match");
    }

    void onFilterClick()
    {
        gameState = GameState.Filter;
        Utilities.AnimationButtonClick(filterBtn.transform, true);
        tapFilterCloseBtn.gameObject.SetActive(false);
        // The tap-to-close button stays hidden until the filter menu has finished sliding in.
        onAnimationBottomMenu(mainMenuRect, filterRect, () =>
         {
             
            tapFilterCloseBtn.gameObject.SetActive(true);
         });
        closeHistoryTop();
    }

    void onFilterClose()
    {
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
        // gameState goes back to Main only after the slide ends, so swipes are still ignored while
        // the menus move.
        onAnimationBottomMenu(filterRect,mainMenuRect, () =>
         {
             gameState = GameState.Main;
         });
    }

    void onContactClick()
    {
        Utilities.FadeInPanel(contactPanel, null);
        closeHistoryTop();
    }

    void closeHistoryTop()
    {
        historyViewController.OnSwipeUp();
    }

    void onProfileClick()
    {
        Debug.Log("onProfileClick");
        // An open filter menu is slid away before the profile action continues.
        if (gameState == GameState.Filter)
        {
            onFilterClose();
        }
        closeHistoryTop();
    }

    void onDailyGift()
    {
        Debug.Log("onDailyGift");
        closeHistoryTop();
    }

    void onSettingSearch()
    {
        Debug.Log("onSettingSearch");
        closeHistoryTop();
    }

    void onHintGameClick()
    {
        Debug.Log("onHintGameClick");
        closeHistoryTop();
    }

    /// <summary>
    /// The swap runs in sequence. Both menus first snap to their start positions (to at -250, from
    /// at 0). from then slides down over 0.3 s and is deactivated, and to slides up over another
    /// 0.3 s, so callback runs about 0.6 s after the call.
    /// </summary>
    void onAnimationBottomMenu(RectTransform from, RectTransform to, System.Action callback = null)
    {
        to.DOAnchorPosY(-250, 0);
        from.DOAnchorPosY(0, 0);
        to.gameObject.SetActive(true);
        isAnimation = true;
        from.DOAnchorPosY(-250, time_animation).OnComplete(() =>
        {
            from.gameObject.SetActive(false);
            to.DOAnchorPosY(0, time_animation).OnComplete(() =>
            {
                isAnimation = false;
                if (callback != null)
                    callback();
            });
        });
    }

    public void onAnimationBottomMenu(bool isShow)
    {
        // Snapping to the opposite end first means the tween always plays the full 250-unit slide,
        // from -250 to 0 when showing and from 0 to -250 when hiding.
        mainMenuRect.DOAnchorPosY(isShow ? -250 : 0, 0);
        isAnimation = true;
        mainMenuRect.DOAnchorPosY(isShow ? 0 : -250, time_animation).OnComplete(() =>
        {
            isAnimation = false;
        });

        if (isShow)
        {
            gameState = GameState.Main;
            if (!isCheckTutorial)
            {
                // Invoke finds the method by name at runtime, so the compiler won't catch a
                // rename. The check runs 2 seconds after showing unless isCheckTutorial is set.
                Invoke("onCheckShowTutorialHistory", 2);
            }
        }
    }

    void OnDestroy()
    {

    }

    public void OnSwipeLeft()
    {
        // Both swipe directions run the same tutorial check, and only in the Main state.
        if (gameState != GameState.Main) return;
        CheckShowTutorialGame();
    }

    public void OnSwipeRight()
    {
        if (gameState != GameState.Main) return;
        CheckShowTutorialGame();
    }

    void CheckShowTutorialGame()
    {
    }
}
