/*
 * Drives one falling-lane face icon that scrolls upward. SetType picks the icon sprite from the
 * cache by action, and SetFacePosition resets the icon and places it in a lane on the bottom line.
 * After StartMoving, Update moves it up each frame at the rate given to SetSpeed. Once it reaches
 * ACTIVE_LINE it becomes checkable, and only then does PickupFace take effect. Past TOP_LINE it
 * raises OnFaceFadeOut, fades out and deactivates its GameObject. StopMoving clears both flags, so
 * a pickup or a fade-out ends the icon's eligibility.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FaceSprite : MonoBehaviour
{
    /// <summary>
    /// Set in code by SetType and SetFacePosition rather than in the Inspector.
    /// </summary>
    [HideInInspector]
    public FaceAction type;
    [HideInInspector]
    public int index;

    /// <summary>
    /// Upward movement rate, multiplied by Time.deltaTime in Update; stays zero until SetSpeed is
    /// called, so the icon would not move.
    /// </summary>
    private float speed;


    public event FaceOut OnFaceFadeOut;

    //Image
    public SpriteCache cache;
    public Image iconImg, trailImg;

    /// <summary>
    /// Latched true in Update once the icon reaches ACTIVE_LINE, and cleared only by StopMoving;
    /// PickupFace requires it.
    /// </summary>
    public bool isCheckable;
    private bool isActive;

    /// <summary>
    /// Stores the type even for an action outside the six cases below, in which case the previous
    /// sprite stays shown.
    /// </summary>
    public void SetType(FaceAction _type)
    {
        type = _type;
        switch (type)
        {
            case FaceAction.UP:
                iconImg.sprite = cache.GetSprite("up");
                break;
            case FaceAction.DOWN:
                iconImg.sprite = cache.GetSprite("down");
                break;
            case FaceAction.LEFT:
                iconImg.sprite = cache.GetSprite("left");
                break;
            case FaceAction.RIGHT:
                iconImg.sprite = cache.GetSprite("right");
                break;
            case FaceAction.SMILE:
                iconImg.sprite = cache.GetSprite("smile");
                break;
            case FaceAction.OPEN_MOUTH:
                iconImg.sprite = cache.GetSprite("open_mouth");
                break;
        }
    }

    /// <summary>
    /// ResetState runs first because it clears the flags and parks the icon off-screen; the lane
    /// position set afterwards then overrides that parking spot.
    /// </summary>
    public void SetFacePosition(int _index, int pos)
    {
        index = _index;
        ResetState();
        transform.localPosition = new Vector3(Constant.SPRITE_POS[pos], Constant.DOWN_LINE, 0f);
    }

    /// <summary>
    /// Parks the icon 10000 units below the bottom line and restores full opacity, so an icon faded
    /// by an earlier pickup or fade-out is visible again when reused.
    /// </summary>
    public void ResetState()
    {
        StopMoving();
        iconImg.color = Color.white;
        trailImg.color = Color.white;
        transform.localPosition = new Vector3(Constant.SPRITE_POS[0], Constant.DOWN_LINE - 10000, 0f);
        transform.localScale = new Vector3(Constant.FACE_SPRITE_SCALE, Constant.FACE_SPRITE_SCALE);
    }

    public void StartMoving()
    {
        isActive = true;
    }

    public void StopMoving()
    {
        isActive = false;
        isCheckable = false;
    }

    private void Update()
    {
        if (isActive)
        {
            // Translate moves in the object's own space, while both line checks below read
            // localPosition.y.
            transform.Translate(Vector2.up * Time.deltaTime * speed);
            if (!isCheckable)
            {
                if (transform.localPosition.y >= Constant.ACTIVE_LINE)
                {
                    isCheckable = true;
                }
            }

            // FaceFadeOut calls StopMoving, which clears isActive, so this branch fires only once
            // per run.
            if (transform.localPosition.y > Constant.TOP_LINE)
            {
                FaceFadeOut();
            }
        }
    }

    /// <summary>
    /// Listeners are notified before the tweens start; the object is deactivated when the 0.5 s
    /// trail fade completes.
    /// </summary>
    public void FaceFadeOut()
    {
        if (OnFaceFadeOut != null)
        {
            OnFaceFadeOut.Invoke();
        }
        iconImg.DOFade(0, 0.75f);
        trailImg.DOFade(0, 0.5f).OnComplete(() => { gameObject.SetActive(false); });
        StopMoving();
    }

    public void SetSpeed(float s)
    {
        speed = s;
    }

    /// <summary>
    /// A press before the icon reaches ACTIVE_LINE, or after it has stopped, is ignored.
    /// </summary>
    public void PickupFace()
    {
        if (!isCheckable)
        {
            return;
        }

        StopMoving();
        transform.DOShakePosition(0.15f, 0.2f, 25, 180f, false, true);
        transform.DOScale(1.5f, 0.2f);
        iconImg.DOFade(0, 0.2f).SetDelay(0.15f);
        trailImg.DOFade(0, 0.1f).SetDelay(0.15f);
    }

    public delegate void FaceOut();
}
