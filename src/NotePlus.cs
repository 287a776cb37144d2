/*
 * Shows a signed number from Value in txt when PlusNote is called, and destroys its GameObject on
 * AutoDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class NotePlus : MonoBehaviour
{
    public Animator animator;
    public Text txt;
    private int _value;
    public int Value
    {
        get { return _value; }
        set
        {
            _value = value;
        }
    }

    public void PlusNote()
    {
        // Positive values show green with a plus sign. Zero and negatives show amber with a minus
        // sign, so 0 reads as "-0".
        if (_value > 0)
        {
            txt.color = new Color(0.117f, 0.9f, 0.117f);
            txt.text = "+" + _value.ToString();
        }
        else
        {
            txt.color = new Color(0.9f, 0.686f, 0.118f);
            // The cast to long keeps Math.Abs from overflowing on int.MinValue.
            txt.text = "-" + Math.Abs((long)_value).ToString();
        }
    }

    public void AutoDestroy()
    {
        Destroy(this.gameObject);
    }
}
