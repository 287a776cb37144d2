/*
 * Welcome screen that runs the permission check, starts the app and records the welcome funnel
 * step.
 */
using DG.Tweening;
using Zalvevik.Common.Popup;
using System;
using UnityEngine;

public class WelcomeView : BaseView
{
    public WelcomeView() { }
    protected override void OnInit()
    {
        base.OnInit();
        if (Model.Instance.Tutorial)
            ProccessPermission();
        else
            ProccessPermission();

        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_WELCOME, 0, false);
    }

    void ProccessPermission()
    {
        // Without permission, shows the popup, whose callback starts the app after a 0.5 second
        // delay. With permission, the app starts at once.
        if(!PermissionManager.Instance.IsAllow)
        {
            Action action = () =>
            {
                GameUtils.RunDelay(this, () =>
                {
                    Controller.Instance.StartApp();
                }, 0.5f);
            };
            PopupManager.Instance.ShowPopup("Permission", action, 0f);
            return;
        }

        Controller.Instance.StartApp();
    }

    static Action sl;
}
