/*
 * Shows a popup that starts one of three solo games and logs an analytics event for each choice.
 * Listeners are attached in OnAddEvent and detached in OnRemoveEvent with the same method
 * references, so each hook must stay paired with its removal. A fourth button counts presses and,
 * from the fifth press on, opens the same scene as the nose dance button.
 */
using System.Collections;
using Zalvevik.Common.Popup;
using UnityEngine;
 using UnityEngine.UI;

public class GameCenterPopup:BasePopup
{
    /// <summary>
    /// Key under which Build stores the index; OnShow here passes the data to the base class
    /// without reading it.
    /// </summary>
    private const string INDEX_KEY = "IndexKey";

    [SerializeField] private Button btnFaceDraw;
    [SerializeField] private Button btnFaceDance;
    [SerializeField] private Button btnNoseDance;

    [SerializeField] private Button _seretButton;
    /// <summary>
    /// Counts presses for the whole life of this instance; nothing here resets it, so once it
    /// reaches 5 every further press also changes scene.
    /// </summary>
    private int _seretCount = 0;
    public static Hashtable Build(int index = 0)
    {
        Hashtable data = new Hashtable();
        data.Add(INDEX_KEY, index);
        return data;
    }

    public override string PopupName
    {
        get { return "GameCenter"; }
    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);
    }
    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        btnFaceDraw.onClick.AddListener(BtnFaceDraw_Click);
        btnFaceDance.onClick.AddListener(BtnFaceDance_Click);
        btnNoseDance.onClick.AddListener(OnClickNoseDanceButtonHandler);
        _seretButton.onClick.AddListener(OnSeretButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        btnFaceDraw.onClick.RemoveListener(BtnFaceDraw_Click);
        btnFaceDance.onClick.RemoveListener(BtnFaceDance_Click);
        btnNoseDance.onClick.RemoveListener(OnClickNoseDanceButtonHandler);
        _seretButton.onClick.RemoveListener(OnSeretButtonHandler);
    }

    private void OnSeretButtonHandler()
    {
        _seretCount++;
        if (_seretCount >= 5)
        {
            Controller.Instance.GotoNoseDanceScene();
        }
    }

    private void OnClickNoseDanceButtonHandler()
    {
        Controller.Instance.GotoNoseDanceScene();
        SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.BUTTON_SOLO_MODE_NOSEDANCE);
    }

    private void BtnFaceDraw_Click()
    {
        FaceDrawGame.Instance.PlayOffline();
        SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.BUTTON_SOLO_MODE_FACEDRAW);
        
    }

    private void BtnFaceDance_Click()
    {
        FacedanceGame.Instance.PlayOffline();
        SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.BUTTON_SOLO_MODE_FACEDANCE);
    }
}
