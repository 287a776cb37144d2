/*
 * Slides the top balance bar in or out vertically over a quarter second; Instance keeps the first
 * one created.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TopBalance : MonoBehaviour
{
    public static TopBalance Instance { get; private set; }
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    public void Active()
    {
        transform.DOLocalMoveY(890, 0.25f).SetEase(Ease.Linear);
    }
    public void onExit()
    {
        transform.DOLocalMoveY(1500, 0.25f).SetEase(Ease.Linear);
    }
}
