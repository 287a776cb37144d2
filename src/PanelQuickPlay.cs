  /*
   * Runs the quick-match search screen. OnEnable resets the search state, makes sure the top bar
   * is shown and logs a first-visit or repeat event. The match button starts a looping ripple of
   * circles, sets a 60-second timeout value and sends a GameSparks FindMatch event. OnDisable
   * stops the ripple and sends a cancel event. CoroutineEffect holds the running loop so
   * StopEffect can halt it.
   */
  using GameSparks.Api.Requests;
  using DG.Tweening;

  using UnityEngine;
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine.UI;
  using Firebase.Analytics;
  using System;

  public class PanelQuickPlay : MonoBehaviour
  {
    #region MEMBER VARIABLE
    public CanvasGroup CanvasGroupQuickPlay;

    public List<Image> ListImgCircle;

    private Coroutine CoroutineEffect;
    public int SecondTimeOut;
    public bool isFindQuick = false;
    public Text TextTimeOut;
    public Button BtnQuickMatch;

    /// <summary>
    /// Each circle grows from zero to 2.5x while fading to transparent white over TIME_SCALE
    /// seconds (1.5 s).
    /// </summary>
    private Vector3 VectorScaleCircleLast = new Vector3(2.5f, 2.5f, 2.5f);
    private Vector3 VectorScaleCircleFirst = Vector3.zero;

    private Color32 COLOR_DARK = new Color32(255, 255, 255, 0);
    private float TIME_SCALE = 1.5f;
    #endregion


    #region METHOD UNITY

    void OnEnable()
    {
      isFindQuick = false;
      BtnQuickMatch.interactable = true;

      if(!OnlineManager.Instance.TopBarManager.gameObject.activeInHierarchy)
      {
        OnlineManager.Instance.TopBarManager.TurnOnPanel();
      }

      TextTimeOut.gameObject.SetActive(false);
      // A count of zero marks the player's first entry into quick play.
      if (SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.playQuickPlayCount == 0)
      {
       FirebaseAnalytics.LogEvent("PVP_QUICK_ENTER_FIRST");
      }
      else
      {
        FirebaseAnalytics.LogEvent("PVP_QUICK_ENTER_AGAIN");
      }
      
    }

    void OnDisable()
    {
      StopEffect();
      isFindQuick = false;
      // The cancel is sent on every disable, even if no search started, and its reply is ignored.
      new LogEventRequest_CancelFindMatchEvent().Send((res) =>
      {
      });
    }
    #endregion


    #region VARIABLE

    /// <summary>
    /// Places each circle in turn at a random spot, resets it to zero scale and opaque white,
    /// tweens it, then waits 0.5–0.75 s. Integer Random.Range leaves out the maximum, so x falls in
    /// −450..449 and y in −375..374. With four circles, one pass takes about 2–3 s.
    /// </summary>
    IEnumerator Effect()
    {
      for (int i = 0; i < ListImgCircle.Count; i++)
      {
        float valueX = UnityEngine.Random.Range(-450, 450);
        float valueY = UnityEngine.Random.Range(-375, 375);
        ListImgCircle[i].transform.localPosition = new Vector3(valueX, valueY, 0.0f);
        ListImgCircle[i].transform.localScale = VectorScaleCircleFirst;
        ListImgCircle[i].color = Color.white;

        ListImgCircle[i].transform.DOScale(VectorScaleCircleLast, TIME_SCALE).SetEase(Ease.Linear);
        ListImgCircle[i].DOColor(COLOR_DARK, TIME_SCALE);
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 0.75f));
      }

      // Starting a new pass and storing it keeps the ripple running until StopEffect.
      CoroutineEffect = StartCoroutine(Effect());
    }

    private void RunEffect()
    {
      CoroutineEffect = StartCoroutine(Effect());
    }

    private void StopEffect()
    {
      // Does nothing if no ripple is running, so OnDisable can call it before any search.
      if (CoroutineEffect != null)
      {
        StopCoroutine(CoroutineEffect);
        CoroutineEffect = null;
        for (int i = 0; i < ListImgCircle.Count; i++)
        {
          ListImgCircle[i].transform.DOKill();
          DOTween.Kill(ListImgCircle[i].color);
        }
      }
    }

    public void BtnEnableQuickMatch_Click()
    {
      RunEffect();
      // Reset to 60 each time a search starts.
      SecondTimeOut = 60;
      isFindQuick = true;
      BtnQuickMatch.interactable = false;
      TextTimeOut.gameObject.SetActive(true);
      LogEventRequest_FindMatchEvent request = new LogEventRequest_FindMatchEvent();
      request.Send((res) =>
      {
        // Transport errors and script-reported errors are only logged; the button stays locked and
        // the ripple keeps running.
        if (res.HasErrors)
        {
         Debug.LogError("FindMatch Error: " + res.Errors.JSON);
        }
        else if (res.ScriptData != null && res.ScriptData.ContainsKey("error"))
        {
          Debug.LogError("FindMatch Error: " + res.ScriptData.GetString("error"));
        }
        else
        {
          Debug.Log("Finding Match " + res.JSONString);
        }
      });

      // A per-user PlayerPrefs key marks the first search; its value of 0 only records that the
      // key exists.
      if(!PlayerPrefs.HasKey(SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userID + "lockQuickPlay"))
      {
        PlayerPrefs.SetInt(SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userID + "lockQuickPlay", 0);
        FirebaseAnalytics.LogEvent("PVP_QUICK_SEARCH_FIRST");
      }
      else
      {
        FirebaseAnalytics.LogEvent("PVP_QUICK_SEARCH_AGAIN");
      }
    }
    #endregion

    #region METHOD
    /// <summary>
    /// Same fade pattern as the login panel: one-second fade in, input enabled at the end, then
    /// onDone.
    /// </summary>
    public void TurnOnPanel(Action onDone = null)
    {
      CanvasGroupQuickPlay.gameObject.SetActive(true);
      CanvasGroupQuickPlay.alpha = 0.0f;
      CanvasGroupQuickPlay.interactable = false;

      CanvasGroupQuickPlay.DOFade(1.0f, 1.0f).OnComplete(() =>
      {
        CanvasGroupQuickPlay.interactable = true;
        CanvasGroupQuickPlay.gameObject.SetActive(true);

        if (onDone != null)
        {
          onDone();
          onDone = null;
        }
      });
    }

    public void TurnOffPanel(Action onDone = null)
    {
      CanvasGroupQuickPlay.gameObject.SetActive(true);
      CanvasGroupQuickPlay.alpha = 1.0f;
      CanvasGroupQuickPlay.interactable = false;

      CanvasGroupQuickPlay.DOFade(0.0f, 0.25f).OnComplete(() =>
      {
        CanvasGroupQuickPlay.interactable = false;
        CanvasGroupQuickPlay.gameObject.SetActive(false);

        if (onDone != null)
        {
          onDone();
          onDone = null;
        }
      });
    }
    #endregion
  }
