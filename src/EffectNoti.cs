/*
 * Bobs a UI element forever: its anchored y tweens linearly to posTarget over 1 and back, in yoyo
 * loops.
 */
using DG.Tweening;
using UnityEngine;

public class EffectNoti : MonoBehaviour
{
    [SerializeField] private RectTransform rectTransform;
    [SerializeField] private float posTarget;

    void Start()
    {
        rectTransform.DOAnchorPosY( posTarget, 1).SetEase(Ease.Linear).SetLoops( -1, LoopType.Yoyo);
    }
}
