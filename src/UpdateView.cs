/*
 * Multi-page profile-creation form for the current player. On init it fills the name, binds each
 * image picker to its slot, and counts an existing avatar link as the main avatar. Next checks
 * only the fields of the page currently shown before it advances. On the last page, or through
 * create or skip, UpdatePlayerInfo re-checks name, age and gender, adds a default main avatar if
 * none was picked, and sends the profile. Back on the first page and close both log out.
 */
using System.Security.Cryptography;
using Facebook.Unity;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using GameSparks.Core;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing.MiniJSON;
using UnityEngine.UI;

public class UpdateView : BaseView
{
    [SerializeField] private InputField displayName_txt;

    [SerializeField] private InputField ageField;

    [SerializeField] private Text age_txt;

    [SerializeField] private GenderSelectBox _gender;

    [SerializeField] private GenderSelectBox _genderFollow;

    [SerializeField] private Button create_btn;

    [SerializeField] private ImagePick[] _imagePicks;

    [SerializeField] private AvatarBox[] _avatars;

    [SerializeField] private Button _closeButton;

    [SerializeField] private GameObject _loading;

    [SerializeField] private SlideBox _slideBox;

    [SerializeField] private InputField _aboutText;

    [SerializeField] private Button _nextButton;

    [SerializeField] private Button _backButton;

    [SerializeField] private Button _skipButton;

    [SerializeField] private InterestingView _interestingView;

    private PlayerInfo _playerInfo;

    /// <summary>
    /// Becomes true once slot 0 has an image, from a stored link or a picked texture. It gates page
    /// 2 and the default-avatar fallback.
    /// </summary>
    private bool isUloadMainAvatar = false;

    protected override void OnInit()
    {
        base.OnInit();
        _playerInfo = PlayerManager.Instance.Player;
        displayName_txt.text = _playerInfo.displayName;

        for (int i = 0; i < _imagePicks.Length; i++)
        {
            // A separate method gives each lambda its own copy of index. A for loop shares one i
            // across iterations, so capturing i directly would make every picker report the final
            // value.
            AddIndexImagePick(i);
        }

        if (!string.IsNullOrEmpty(_playerInfo.avatarLink))
        {
            _avatars[0].UpdateData(_playerInfo.id,_playerInfo.avatarLink);
            isUloadMainAvatar = true;
        }

        _loading.SetActive(false);
        UpdateButtons();
    }

    private void AddIndexImagePick(int index)
    {
        _imagePicks[index].SelectImageHandler = tex => { OnSelectImageHandler(tex, index); };
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        create_btn.onClick.AddListener(OnClickCreateButtonHandler);
        _closeButton.onClick.AddListener(OnClickCloseButtonHandler);
        _nextButton.onClick.AddListener(OnClickNextButtonHandler);
        _skipButton.onClick.AddListener(OnSkipButtonHandler);
        _backButton.onClick.AddListener(OnBackButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        create_btn.onClick.RemoveListener(OnClickCreateButtonHandler);
        _closeButton.onClick.RemoveListener(OnClickCloseButtonHandler);
        _nextButton.onClick.RemoveListener(OnClickNextButtonHandler);
        _skipButton.onClick.RemoveListener(OnSkipButtonHandler);
        _backButton.onClick.RemoveListener(OnBackButtonHandler);
    }

    private void OnBackButtonHandler()
    {
        // On the first page Back leaves the form by logging out instead of moving back a page.
        if (_slideBox.IsFirstIndex)
        {
            Controller.Instance.Logout();
        }
        else
        {
            _slideBox.Prev();
            UpdateButtons();
        }
    }

    private void OnSkipButtonHandler()
    {
        // Skip submits with an empty about text, but UpdatePlayerInfo still enforces name, age and
        // gender.
        _aboutText.text = string.Empty;
        UpdatePlayerInfo();
    }

    private void OnClickNextButtonHandler()
    {
        // Each check tests the current page index, so only the shown page can block moving on: 0
        // gender, 1 name and age, 2 avatar, 3 about, 4 interests.
        if (_slideBox.CurrentPageIndex == 0)
        {
            if (_gender.Gender == -1 || _genderFollow.Gender == -1)
            {
                Extension.ShowAlert("Please choose gender.");
                return;
            }
        }
        
        if (_slideBox.CurrentPageIndex == 1)
        {
            if (displayName_txt.text.Length < Constant.MIN_NAME || displayName_txt.text.Length > Constant.MAX_NAME)
            {
                Extension.ShowAlert("Your username must be bettween 3 and 20 characters long.");
                return;
            }

            if (age_txt.text.Length == 0)
            {
                Extension.ShowAlert("Please enter your age.");
                return;
            }

            if (!string.IsNullOrEmpty(age_txt.text))
            {
                int age = int.Parse(age_txt.text);
                // The range is inclusive: an age equal to MIN_AGE or MAX_AGE passes.
                if (age < Config.MIN_AGE || age > Config.MAX_AGE)
                {
                    Debug.Log("Hmm something wrong with your age!");
                    Controller.Instance.ShowPopupErrorAge();
                    return;
                }
            }
            else return;
        }
        
        if (_slideBox.CurrentPageIndex == 2 && !isUloadMainAvatar)
        {
            Extension.ShowAlert("Please select the avatar.");
            return;
        }
        
        if (_slideBox.CurrentPageIndex == 3 && string.IsNullOrEmpty(_aboutText.text))
        {
            Extension.ShowAlert("Please input your about.");
            return;
        }

        if (_slideBox.CurrentPageIndex == 4 && _interestingView.GetIsInteresting().Count == 0)
        {
            Extension.ShowAlert("Please select your interesting.");
            return;
        }

        // Reached only after the current page passes its checks; the last page submits instead of
        // advancing.
        if (_slideBox.IsLastIndex)
        {
            UpdatePlayerInfo();
        }
        else
        {
            _slideBox.Next();
            UpdateButtons();
        }
    }

    private void OnClickCloseButtonHandler()
    {
        Controller.Instance.Logout();
    }

    private void UpdateButtons()
    {
        // The skip button is hidden on init and after every page change.
        _skipButton.gameObject.SetActive(false);
    }

    private void OnSelectImageHandler(Texture2D texture, int index)
    {
        // Shows the texture in the matching avatar box and registers it with the player manager
        // under slot = index.
        _avatars[index].UpdateData(texture);

        AvatarInfo avatarInfo = new AvatarInfo();
        avatarInfo.slot = index;
        avatarInfo.avatar = texture;

        PlayerManager.Instance.AddAvatarInfo(avatarInfo);
        if (index == 0)
        {
            isUloadMainAvatar = true;
        }
    }
    
    private void OnClickCreateButtonHandler()
    {
        UpdatePlayerInfo();
    }

    public void UpdatePlayerInfo()
    {
        if (displayName_txt.text.Length < Constant.MIN_NAME || displayName_txt.text.Length > Constant.MAX_NAME)
        {
            Extension.ShowAlert("Your username must be bettween 3 and 20 characters long.");
            return;
        }
        if (age_txt.text.Length == 0)
        {
            Debug.Log("Please enter your age!");
            Extension.ShowAlert("Please enter your age.");
            return;
        }
        int age = int.Parse(age_txt.text);
        if (age < Config.MIN_AGE || age > Config.MAX_AGE)
        {
            Debug.Log("Hmm something wrong with your age!");
            Controller.Instance.ShowPopupErrorAge();
            return;
        }
        string displayName = displayName_txt.text;

        if (_gender.Gender == -1 || _genderFollow.Gender == -1)
        {
            Debug.Log("Please choose gender!");
            Extension.ShowAlert("Please choose gender.");
            return;
        }

        // With no main avatar, the default texture goes through the same handler as a pick, so
        // slot 0 is registered and the flag is set.
        if (!isUloadMainAvatar)
        {
            OnSelectImageHandler(Controller.Instance.GetDefaultAvatar(), 0);
        }

        // The loading overlay is hidden again only on error; on success the scene changes instead.
        _loading.gameObject.SetActive(true);

        // On success the callback marks the player update complete and goes to the home scene. It
        // then logs the funnel step that matches the login type; other login types log nothing.
        PlayerManager.Instance.SetPlayerInfo(displayName, _gender.Gender, age,
            _aboutText.text, _genderFollow.Gender, _interestingView.GetIsInteresting(), (res) =>
            {
                if (!res.HasErrors)
                {
                    Debug.Log("On update player info complete!");
                    Model.Instance.UpdatePlayerComplete();
                    Controller.Instance.GotoHomeScene();

                    if (Model.Instance.LoginType == LoginType.FacebookLogin)
                    {
                        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_LOGIN_FACEBOOK_SUCCESS);
                    }
                    else if (Model.Instance.LoginType == LoginType.DeviceLogin)
                    {
                        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_LOGIN_SIGNUP_SUCCESS);
                    }
                }
                else
                {
                    _loading.gameObject.SetActive(false);
                }
            });
    }
}
