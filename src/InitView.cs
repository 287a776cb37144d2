/*
 * Startup screen that shows loading progress, starts the server connection and waits for the
 * server to report ready. On ready it sends the user either to the welcome flow or into the app.
 * Meanwhile a repeating timer shows a weak-connection notice whenever no popup is already open,
 * and the notice's callback reconnects and re-arms the timer.
 */
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;

public class InitView : BaseView
{
    /// <summary>
    /// Seconds used both for the full loading-bar tween and for the delay between
    /// connection-warning checks.
    /// </summary>
    private const float TIME = 15f;

    [SerializeField] private LoadingBar _loadingBar;

    protected override void OnInit()
    {
        base.OnInit();
        ShowMessageError();
        // Local value that the tween drives from 0 to 1 through the getter and setter lambdas;
        // OnUpdate pushes it to the bar each tick.
        var percent = 0f;

        DOTween.To(() => percent, x => percent = x, 1, TIME).OnUpdate(() =>
        {
            _loadingBar.UpdateData(percent);
        });

        GameSparkController.Instance.GameSparksInit();
    }

    private void ShowMessageError()
    {
        // Re-schedules itself after every pass, so the check repeats every TIME seconds while the
        // view lives. If a popup is already open, it does not stack another notice and only waits
        // again.
        GameUtils.RunDelay(this, () =>
        {
            if (!Zalvevik.Common.Popup.PopupManager.Instance.HasActivePopup)
            {
                Extension.Message("Notice", "Weak Internet Connection", () =>
                {
                    GameSparkController.Instance.NewConnect();
                    ShowMessageError();
                });
            }
            else
            {
                ShowMessageError();
            }
        }, TIME);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        GameSparkController.Instance.ServerReadyHandler.AddListener(OnServerReadyHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        GameSparkController.Instance.ServerReadyHandler.RemoveListener(OnServerReadyHandler);
    }

    private void OnServerReadyHandler()
    {
        ProcessInit();
    }
    
    private void ProcessInit()
    {
        // Either the tutorial flag or a missing permission routes to welcome; the app starts only
        // when the tutorial flag is false and permission is allowed.
        if (Model.Instance.Tutorial || !PermissionManager.Instance.IsAllow)
        {
            Controller.Instance.GotoWelcome();
        }
        else
        {
            Controller.Instance.StartApp();
        }
    }
}
