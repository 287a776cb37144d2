/*
 * Wraps one labelled toggle so the interest list can set its label and state and read whether it
 * is checked.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterestingToggle : BaseView
{
    [SerializeField] private Toggle toggle;
    [SerializeField] private Text nameTxt;
    public void SetData(string name, bool isOn = false)
    {
        toggle.isOn = isOn;
        nameTxt.text = name;
    }

    public void SetInterestingToggle()
    {
        toggle.isOn = true;
    }

    public bool CheckIsOn()
    {
        return toggle.isOn;
    }
}
