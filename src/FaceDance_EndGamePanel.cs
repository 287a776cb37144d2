/*
 * Shows the end-of-game score and song title, and routes its three buttons to the home scene, a
 * fresh FaceDance load or the share popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaceDance_EndGamePanel : BaseView
{
    [SerializeField] private Button  _closeButton;
    [SerializeField] private Button  _replayButton;
    [SerializeField] private Button  _shareButton;
    [SerializeField] private Text _scoreText;
    [SerializeField] private Text _musicText;


    /// <summary>
    /// Listeners are added and removed in matching pairs through the BaseView hooks, so a click
    /// runs its handler once.
    /// </summary>
    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _closeButton.onClick.AddListener(OnClickCloseButtonHandler);
        _replayButton.onClick.AddListener(OnClickReplayButtonHandler);
        _shareButton.onClick.AddListener(OnClickShareButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _closeButton.onClick.RemoveListener(OnClickCloseButtonHandler);
        _replayButton.onClick.RemoveListener(OnClickReplayButtonHandler);
        _shareButton.onClick.RemoveListener(OnClickShareButtonHandler);
    }

    /// <summary>
    /// Underscores in the song name become spaces, so "Happy_Day" shows as "Happy Day"; a null name
    /// throws here.
    /// </summary>
    public void Show(int score, string nameSong)
    {
        gameObject.SetActive(true);
        _scoreText.text = score.ToString();
        _musicText.text = nameSong.Replace("_", " ");
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void OnClickCloseButtonHandler()
    {
        Controller.Instance.GotoHomeScene();
    }

    private void OnClickReplayButtonHandler()
    {
        SceneLoader.LoadInstantly("FaceDance");
    }

    private void OnClickShareButtonHandler()
    {
        VideoLocalManager.Instance.CallShowPopup();
    }
}
