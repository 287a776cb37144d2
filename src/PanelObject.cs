/*
 * Base for animated panels: PanelManager calls LoadPanel after instantiating a panel and
 * UnLoadPanel to close it. Both play an optional sound, then pick an animation by type_load, and
 * the popup style reuses the default scale animation. Every unload animation ends by running the
 * caller's callback, destroying the panel's GameObject and unloading unused assets. Subclass Awake
 * overrides must call base.Awake, because the mode style moves root relative to the position saved
 * there.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameSparks.Api.Responses;
using System;

public abstract class PanelObject : MonoBehaviour
{
    public RectTransform root;
    public CanvasGroup canvasGroup;
    /// <summary>
    /// Dimming overlay, faded between COLOR_TRANSPARENT and COLOR_BLACK.
    /// </summary>
    public Image ImgBlackBg;
    public Type_Load type_load;

    private Vector3 pos_init; 
    /// <summary>
    /// Alpha 200 of 255 leaves the dim partly see-through.
    /// </summary>
    private Color32 COLOR_BLACK = new Color32(0, 0, 0, 200);
    private Color32 COLOR_TRANSPARENT = new Color32(0, 0, 0, 0);

    /// <summary>
    /// Duration in seconds of every tween here.
    /// </summary>
    private float effect_time = 0.15f;

    public virtual void Awake()
    {
        // Saved before any tween moves root; the mode-style unload brings root back to this
        // position.
        pos_init = root.anchoredPosition;
    }
       
    public void LoadPanel(Action OnComplete, bool is_sound)
    {
        if (is_sound)
        {
            Sounds.PlaySound(SoundAudio.Popup);
        }
        // A type_load outside these four cases runs no animation, and on unload it also leaves the
        // object in place.
        switch (type_load)
        {
            case Type_Load.Default:
                LoadDefault(OnComplete);
                break;
            case Type_Load.LoadFull_Style_1:
                LoadFull_Style_1(OnComplete);
                break;
            case Type_Load.LoadPopup_Style_1:
                LoadDefault(OnComplete);
                break;
            case Type_Load.LoadMode_Style_1:
                LoadMode_Style_1(OnComplete);
                break;
        }
    }

    public void UnLoadPanel(Action OnComplete, bool is_sound)
    {
        if (is_sound)
        {
            Sounds.PlaySound(SoundAudio.ExitPanel);
        }
        switch (type_load)
        {
            case Type_Load.Default:
                UnloadDefault(OnComplete);
                break;
            case Type_Load.LoadFull_Style_1:
                UnloadFull_Style_1(OnComplete);
                break;
            case Type_Load.LoadPopup_Style_1:
                UnloadDefault(OnComplete);
                break;
            case Type_Load.LoadMode_Style_1:
                UnLoadMode_Style_1(OnComplete);
                break;
        }
    }

    /// <summary>
    /// Fades overlay and content in while scaling root from zero to full size, and OutBack
    /// overshoots slightly before it settles. The callback is tied to the scale tween, the last of
    /// three tweens of equal length.
    /// </summary>
    private void LoadDefault(Action OnComplete)
    {
        ImgBlackBg.gameObject.SetActive(true);
        root.localScale = Vector3.zero;
        ImgBlackBg.color = COLOR_TRANSPARENT;
        canvasGroup.alpha = 0;
        ImgBlackBg.DOColor(COLOR_BLACK, effect_time);
        canvasGroup.DOFade(1, effect_time);
        root.DOScale(Vector3.one, effect_time).SetEase(Ease.OutBack).OnComplete(() => { if (OnComplete != null) { OnComplete(); OnComplete = null; } });
    }

    private void LoadFull_Style_1(Action OnComplete)
    {
        // The full-screen style has no dim: the overlay is hidden and only the alpha fades.
        ImgBlackBg.gameObject.SetActive(false);
        root.localScale = Vector3.one;
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1, effect_time).OnComplete(() => { if (OnComplete != null) { OnComplete(); OnComplete = null; } });
    }

    private void LoadMode_Style_1(Action OnComplete)
    {
        root.localScale = Vector3.one;
        ImgBlackBg.gameObject.SetActive(true);
        ImgBlackBg.DOColor(COLOR_BLACK, effect_time);
        // Slides root to a third of the saved y, made positive: a saved y of -600 ends at 200.
        root.DOAnchorPosY(Mathf.Abs(pos_init.y/3), effect_time).SetEase(Ease.Linear);
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1, effect_time).OnComplete(() => { if (OnComplete != null) { OnComplete(); OnComplete = null; } });
    }

    private void UnloadDefault(Action OnComplete)
    {
        // Starts from the fully shown state, so the reverse tweens have a known origin even if the
        // entry had not finished.
        root.localScale = Vector3.one;
        ImgBlackBg.color = COLOR_BLACK;   
        canvasGroup.alpha = 1;
        ImgBlackBg.DOColor(COLOR_TRANSPARENT, effect_time);
        canvasGroup.DOFade(0, effect_time);
        root.DOScale(Vector3.zero, effect_time).SetEase(Ease.InBack).OnComplete( () => { if(OnComplete != null)
                                                                                        {
                                                                                            OnComplete();
                                                                                            OnComplete = null;
                                                                                        }
                                                                                        // The callback runs first and then the panel is
                                                                                        // destroyed; PanelManager has already dropped it
                                                                                        // from its open list.
                                                                                        Destroy(this.gameObject);
                                                                                        Resources.UnloadUnusedAssets();
                                                                                        // A forced collection runs only on frames whose
                                                                                        // count is a multiple of 30, so most unloads skip
                                                                                        // it.
                                                                                        if (Time.frameCount % 30 == 0)
                                                                                        {
                                                                                            System.GC.Collect();
                                                                                        }
        });
    }

    private void UnloadFull_Style_1(Action OnComplete)
    {
        root.localScale = Vector3.one;
        canvasGroup.alpha = 1;
        // Only the alpha is animated; the callback, destroy and cleanup follow the same order as
        // the default unload.
        canvasGroup.DOFade(0, effect_time).OnComplete(() => { if (OnComplete != null)
                                                                      {
                                                                          OnComplete();
                                                                          OnComplete = null;
                                                                        }

                                                                        Destroy(this.gameObject);
                                                                        Resources.UnloadUnusedAssets();
                                                                        if (Time.frameCount % 30 == 0)
                                                                        {
                                                                            System.GC.Collect();
                                                                        }
        });
    }

    private void UnLoadMode_Style_1(Action OnComplete)
    {
        root.localScale = Vector3.one;
        ImgBlackBg.color = COLOR_BLACK;
        canvasGroup.alpha = 1;
        // Returns root to the y saved in Awake while it fades out.
        root.DOAnchorPosY(pos_init.y, effect_time).SetEase(Ease.Linear);
        ImgBlackBg.DOColor(COLOR_TRANSPARENT, effect_time);
        canvasGroup.DOFade(0, effect_time).OnComplete(() => { if (OnComplete != null)
                                                                      {
                                                                          OnComplete();
                                                                          OnComplete = null;
                                                                        }
                                                                        Destroy(this.gameObject);
                                                                        Resources.UnloadUnusedAssets();
                                                                        if (Time.frameCount % 30 == 0)
                                                                        {
                                                                            System.GC.Collect();
                                                                        }

        });
    }
}
