/*
 * Shows a countdown label. The stored value drops by 1000 roughly once per second of Time.time and
 * is then redrawn; SetData replaces the value and redraws at once.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ExpireChatBox : BaseView
{
    [SerializeField] Text _time;
    float _oldTime;
    [SerializeField] string format = "Expire chat: ";
    long _timeData = 21800000;

    public void SetData(long time)
    {
        _timeData = time;
        UpdateTime();
    }

    void UpdateTime()
    {
        if (_time != null)
        {
            _time.text = format + DateTimeHelper.ConvertTimeToString(_timeData);
        }
    }

    private void Update()
    {
        // Ticks on elapsed time rather than per frame, so a long frame still subtracts only 1000.
        if (Time.time - _oldTime >= 1)
        {
            _oldTime = Time.time;
            CountTime();
            UpdateTime();
        }
    }

    void CountTime()
    {
        _timeData -= 1000;
    }
}
