/*
 * Shows the end-of-match result for two players. TurnOnGameOverMulti activates the panel and fills
 * names, avatars and per-round scores through UpdateResult. It then starts endless spin and pulse
 * tweens on both background images. UpdateResult counts rounds won and lost, and that count picks
 * win, draw or lose. The outcome drives the labels, the saved battle record, the coin reward, the
 * challenge state and the analytics events, so each call is recorded as one finished match.
 */
using Firebase.Analytics;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameOverMulti : MonoBehaviour
{
    public Button BtnSaveVideo;
    public Button BtnShareVideo;
    public Button BtnOpponent;
    public Sprite SpriteWin;
    public Sprite SpriteLose;
    public Text TextTitle;
    public Text TextCoinReward;

    [Header("ME")]
    public GameObject GameObjectMe;
    public Text TextNameMe;
    public Image ImgAvatarMe;
    public Image[] ImgRoundMe;
    public Text[] TextScoreMe;
    public Text TextWinLoseMe;
    public Image ImgRotateMe;

    [Header("OPPONENT")]
    public GameObject GameObjectOpponent;
    public Text TextNameOpponent;
    public Image ImgAvatarOpponent;
    public Image[] ImgRoundOpponent;
    public Text[] TextScoreOpponent;
    public Text TextWinLoseOpponent;
    public Button BtnAddFriend;
    public Button BtnMsg;
    public Image ImgRotateOpponent;

    public void TurnOnGameOverMulti(bool nullRound, string nameMe, string nameOp, Sprite spriteMe, Sprite spriteOp, int[] scoreMe, int[] scoreOpponent)
    {
        gameObject.SetActive(true);
        UpdateResult(nullRound, nameMe, nameOp, spriteMe, spriteOp, scoreMe, scoreOpponent);

        //rote bg
        ImgRotateMe.transform.DORotate(new Vector3(0, 0, 360), 4f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
        ImgRotateMe.transform.DOScale(0.6f, 1f).SetLoops(-1, LoopType.Yoyo);

        ImgRotateOpponent.transform.DORotate(new Vector3(0, 0, 360), 4f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
        ImgRotateOpponent.transform.DOScale(0.6f, 1f).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// The score arrays, ImgRoundMe, ImgRoundOpponent, TextScoreMe and TextScoreOpponent all need
    /// at least scoreMe.Length entries, because the loop indexes every one of them with the same
    /// round index.
    /// </summary>
    void UpdateResult(bool nullRound, string nameMe, string nameOp, Sprite spriteMe, Sprite spriteOp, int[] scoreMe, int[] scoreOpponent)
    {
        TextNameMe.text = nameMe;
        TextNameOpponent.text = nameOp;

        ImgAvatarMe.sprite = spriteMe;
        ImgAvatarOpponent.sprite = spriteOp;

        // win and lose count decided rounds only. A tied round raises neither counter but shows
        // the win sprite for both players.
        int win = 0, lose = 0;
        for (int i = 0; i < scoreMe.Length; i++)
        {
            if (scoreMe[i] > scoreOpponent[i])
            {
                ImgRoundMe[i].sprite = SpriteWin;
                ImgRoundOpponent[i].sprite = SpriteLose;
                win++;
            }
            else if (scoreMe[i] == scoreOpponent[i])
            {
                ImgRoundMe[i].sprite = SpriteWin;
                ImgRoundOpponent[i].sprite = SpriteWin;
            }
            else
            {
                ImgRoundMe[i].sprite = SpriteLose;
                ImgRoundOpponent[i].sprite = SpriteWin;
                lose++;
            }

            TextScoreMe[i].text = scoreMe[i].ToString();
            TextScoreOpponent[i].text = scoreOpponent[i].ToString();

            // Without a null round, the third slot (index 2) is hidden and blanked, yet its result
            // was already counted above. Example: {3,5,5} against {4,2,5} gives one loss, one win
            // and a hidden tie, so win equals lose and the match is a draw.
            if (!nullRound && i == 2)
            {
                ImgRoundMe[i].enabled = false;
                ImgRoundOpponent[i].enabled = false;

                TextScoreMe[i].text = string.Empty;
                TextScoreOpponent[i].text = string.Empty;
            }
            else
            {
                ImgRoundMe[i].enabled = true;
                ImgRoundOpponent[i].enabled = true;
            }
        }

        // The outcome compares rounds won, not total points. For example, {1,9} against {2,0} is
        // one round each and therefore a draw.
        int coinReward = 0;
        //Firebase event
        if (win > lose)
        {
            TextWinLoseMe.text = SGLocalizationManager.GetString("YOU_WIN");
            TextWinLoseOpponent.text = SGLocalizationManager.GetString("YOU_LOSE");

            SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.winNum += 1;
            SingletonPersistent<GameSparksLoginManager>.Instance.SetBattleInfo();

            FirebaseAnalytics.LogEvent("PVP_Score_Win");
            TextWinLoseMe.color = new Color32(251, 204, 47, 255);
            TextWinLoseOpponent.color = Color.white;
            FaceDanceManager.me.status = 1;

            coinReward = CoinManager.COIN_REWARD_WIN;

            ScrollFDChallengeController.instance.UpdateChallengeState(ResultMultiPlay.WIN);
            TextTitle.text = SGLocalizationManager.GetString("YOU_WIN");
        }
        else if (win == lose)
        {
            TextWinLoseMe.text = SGLocalizationManager.GetString("YOU_DRAW");
            TextWinLoseOpponent.text = SGLocalizationManager.GetString("YOU_DRAW");

            SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.drawNum += 1;
            SingletonPersistent<GameSparksLoginManager>.Instance.SetBattleInfo();

            FirebaseAnalytics.LogEvent("PVP_Score_Drawn");
            TextWinLoseMe.color = new Color32(251, 204, 47, 255);
            TextWinLoseOpponent.color = new Color32(251, 204, 47, 255);
            FaceDanceManager.me.status = 0;

            coinReward = CoinManager.COIN_REWARD_DRAW;
            ScrollFDChallengeController.instance.UpdateChallengeState(ResultMultiPlay.DRAW);

            TextTitle.text = SGLocalizationManager.GetString("YOU_DRAW");
        }
        else
        {
            TextWinLoseMe.text = SGLocalizationManager.GetString("YOU_LOSE");
            TextWinLoseOpponent.text = SGLocalizationManager.GetString("YOU_WIN");

            SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.loseNum += 1;
            SingletonPersistent<GameSparksLoginManager>.Instance.SetBattleInfo();

            FirebaseAnalytics.LogEvent("PVP_Score_Lose");
            TextWinLoseMe.color = Color.white;
            TextWinLoseOpponent.color = new Color32(251, 204, 47, 255);
            FaceDanceManager.me.status = -1;

            coinReward = CoinManager.COIN_REWARD_LOST;
            ScrollFDChallengeController.instance.UpdateChallengeState(ResultMultiPlay.LOSE);

            TextTitle.text = SGLocalizationManager.GetString("YOU_LOSE");
        }
        // This runs after whichever branch ran, so the coin award and the challenge save happen
        // for every outcome, with the amount set by that branch.
        TextCoinReward.text = coinReward.ToString();
        CoinManager.Instance.AddCoin(coinReward, false);
        ScrollFDChallengeController.instance.SaveDataChallenger();
        
        // The scores logged in PVP_Play_End come from FaceDanceManager.me and
        // FaceDanceManager.opponent, not from the arrays passed in.
        FirebaseAnalytics.SetCurrentScreen(
          screenName: "PVP_Score",
          screenClassOverride: "Scr_PVP_Score"
        );
        //PVP_Play_End
        FirebaseAnalytics.LogEvent("PVP_Play_End", new Parameter[]{
            new Parameter("player1_score", FaceDanceManager.me.score),
            new Parameter("player2_score", FaceDanceManager.opponent.score)});

        // Switching the button off and straight back on runs its components' disable and enable
        // callbacks again for each result.
        BtnSaveVideo.gameObject.SetActive(false);
        BtnSaveVideo.gameObject.SetActive(true);
    }
}
