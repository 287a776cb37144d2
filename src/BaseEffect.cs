using DG.Tweening;
using UnityEngine;

/// <summary>
/// Slides a panel in from below its resting place when shown and back out when hidden (the
/// filter panel on Home).
/// </summary>
public class BaseEffect : MonoBehaviour
{
    [SerializeField] private Vector3 _hiddenOffset = new Vector3(0f, -600f, 0f);
    [SerializeField] private float _time = 0.3f;

    private Vector3 _restLocalPosition;
    private bool _hasRestPosition;

    public void ShowEffect()
    {
        KeepRestPosition();
        transform.DOKill();
        gameObject.SetActive(true);
        transform.localPosition = _restLocalPosition + _hiddenOffset;
        transform.DOLocalMove(_restLocalPosition, _time);
    }

    /// <summary>
    /// immediately skips the slide.
    /// </summary>
    public void HideEffect(bool immediately)
    {
        KeepRestPosition();
        transform.DOKill();
        if (immediately || !gameObject.activeInHierarchy)
        {
            transform.localPosition = _restLocalPosition;
            gameObject.SetActive(false);
            return;
        }

        transform.DOLocalMove(_restLocalPosition + _hiddenOffset, _time).OnComplete(() =>
        {
            transform.localPosition = _restLocalPosition;
            gameObject.SetActive(false);
        });
    }

    private void KeepRestPosition()
    {
        if (!_hasRestPosition)
        {
            _restLocalPosition = transform.localPosition;
            _hasRestPosition = true;
        }
    }

    private void OnDestroy()
    {
        transform.DOKill();
    }
}
