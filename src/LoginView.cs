/*
 * Login screen that logs the sign-up-begin funnel step when it opens. It wires four buttons:
 * device-ID sign-up, LoginWithFB login, and two that open the terms and policy pages outside the
 * app. Each login button asks the controller to log in and then logs its own funnel step.
 * Listeners are added in OnAddEvent and removed one-for-one in OnRemoveEvent.
 */
using DG.Tweening;
using Facebook.Unity;
using GameSparks.Api.Responses;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class LoginView : BaseView
{
    [SerializeField] private Button _termsButton;

    [SerializeField] private Button _policyButton;

    [SerializeField] private Button _loginFacebookButton;

    [SerializeField] private Button _signUpButton;

    protected override void OnInit()
    {
        base.OnInit();
        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_SIGN_UP_BEGIN);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _policyButton.onClick.AddListener(OnPolicyButtonHandler);
        _termsButton.onClick.AddListener(OnTermsButtonHandler);
        _signUpButton.onClick.AddListener(OnClickSignUpButtonHandler);
        _loginFacebookButton.onClick.AddListener(OnClickLoginButtonHandler);
    }

    /// <summary>
    /// Must remove exactly the handlers added in OnAddEvent, or a re-added view would run each
    /// click handler twice.
    /// </summary>
    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _policyButton.onClick.RemoveListener(OnPolicyButtonHandler);
        _termsButton.onClick.RemoveListener(OnTermsButtonHandler);
        _signUpButton.onClick.RemoveListener(OnClickSignUpButtonHandler);
        _loginFacebookButton.onClick.RemoveListener(OnClickLoginButtonHandler);
    }

    private void OnClickSignUpButtonHandler()
    {
        // Nothing waits on the login result, so the funnel step is logged as soon as the button is
        // pressed, whether or not login later succeeds.
        Controller.Instance.LoginWithDeviceID();
        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_LOGIN_SIGNUP_BTN);
    }

    private void OnClickLoginButtonHandler()
    {
        Controller.Instance.LoginWithFB();
        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_LOGIN_FACEBOOK_BTN);
    }

    private void OnTermsButtonHandler()
    {
        // Application.OpenURL hands the address to the platform, which opens it outside the app.
        Application.OpenURL("http://zalvevik.com/index.php/term-of-service/");
    }

    private void OnPolicyButtonHandler()
    {
        Application.OpenURL("http://zalvevik.com/index.php/policy/");
    }
}
