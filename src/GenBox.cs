/*
 * Shows the player's gem count in a text label. The count is set from PlayerManager in OnInit and
 * refreshed through UpdateGenHandler while the view's events are registered.
 */
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class GenBox : BaseView
{
    [SerializeField] private Text _genText;
    protected override void OnInit()
    {
        base.OnInit();
        UpdateCoin(PlayerManager.Instance.Player.gem);
    }
    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        // Paired with the removal in OnRemoveEvent, so the manager stops calling this view once
        // its events are removed.
        PlayerManager.Instance.UpdateGenHandler.AddListener(OnUpdateGenHandler);
    }
    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        PlayerManager.Instance.UpdateGenHandler.RemoveListener(OnUpdateGenHandler);
    }
    private void OnUpdateGenHandler(int gen)
    {
        UpdateCoin(gen);
    }

    private void UpdateCoin(int gen)
    {
        _genText.text = gen.ToString();
    }
}
