/*
 * Gives a UI button a pressed look by sliding its target graphic down and back with short DOTween
 * moves, and can also act as a toggle that shows or hides a tick image. Awake records the
 * graphic's resting local Y and a lowered Y pos_move units below it. The pointer handlers choose
 * by ToggleStatus: None presses down and releases up, while TickFalse and TickTrue flip to the
 * other state on pointer down only. Both handlers then invoke the public callbacks.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AnimButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private float posInit;
    private float posEffect;

    public Button btn;
    public ToggleStatus ToggleStatus;

    public Image ImgTick;

    public Image ImgBtn;
    public Image ImgBgBtn;

    /// <summary>
    /// Starts as an empty delegate, so the handlers can invoke it when nothing has subscribed.
    /// </summary>
    public System.Action OnActionPointerDown = delegate
    {
    };

    public System.Action OnActionPointerUp = delegate
    {
    };

    public float pos_move = 15f;

    public void Awake ()
    {
        if (btn == null)
        {
            btn = GetComponent<Button> ();
        }
        this.posInit = btn.targetGraphic.transform.localPosition.y;
        // With a resting Y of 0 and the default pos_move of 15, the pressed Y is -15.
        this.posEffect = this.posInit - pos_move;
    }

    public void OnPointerDown (PointerEventData eventData)
    {
        if (ToggleStatus == ToggleStatus.TickFalse)
        {
            TickTrue ();
        }
        else if (ToggleStatus == ToggleStatus.TickTrue)
        {
            TickFalse ();
        }
        else if (ToggleStatus == ToggleStatus.None)
        {
            MoveDown ();
        }


        if (this.OnActionPointerDown != null)
        {
            this.OnActionPointerDown ();
        }
    }

    public void OnPointerUp (PointerEventData eventData)
    {
        if (ToggleStatus == ToggleStatus.None)
        {
            MoveUp ();
        }

        if (this.OnActionPointerUp != null)
        {
            this.OnActionPointerUp ();
        }
    }

    public void MoveUp ()
    {
        // MoveUp and MoveDown do nothing on a non-interactable button, but TickTrue and TickFalse
        // move the graphic regardless.
        if (btn.interactable == false) return;

        this.btn.targetGraphic.transform.DOLocalMoveY (this.posInit, 0.1f);
    }

    public void MoveDown ()
    {
        if (btn.interactable == false) return;
        this.btn.targetGraphic.transform.DOLocalMoveY (this.posEffect, 0.1f);

    }

    public void TickTrue ()
    {
        this.btn.targetGraphic.transform.DOLocalMoveY (this.posEffect, 0.1f);
        this.ToggleStatus = ToggleStatus.TickTrue;
        ImgTick.gameObject.SetActive (true);
    }

    public void TickFalse ()
    {
        this.btn.targetGraphic.transform.DOLocalMoveY (this.posInit, 0.1f);
        this.ToggleStatus = ToggleStatus.TickFalse;
        ImgTick.gameObject.SetActive (false);
    }

    public void ChangeStyleBtn(Sprite img , Sprite img_bg)
    {
        ImgBtn.sprite = img;
        ImgBgBtn.sprite = img_bg;
    }
}
