/*
 * Reward wheel. Holding the spin button spends one stored spin and speeds the wheel up, and
 * releasing it lets the wheel slow until it stops. The stop angle is matched against the ListLine
 * ranges; the matching ListImgLine highlight blinks and GetReward grants free-coin time, coins or
 * a random locked filter. Spin counts and free-coin time are written to PlayerPrefs as they
 * change. After a filter reward, or when no spins remain, the spin button is rewired to close the
 * panel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PanelSpin : PanelObject
{
    /// <summary>
    /// Highlights indexed like ListLine, so this list must be at least as long as ListLine.
    /// </summary>
    public List<Image> ListImgLine;
    public static PanelSpin Instance { get; private set; }
    public override void Awake()
    {
        base.Awake();
        // The first panel to wake stays as Instance; later ones don't replace it.
        if (Instance == null)
        {
            Instance = this;
        }
    }
    public Image ImgCircleSpin;
    public Image ImgFillter;
    public Image ImgTarget;
    public Button BtnSpin;
    public Button BtnExit;
    public RectTransform RectTransformRotate;

    /// <summary>
    /// Decay factor: 0 while the button is held, 2.5 after release.
    /// </summary>
    public float delta_reduce;
    /// <summary>
    /// Degrees turned per physics step.
    /// </summary>
    public float delta_rotation;
    /// <summary>
    /// For each segment, x is the upper and y the lower bound of the stop angle, measured in (-360,
    /// 0].
    /// </summary>
    public List<Vector2> ListLine;

    public AnimButton AnimBtnSpin;

    private Tween TweenColorLine;

    public bool isRotate;

    public Text TextSpin;
    public Text TextTotalSpin;
    public Sprite[] ListSpriteBtnSpin;

    private void FixedUpdate()
    {
        if (isRotate)
        {
            // Rotate with an axis and an angle turns delta_rotation degrees about the back axis
            // each step; scaling the axis does not change the angle.
            ImgCircleSpin.rectTransform.Rotate(Vector3.back * Time.smoothDeltaTime, delta_rotation);
            // Each step keeps 1 - delta_reduce*dt*0.1 of the speed: with 2.5 and a 0.02 s step,
            // 0.5% is lost per step. While the button is held delta_reduce is 0, so no speed is
            // lost.
            delta_rotation = Mathf.Lerp(delta_rotation, 0, delta_reduce * Time.smoothDeltaTime * 0.1f);

            // Below 0.1 degrees a step the wheel counts as stopped, and isRotate turning false
            // means the segment is resolved once.
            if (delta_rotation <= 0.1f)
            {
                delta_rotation = 0;
                isRotate = false;

                for (int i = 0; i < ListLine.Count; i++)
                {
                    // localEulerAngles.z lies in [0, 360), so this gives (-360, 0]: 300 becomes
                    // -60, which would match an entry such as (-45, -90).
                    var angel = ReturnAngel(ImgCircleSpin.transform.localEulerAngles.z);
                    if (angel < ListLine[i].x)
                    {
                        if (angel > ListLine[i].y)
                        {
                            ListImgLine[i].gameObject.SetActive(true);
                            TweenColorLine = ListImgLine[i].DOFade(0, 0.5f).SetLoops(-1, LoopType.Yoyo);
                            // Undoes the +7 shift made on release.
                            TextSpin.transform.localPosition = new Vector3(TextSpin.transform.localPosition.x, TextSpin.transform.localPosition.y - 7);
                            if (GameSparksLoginManager.Instance.userinfo.total_spin> 0)
                            {
                                TextSpin.text = SGLocalizationManager.GetString("BTN_SPIN");
                            }
                            else
                            {
                                TextSpin.text = SGLocalizationManager.GetString("POPUP_EXIT_TITLE");
                                // Out of spins: the button becomes a claim button that closes the
                                // panel, and its EventTrigger component is removed.
                                ZalvevikButton.ZalvevikAddListener(BtnSpin, BtnClaim_Click);
                                Destroy(BtnSpin.GetComponent<UnityEngine.EventSystems.EventTrigger>());
                            }
                            BtnSpin.interactable = true;
                            AnimBtnSpin.MoveUp();

                            GetReward(i);

                            // The first matching segment wins.
                            break;
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// The index follows ListLine order. 0, 2 and 4 add 1800, 600 and 300 to time_free_coin and
    /// save it; 1 and 3 unlock a filter a second later and turn the button into claim; 5, 6 and 7
    /// add 100, 50 and 25 coins with the coin effect.
    /// </summary>
    private void GetReward(int index)
    {
        switch (index)
        {
            case 0:
                GameSparksLoginManager.Instance.userinfo.time_free_coin = GameSparksLoginManager.Instance.userinfo.time_free_coin + 30 * 60;
                PlayerPrefs.SetInt("KEY_TIME_FREE_COIN", GameSparksLoginManager.Instance.userinfo.time_free_coin);
                break;
            case 1:
                // The delay lets the highlight blink for a second before the filter reveal hides
                // it.
                DOVirtual.DelayedCall(1, () =>
                {
                    GetFillter();
                    ListImgLine[index].gameObject.SetActive(false);
                });
                TextSpin.text = SGLocalizationManager.GetString("POPUP_EXIT_TITLE");
                ZalvevikButton.ZalvevikAddListener(BtnSpin, BtnClaim_Click);
                Destroy(BtnSpin.GetComponent<UnityEngine.EventSystems.EventTrigger>());
                break;
            case 2:
                GameSparksLoginManager.Instance.userinfo.time_free_coin = GameSparksLoginManager.Instance.userinfo.time_free_coin + 10 * 60;
                PlayerPrefs.SetInt("KEY_TIME_FREE_COIN", GameSparksLoginManager.Instance.userinfo.time_free_coin);
                break;
            case 3:
                DOVirtual.DelayedCall(1, () =>
                {
                    GetFillter();
                    ListImgLine[index].gameObject.SetActive(false);
                });
                TextSpin.text = SGLocalizationManager.GetString("POPUP_EXIT_TITLE");
                ZalvevikButton.ZalvevikAddListener(BtnSpin, BtnClaim_Click);
                Destroy(BtnSpin.GetComponent<UnityEngine.EventSystems.EventTrigger>());
                break;
            case 4:
                GameSparksLoginManager.Instance.userinfo.time_free_coin = GameSparksLoginManager.Instance.userinfo.time_free_coin + 5 * 60;
                PlayerPrefs.SetInt("KEY_TIME_FREE_COIN", GameSparksLoginManager.Instance.userinfo.time_free_coin);
                break;
            case 5:
                CoinManager.Instance.AddCoin(100, false);
                Instantiate(MenuManager.Instance.coinFX);
                break;
            case 6:
                CoinManager.Instance.AddCoin(50, false);
                Instantiate(MenuManager.Instance.coinFX);
                break;
            case 7:
                CoinManager.Instance.AddCoin(25, false);
                Instantiate(MenuManager.Instance.coinFX);
                break;
        }
    }

    public void BtnClaim_Click()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        MenuManager.Instance.PanelManager.UnLoadPanel("PanelSpin");
        GameSparksLoginManager.Instance.userinfo.userInfoLevel.level_up = false;
    }

    private void GetFillter()
    {
        // Picks one locked filter at random, then unlocks it through AddNewFillter. When no
        // filter is locked there is nothing to unlock, so nothing is shown.
        if (SingletonMono<DataFilter>.Instance.allConfigsLock.Count == 0)
        {
            return;
        }
        var ran = Random.Range(0, SingletonMono<DataFilter>.Instance.allConfigsLock.Count);
        var id = SingletonMono<DataFilter>.Instance.allConfigsLock[ran].id;

        // Fades wheel and pointer out and starts an endless 5-second turn of RectTransformRotate.
        ImgTarget.DOColor(new Color32(0, 0, 0, 0), 0.25f);
        ImgCircleSpin.DOColor(new Color32(0, 0, 0, 0), 0.25f);
        RectTransformRotate.gameObject.SetActive(true);
        RectTransformRotate.DORotate(new Vector3(0, 0, -360), 5, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
        TextTotalSpin.gameObject.SetActive(false);

        ImgFillter.sprite = SingletonMono<UIFilterLoadIcon>.Instance.GetIcon(id, false);
        ImgFillter.SetNativeSize();
        ImgFillter.transform.localScale = new Vector3(0,0,0);
        // Scales by the longer native side: over 450 stays at 1x, over 250 gets 1.5x, otherwise
        // 2x. A 300x200 icon shows as 450x300.
        if (ImgFillter.rectTransform.sizeDelta.x > ImgFillter.rectTransform.sizeDelta.y)
        {
            if (ImgFillter.rectTransform.sizeDelta.x > 450)
            {
                ImgFillter.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
            }
            else if (ImgFillter.rectTransform.sizeDelta.x > 250)
            {
                ImgFillter.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.25f);
            }
            else
            {
                ImgFillter.transform.DOScale(new Vector3(2f, 2f, 2f), 0.25f);
            }
        }
        else
        {
            if (ImgFillter.rectTransform.sizeDelta.y > 450)
            {
                ImgFillter.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
            }
            else if (ImgFillter.rectTransform.sizeDelta.y > 250)
            {
                ImgFillter.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.25f);
            }
            else
            {
                ImgFillter.transform.DOScale(new Vector3(2f, 2f, 2f), 0.25f);
            }
        }
        ImgFillter.DOColor(Color.white, 0.25f);
        // Unlocks the same entry whose icon is shown.
        SingletonMono<DataFilter>.Instance.AddNewFillter(SingletonMono<DataFilter>.Instance.allConfigsLock[ran]);
    }

    private float ReturnAngel(float angel)
    {
        if (angel < 0)
        {
            return angel;
        }
        return angel - 360;
    }


    public void BtnSpin_Down()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        if (TweenColorLine != null)
        {
            TweenColorLine.Kill();
            TweenColorLine = null;
        }
        // interactable is false from release until the wheel stops, so presses during a spin only
        // stop the blink.
        if (BtnSpin.interactable)
        {
            if (GameSparksLoginManager.Instance.userinfo.total_spin > 0)
            {
                // Clears the previous highlight before the new spin.
                Reset();
                GameSparksLoginManager.Instance.userinfo.total_spin--;
                TextTotalSpin.text = GameSparksLoginManager.Instance.userinfo.total_spin.ToString();
                PlayerPrefs.SetInt("KEY_DATA_TOTAL_SPIN", GameSparksLoginManager.Instance.userinfo.total_spin);
                TextSpin.text = SGLocalizationManager.GetString("TXT_HOLD");
                isRotate = true;
                // The start speed is 5–8 degrees per step; IncreaseDelta adds 1 every 0.1 s while
                // the button is held.
                delta_rotation = Random.Range(5f, 8f);
                InvokeRepeating("IncreaseDelta", 0, 0.1f);
            }
            else
            {
                // No spins: closes the panel and shows a not-enough-spins popup whose OK just
                // hides it.
                MenuManager.Instance.PanelManager.UnLoadPanel("PanelSpin");
                SingletonMono<PopupConfirmPanel>.Instance.Active(SGLocalizationManager.GetString("NOT_ENOUGH"), string.Format(SGLocalizationManager.GetString("TXT_NOTENOUGHSPIN")), false, () =>
                {
                    SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true);
                }, null, null, false, SGLocalizationManager.GetString("OK"));
            }

        }
    }
    public void BtnSpin_Up()
    {
        // Does nothing unless the press started a spin; release starts the slowdown and locks the
        // button until the wheel stops.
        if (BtnSpin.interactable && isRotate)
        {
            delta_reduce = 2.5f;
            BtnSpin.interactable = false;
            CancelInvoke("IncreaseDelta");
            TextSpin.text = SGLocalizationManager.GetString("WAITING");
            // Paired with the -7 shift when the wheel stops, so the text returns to its place.
            TextSpin.transform.localPosition = new Vector3(TextSpin.transform.localPosition.x, TextSpin.transform.localPosition.y + 7);
        }
    }
    public void IncreaseDelta()
    {
        // Caps the speed at about 30: from a start of 5 it takes 25 ticks, about 2.5 s.
        if (delta_rotation < 30)
        {
            delta_rotation = delta_rotation + 1;
            // Holding keeps the decay at zero, so the wheel doesn't slow.
            delta_reduce = 0;
        }
    }

    /// <summary>
    /// Leaves no blinking tween or lit segment once the panel is hidden.
    /// </summary>
    private void OnDisable()
    {
        Reset();
    }

    private void OnEnable()
    {
        ZalvevikButton.ZalvevikAddListener(BtnExit, () =>
        {
            // Exit is ignored while the wheel turns.
            if (!isRotate)
            {
                MenuManager.Instance.PanelManager.UnLoadPanel("PanelSpin");
            }
        });
        if (GameSparksLoginManager.Instance.userinfo.total_spin > 0)
        {
            TextTotalSpin.text = GameSparksLoginManager.Instance.userinfo.total_spin.ToString();
            // Sprites 0 and 1 style the button when spins remain, and 2 and 3 when none do.
            AnimBtnSpin.ChangeStyleBtn(ListSpriteBtnSpin[0], ListSpriteBtnSpin[1]);
        }
        else
        {
            // Clamps a negative count to 0 before showing it.
            GameSparksLoginManager.Instance.userinfo.total_spin = 0;
            TextTotalSpin.text = GameSparksLoginManager.Instance.userinfo.total_spin.ToString();
            AnimBtnSpin.ChangeStyleBtn(ListSpriteBtnSpin[2], ListSpriteBtnSpin[3]);
        }
    }
    void Reset()
    {
        if (TweenColorLine != null)
        {
            TweenColorLine.Kill();
            TweenColorLine = null;
        }
        // Hides every highlight and restores full alpha, since the blink tween can leave it partly
        // faded.
        for (int i = 0; i < ListLine.Count; i++)
        {
            ListImgLine[i].gameObject.SetActive(false);
            ListImgLine[i].color = new Color32(255, 255, 255, 255);
        }
    }
}
