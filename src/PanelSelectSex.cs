/*
 * Drives the gender selection panel shown before online play: the player's own gender, the gender
 * to challenge, and an acceptance toggle that gates the Next button. OnEnable copies the saved
 * values from the GameSparks userinfo into OnlineManager and sets toggles and tints to match; the
 * click handlers write changes back the other way. Next either opens quick play or, for other
 * modes, shows a one-time rule popup and then registers the player online, opens the finding panel
 * and sends the request through DoActiveFinding. TurnOnPanel and TurnOffPanel fade the panel's
 * CanvasGroup and keep it non-interactive during the fade.
 */
using DG.Tweening;
using Firebase.Analytics;
using GameSparks.Core;
using GameSparks.RT;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class PanelSelectSex : MonoBehaviour
{

    public CanvasGroup CanvasGroupPanelSelectSex;
    private bool isAccept;
    [Header("MY GENDER")]
    public Toggle ToggleFemale;
    public Toggle ToggleMale;
    public Image imgToggleFemale;
    public Image imgToggleMale;
    public Color colorToggleFemale;
    public Color colorToggleMale;
    public Color colorActive;


    [Header("CHALLENGE GENDER")]
    public Toggle ToggleChallengeFemale;
    public Toggle ToggleChallengeMale;
    public Toggle ToggleChallengeBoth;

    public Image imgToggleChallengeFemale;
    public Image imgToggleChallengeMale;
    public Image imgToggleChallengeBoth;
    public Sprite imageBothSelect;
    public Sprite imageBoth;

    [Header("ACCEPT TERM")]
    public Toggle ToggleIAccept;
    /// <summary>
    /// Setting this also sets BtnNext.interactable, so Next is usable only while IsAccept is true.
    /// </summary>
    public bool IsAccept
    {
        get { return isAccept; }
        set
        {
            isAccept = value;
            if (isAccept)
            {
                BtnNext.interactable = true;
            }
            else
            {
                BtnNext.interactable = false;
            }
        }
    }
    [Header("BUTTON NAVIGATOR")]
    public Button BtnBack;
    public Button BtnNext;
    public void Awake()
    {

        // Starts with Next disabled; within this class only ToggleIAccept_Click sets IsAccept
        // again.
        IsAccept = false;
    }

    private void OnEnable()
    {
        
        FirebaseAnalytics.SetCurrentScreen("PVP_Gender", "Scr_PVP_Gender");
        //My Gender (Get from server)
        OnlineManager.Instance.ChallengeGender = (ChallengeGender)GameSparksLoginManager.Instance.userinfo.ChallengeGender;

        // A saved genderNum of 0 means female; any other value shows male.
        if (GameSparksLoginManager.Instance.userinfo.genderNum == 0)
        {
            OnlineManager.Instance.MyGender = MyGender.Female;
            ToggleMale.isOn = false;
            ToggleFemale.isOn = true;
            imgToggleFemale.color = colorActive;
            imgToggleMale.color = colorToggleMale;
        }
        else
        {
            OnlineManager.Instance.MyGender = MyGender.Male;
            ToggleMale.isOn = true;
            ToggleFemale.isOn = false;
            imgToggleMale.color = colorActive;
            imgToggleFemale.color = colorToggleFemale;
        }

        // Any stored challenge value other than Male or Female is shown as Both.
        if (OnlineManager.Instance.ChallengeGender == ChallengeGender.Male)
        {
            ToggleChallengeMale.isOn = true;
            ToggleChallengeBoth.isOn = false;
            ToggleChallengeFemale.isOn = false;
            imgToggleChallengeBoth.sprite = imageBoth;
            imgToggleChallengeBoth.color = Color.white;
            imgToggleChallengeMale.color = colorActive;
            imgToggleChallengeFemale.color = colorToggleFemale;
        }
        else if (OnlineManager.Instance.ChallengeGender == ChallengeGender.Female)
        {
            ToggleChallengeMale.isOn = false;
            ToggleChallengeBoth.isOn = false;
            ToggleChallengeFemale.isOn = true;
            imgToggleChallengeBoth.sprite = imageBoth;
            imgToggleChallengeBoth.color = Color.white;
            imgToggleChallengeMale.color = colorToggleMale;
            imgToggleChallengeFemale.color = colorActive;
        }
        else
        {
            ToggleChallengeMale.isOn = false;
            ToggleChallengeBoth.isOn = true;
            ToggleChallengeFemale.isOn = false;
            imgToggleChallengeBoth.sprite = imageBothSelect;
            imgToggleChallengeBoth.color = colorActive;
            imgToggleChallengeMale.color = colorToggleMale;
            imgToggleChallengeFemale.color = colorToggleFemale;
        }


        // Only an acceptShare of exactly 1 turns the toggle on; 0 or any other value leaves it
        // off.
        ToggleIAccept.isOn = GameSparksLoginManager.Instance.userinfo.acceptShare == 1 ? true : false;
    }
    public void TurnOnPanel(System.Action onDone = null)
    {
        CanvasGroupPanelSelectSex.gameObject.SetActive(true);
        // Starts fully transparent and blocks input until the 1 s fade completes.
        CanvasGroupPanelSelectSex.alpha = 0;
        CanvasGroupPanelSelectSex.interactable = false;
        CanvasGroupPanelSelectSex.DOFade(1f, 1f).OnComplete(() =>
        {
            CanvasGroupPanelSelectSex.interactable = true;
            CanvasGroupPanelSelectSex.gameObject.SetActive(true);

            if (onDone != null)
            {
                onDone();
                // Clearing the captured action keeps onDone from running a second time.
                onDone = null;
            }

        });
    }

    public void TurnOffPanel(System.Action onDone = null)
    {
        CanvasGroupPanelSelectSex.gameObject.SetActive(true);
        CanvasGroupPanelSelectSex.alpha = 1f;
        CanvasGroupPanelSelectSex.interactable = false;
        // Fades out over 0.25 s; interactable is restored on completion just before the object is
        // deactivated.
        CanvasGroupPanelSelectSex.DOFade(0, 0.25f).OnComplete(() =>
        {
            CanvasGroupPanelSelectSex.interactable = true;
            CanvasGroupPanelSelectSex.gameObject.SetActive(false);
            if (onDone != null)
            {
                onDone();
                onDone = null;
            }

        });
    }

    public void ToggleSex_Click()
    {
        // If neither toggle is on, MyGender keeps its value but is still written to userinfo and
        // sent to the server.
        if (ToggleMale.isOn)
        {
            OnlineManager.Instance.MyGender = MyGender.Male;
            imgToggleMale.color = colorActive;
            imgToggleFemale.color = colorToggleFemale;
        }
        else if (ToggleFemale.isOn)
        {

            OnlineManager.Instance.MyGender = MyGender.Female;
            imgToggleFemale.color = colorActive;
            imgToggleMale.color = colorToggleMale;
        }

        // The enum's integer value is stored as genderNum, the same field OnEnable reads back with
        // 0 meaning female.
        int genderNum = (int)OnlineManager.Instance.MyGender;
        GameSparksLoginManager.Instance.userinfo.genderNum = genderNum;
        GameSparksLoginManager.Instance.SetGenderToServer(genderNum);



    }

    public void ToggleChallenge_Click()
    {
        if (ToggleChallengeMale.isOn)
        {
            OnlineManager.Instance.ChallengeGender = ChallengeGender.Male;
            imgToggleChallengeBoth.sprite = imageBoth;
            imgToggleChallengeBoth.color = Color.white;
            imgToggleChallengeMale.color = colorActive;
            imgToggleChallengeFemale.color = colorToggleFemale;
        }
        else if (ToggleChallengeFemale.isOn)
        {
            OnlineManager.Instance.ChallengeGender = ChallengeGender.Female;
            imgToggleChallengeBoth.sprite = imageBoth;
            imgToggleChallengeBoth.color = Color.white;
            imgToggleChallengeMale.color = colorToggleMale;
            imgToggleChallengeFemale.color = colorActive;
        }
        else if (ToggleChallengeBoth.isOn)
        {
            OnlineManager.Instance.ChallengeGender = ChallengeGender.Both;
            imgToggleChallengeBoth.sprite = imageBothSelect;
            imgToggleChallengeBoth.color = colorActive;
            imgToggleChallengeMale.color = colorToggleMale;
            imgToggleChallengeFemale.color = colorToggleFemale;
        }

        // The challenge gender is saved only to the local userinfo here; unlike the own gender,
        // this handler makes no server call.
        GameSparksLoginManager.Instance.userinfo.ChallengeGender = (int)OnlineManager.Instance.ChallengeGender;
    }
    public void ToggleIAccept_Click()
    {
        IsAccept = ToggleIAccept.isOn;
    }
    public void BtnBack_Click()
    {
        TurnOffPanel();
        // Back fades this panel out and shows the login panel at once, without waiting for the
        // fade.
        OnlineManager.Instance.PanelLogin.TurnOnPanel();
    }

    public void BtnNext_Click()
    {
        // Quick mode skips the rule popup and the finding panel, registers the player online and
        // opens quick play.
        if (GameManager.PreviousScene == PreviousScene.QUICK)
        {
            OnlineManager.Instance.bottomBarOnlineRegister.SwitchScene(StatusScene.Quick);
            FirebaseAnalytics.LogEvent("PVP_QUICK_REGISTERED");

            TurnOffPanel();
            // Acceptance is sent to the server only while acceptShare is still 0.
            if (GameSparksLoginManager.Instance.userinfo.acceptShare == 0)
            {
                GameSparksLoginManager.Instance.SetAcceptShare();
            }
            GameSparksLoginManager.Instance.AddPlayerOnline(GameSparksLoginManager.Instance.userinfo.fbID, GameSparksLoginManager.Instance.userinfo.userName);
            OnlineManager.Instance.PanelQuickPlay.TurnOnPanel();
        }
        else
        {
            // An empty PlayerPrefs value marks the first visit; the key is written before the
            // popup is shown, so the popup appears only once on this device even if it is never
            // confirmed.
            var onceView = PlayerPrefs.GetString("1TimePopupRule");
            if (string.IsNullOrEmpty(onceView))
            {
                PlayerPrefs.SetString("1TimePopupRule", "done");
                SingletonMono<PopupConfirmPanel>.Instance.Active(SGLocalizationManager.GetString("NOTICE"), SGLocalizationManager.GetString("RULE_DUAL"), false, () =>
                {
                    // On the first visit finding starts only from the popup's confirm callback,
                    // not directly from Next.
                    DoActiveFinding();
                    SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect();
                });

                FirebaseAnalytics.SetCurrentScreen("PVP_Rule", "Scr_PVP_Rule");
                return;
            }

            DoActiveFinding();
        }
    }

    void DoActiveFinding()
    {
        Debug.LogError("Send To Server: My Gender =  " + OnlineManager.Instance.MyGender.ToString() + "Challenge Gender = " + OnlineManager.Instance.ChallengeGender.ToString());

        // Same first-time acceptance step as the quick path, so both routes send it to the server
        // before the player is registered online.
        if (GameSparksLoginManager.Instance.userinfo.acceptShare == 0)
        {
            GameSparksLoginManager.Instance.SetAcceptShare();
        }
        GameSparksLoginManager.Instance.AddPlayerOnline(GameSparksLoginManager.Instance.userinfo.fbID, GameSparksLoginManager.Instance.userinfo.userName);

        OnlineManager.Instance.PanelFinding.ActiveFinding(SGLocalizationManager.GetString("SEARCH_FINDING1"), SGLocalizationManager.GetString("SEARCH_FINDING2"));
        OnlineManager.Instance.SendRequest();

        TurnOffPanel();


        // Logs the genders by enum name, the same values that were just used for the request.
        FirebaseAnalytics.LogEvent("PVP_Gender_Set", new Parameter[]{
                new Parameter("gender_self",OnlineManager.Instance.MyGender.ToString()),
                new Parameter("gender_challenge",OnlineManager.Instance.ChallengeGender.ToString()),
        });
    }

}
