/*
 * Groups the score text and the experience slider image as one serializable set.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct UISingle
{
	public Text scoreTxt;
	public Image expSlider;
}
