/*
 * Drives the app's top and bottom menu bars. InitScene uses SceneLoader.CurrentScene to choose
 * which top bar is visible and which bottom button is highlighted. Each bottom button carries two
 * listeners: one from BottomBarMenu that swaps icon sprites, and one from MenuBarController that
 * navigates through Controller. The search field passes each change to the static
 * TopBarSearch.OnActionKeySearch, and TopBarMenu.OnActionGetCurrentContactUser stores a contact on
 * the top bar. Listener setup in OnAddEvent and teardown in OnRemoveEvent mirror each other.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class ButtonStatus
{
    [SerializeField] private Button button;
    [SerializeField] private Image icon;
    [SerializeField] private Sprite active;
    [SerializeField] private Sprite dissable;

    public void Active()
    {
        icon.sprite = active;
    }

    public void Dissable()
    {
        icon.sprite = dissable;
    }

    public void AddListener(UnityEngine.Events.UnityAction listener)
    {
        button.onClick.AddListener(listener);
    }

    public void RemoveListener(UnityEngine.Events.UnityAction listener)
    {
        button.onClick.RemoveListener(listener);
    }
}

[System.Serializable]
public class BottomBarMenu
{
    public ButtonStatus btnHome;
    public ButtonStatus btnDiscover;
    public ButtonStatus btnNotification;
    public GameObject gameObjectActive;

    /// <summary>
    /// Called before MenuBarController adds its navigation listeners to the same buttons, so on a
    /// click the icon swap is registered ahead of the scene change.
    /// </summary>
    public void RegisterListener()
    {
        btnHome.AddListener(HomeActive);
        btnDiscover.AddListener(DiscoverActive);
        btnNotification.AddListener(NotificationActive);
    }

    public void RemoveListener()
    {
        btnHome.RemoveListener(HomeActive);
        btnDiscover.RemoveListener(DiscoverActive);
        btnNotification.RemoveListener(NotificationActive);
    }

    private void HomeActive()
    {
        HandleActiveButton(btnHome);
    }

    private void DiscoverActive()
    {
        HandleActiveButton(btnDiscover);
    }

    private void NotificationActive()
    {
        HandleActiveButton(btnNotification);
    }

    /// <summary>
    /// Disables all three icons and then activates the chosen one, so exactly one shows as
    /// selected; for example, tapping Discover after Home leaves only Discover active.
    /// </summary>
    private void HandleActiveButton(ButtonStatus button)
    {
        btnHome.Dissable();
        btnDiscover.Dissable();
        btnNotification.Dissable();
        button.Active();
    }
}

[System.Serializable]
public class TopBarMenu
{
    public Button btnAvatar;
    public Button btnFilter;
    public GameObject gameObjectActive;
    public ContactData contactData;

    /// <summary>
    /// Starts as an empty delegate so it can be invoked when nothing has subscribed.
    /// </summary>
    public static System.Action<ContactData> OnActionGetCurrentContactUser = delegate { };
}

[System.Serializable]
public class TopBarSearch
{
    public Button btnAvatar;
    public Button btnAdd;
    public GameObject gameObjectActive;
    public InputField inputField;
    public static System.Action<string> OnActionKeySearch = delegate { };
}

public class MenuBarController : BaseView
{

    [SerializeField] private BottomBarMenu bottomBarMenu;
    [SerializeField] private TopBarMenu topBarMenu;
    [SerializeField] private TopBarSearch topBarSearch;

    protected override void OnInit()
    {
        base.OnInit();
        InitScene();
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        bottomBarMenu.RegisterListener();
        bottomBarMenu.btnHome.AddListener(BtnHome_Click);
        bottomBarMenu.btnDiscover.AddListener(BtnDiscover_Click);
        bottomBarMenu.btnNotification.AddListener(BtnNotification_Click);
        topBarMenu.btnAvatar.onClick.AddListener(BtnAvatar_Click);
        topBarMenu.btnFilter.onClick.AddListener(BtnFilter_Click);
        topBarSearch.inputField.onValueChanged.AddListener(HandleOnValueChanged);
        TopBarMenu.OnActionGetCurrentContactUser += HandleGetContact;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        bottomBarMenu.RemoveListener();
        bottomBarMenu.btnHome.RemoveListener(BtnHome_Click);
        bottomBarMenu.btnDiscover.RemoveListener(BtnDiscover_Click);
        bottomBarMenu.btnNotification.RemoveListener(BtnNotification_Click);

        topBarMenu.btnAvatar.onClick.RemoveListener(BtnAvatar_Click);
        topBarMenu.btnFilter.onClick.RemoveListener(BtnFilter_Click);
        topBarSearch.inputField.onValueChanged.RemoveListener(HandleOnValueChanged);
        TopBarMenu.OnActionGetCurrentContactUser -= HandleGetContact;
    }

    private void HandleOnValueChanged(string valueChanged)
    {
        // Invoked without a null check, relying on the empty default delegate. It fires on every
        // edit to the field, not only on submit.
        TopBarSearch.OnActionKeySearch(valueChanged);
    }

    private void HandleGetContact(ContactData contactData)
    {
        topBarMenu.contactData = contactData;
    }

    #region BottomBarMenu
    private void BtnHome_Click()
    {
        Controller.Instance.GotoHomeScene();
    }

    private void BtnDiscover_Click()
    {
        Controller.Instance.GotoDiscover();
    }

    private void BtnNotification_Click()
    {
        Controller.Instance.GotoNotification();
    }
    #endregion
    #region TopBarMenu
    private void BtnFilter_Click()
    {
        // The search settings popup is not opened while the Discover scene is current.
        if (SceneLoader.CurrentScene == "Discover")
        {
            return;
        }
        Zalvevik.Common.Popup.PopupManager.Instance.ShowPopup("SearchSetting");
    }
    private void BtnAvatar_Click()
    {

    }

    #endregion

    /// <summary>
    /// Runs from OnInit. For each known scene, one bottom button is marked active and one of the
    /// two top bars is shown. FindMatch reuses the Home layout, Notification swaps in the search
    /// bar, and any other scene name leaves the serialized state unchanged. No icon is disabled
    /// here, so the other buttons keep the sprites they were set up with.
    /// </summary>
    void InitScene()
    {
        if (SceneLoader.CurrentScene == "Home")
        {
            bottomBarMenu.btnHome.Active();
            topBarSearch.gameObjectActive.SetActive(false);
            topBarMenu.gameObjectActive.SetActive(true);
        }
        else if (SceneLoader.CurrentScene == "Discover")
        {
            bottomBarMenu.btnDiscover.Active();
            topBarSearch.gameObjectActive.SetActive(false);
            topBarMenu.gameObjectActive.SetActive(true);
        }
        else if (SceneLoader.CurrentScene == "Notification")
        {
            bottomBarMenu.btnNotification.Active();
            topBarSearch.gameObjectActive.SetActive(true);
            topBarMenu.gameObjectActive.SetActive(false);
        }
        else if (SceneLoader.CurrentScene == "FindMatch")
        {
            bottomBarMenu.btnHome.Active();
            topBarSearch.gameObjectActive.SetActive(false);
            topBarMenu.gameObjectActive.SetActive(true);
        }
    }
}
