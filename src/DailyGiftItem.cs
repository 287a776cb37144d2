using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day of the daily gift popup. Days before the current one show as received; the current day
/// can be claimed while the server allows it. The data's id is the day number, 1-based like the
/// server's current_day and the "Day N" label.
/// </summary>
public class DailyGiftItem : MonoBehaviour
{
    /// <summary>
    /// Raised when the player claims this day; the listener claims it on the server and calls the
    /// given action on success, which marks the day received.
    /// </summary>
    public static event Action<Action> getDailyGiftClicked;

    public Text dayTxt;
    public Text valueTxt;

    [SerializeField] private Button _getButton;
    [SerializeField] private GameObject _receivedObject;
    [SerializeField] private GameObject _currentDayObject;

    private bool _canGet;

    private void Awake()
    {
        _getButton.onClick.AddListener(OnClickGetButtonHandler);
    }

    private void OnDestroy()
    {
        _getButton.onClick.RemoveListener(OnClickGetButtonHandler);
    }

    public void SetData(DailyGiftData data, int currentDay, bool canGet)
    {
        int day = data.id;
        _canGet = day == currentDay && canGet;
        _getButton.interactable = _canGet;
        _receivedObject.SetActive(day < currentDay || (day == currentDay && !canGet));
        _currentDayObject.SetActive(day == currentDay);
    }

    private void OnClickGetButtonHandler()
    {
        if (!_canGet || getDailyGiftClicked == null)
        {
            return;
        }

        getDailyGiftClicked(() =>
        {
            _canGet = false;
            _getButton.interactable = false;
            _receivedObject.SetActive(true);
        });
    }
}
