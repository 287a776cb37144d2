/*
 * Shows the live two-player match bar: names and avatar textures from FaceDanceManager, a slider
 * tweened once a second toward one score's share, and check marks for rounds won. Round counts
 * live in static fields, so they outlast the instance. The RoundMeWin and RoundOpponentWin setters
 * store a count and light the matching mark. ResetUIMulti turns off all four marks and zeroes both
 * counts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Responses;

public class MultiplayUI : SingletonMono<MultiplayUI> {

    public int scoreMe;
    public int scoreOpponent;

    public Slider scoreSlider;
    public RawImage imgAvatarMe;
    public RawImage imgAvaterOpponent;
    public GameObject animLoadingMe;
    public GameObject animLoadingOpponent;

    public Text txtNameMe;
    public Text txtNameOpponent;

    public GameObject checkMeWin1;
    public GameObject checkMeWin2;
    public GameObject checkOpponentWin1;
    public GameObject checkOpponentWin2;

    /// <summary>
    /// Start and ResetUIMulti write these fields directly, which bypasses the setters and so
    /// changes no check marks.
    /// </summary>
    public static int roundMeWin;
    public static int roundOpponentWin;

    public int RoundMeWin
    {
        get
        {
            return roundMeWin;
        }
        set
        {
            roundMeWin = value;
            LoadCheckRound(true, roundMeWin);
        }
    }

    public int RoundOpponentWin
    {
        get
        {
            return roundOpponentWin;
        }
        set
        {
            roundOpponentWin = value;
            LoadCheckRound(false, roundOpponentWin);
        }
    }

    float timeChangeValue = 0.5f;

    void Start()
    {
        // Starting the round here means the first slider update fires one second after Start.
        StartRound();

        roundMeWin = 0;
        roundOpponentWin = 0;
    }

    /// <summary>
    /// Each call shows both loading animations, then swaps in each avatar whose texture already
    /// exists. Once both textures exist it cancels any repeating Invoke of LoadData, so the method
    /// can be polled until both avatars are loaded.
    /// </summary>
    public void LoadData()
    {
        txtNameMe.text = FaceDanceManager.me.name;
        txtNameOpponent.text = FaceDanceManager.opponent.name;

        animLoadingMe.gameObject.SetActive(true);
        animLoadingOpponent.gameObject.SetActive(true);

        if (FaceDanceManager.me.imgFDChallenger != null && animLoadingMe.activeSelf)
        {
            animLoadingMe.gameObject.SetActive(false);
            imgAvatarMe.texture = FaceDanceManager.me.imgFDChallenger;
        }

        if (FaceDanceManager.opponent.imgFDChallenger != null && animLoadingOpponent.activeSelf)
        {
            animLoadingOpponent.gameObject.SetActive(false);
            imgAvaterOpponent.texture = FaceDanceManager.opponent.imgFDChallenger;
        }

        if(FaceDanceManager.me.imgFDChallenger != null && FaceDanceManager.opponent.imgFDChallenger != null)
        {
            CancelInvoke("LoadData");
        }
    }

    public void ChangeSliderScore()
    {
        // Score slider
        float valueSlider = 0;
        // The slider shows GameValue.Score's share of the combined score; for example, 30 and 10
        // give 0.75. When the combined total is zero or less, the division is skipped. If both
        // scores are at or below zero the value is 0.5. Otherwise it is 0 when GameValue.Score is
        // at or below zero and 1 when the other score is; for example, -5 and 3 give 0.
        if (GameValue.Score + SingletonMono<MultiUiManager>.Instance.Score <= 0)
        {
            if (GameValue.Score <= 0 && SingletonMono<MultiUiManager>.Instance.Score <= 0)
                valueSlider = 0.5f;
            else
            {
                if(GameValue.Score <= 0)
                {
                    valueSlider = 0;
                }
                if(SingletonMono<MultiUiManager>.Instance.Score <= 0)
                {
                    valueSlider = 1;
                }
            }
        }
        else
        {
            valueSlider = (float)GameValue.Score / (GameValue.Score + SingletonMono<MultiUiManager>.Instance.Score);
        }

        scoreSlider.DOValue(valueSlider, timeChangeValue);
    }

    public void ResetRound()
    {
        scoreSlider.value = 0.5f;

        SingletonMono<MultiUiManager>.Instance.Score = 0;
        GameValue.Score = 0;
        SingletonMono<FaceDanceManager>.Instance.ui.scoreTxt.text = "0";
        SingletonMono<MultiUiManager>.Instance.ui.scoreTxt.text = "0";
    }

    public void ResetUIMulti()
    {
        Debug.Log("Reset UI multi");
        checkMeWin1.SetActive(false);
        checkMeWin2.SetActive(false);
        checkOpponentWin1.SetActive(false);
        checkOpponentWin2.SetActive(false);
        roundMeWin = roundOpponentWin = 0;
    }

    public void StartRound()
    {
        InvokeRepeating("ChangeSliderScore", 1, 1);
    }

    public void StopRound()
    {
        CancelInvoke("ChangeSliderScore");
    }

    /// <summary>
    /// Only counts 1 and 2 light a mark, and this method never turns a mark off. A count above 2,
    /// or a count going back down, leaves the display as it was.
    /// </summary>
    public void LoadCheckRound(bool isMe, int numberWin)
    {

        if (isMe)
        {
            switch (numberWin)
            {
                case 1:
                    checkMeWin1.SetActive(true);
                    break;
                case 2:
                    checkMeWin2.SetActive(true);
                    break;
            }
        }
        else
        {
            switch (numberWin)
            {
                case 1:
                    checkOpponentWin1.SetActive(true);
                    break;
                case 2:
                    checkOpponentWin2.SetActive(true);
                    break;
            }
        }
    }
}
