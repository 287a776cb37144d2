using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "log in with Facebook" screen of the rhythm game. CountPushLoginBtn stays -1 until the
/// login button is tapped, then counts the taps from 0.
/// </summary>
public class LoginFacebookScreen : SingletonMono<LoginFacebookScreen>
{
    public Button loginBtn;
    public int CountPushLoginBtn = -1;

    private void Start()
    {
        loginBtn.onClick.AddListener(OnLoginClick);
    }

    private void OnLoginClick()
    {
        CountPushLoginBtn++;
        SingletonPersistent<GameSparksLoginManager>.Instance.CallFBLogin();
    }
}
