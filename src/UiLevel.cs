/*
 * Bundles the tap button, score, level and experience texts, star animator, fill image and reward
 * objects for the level view.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct UILevel{
	public Button tapBtn;
    public Text scoreTxt;
	public Text levelTxt;
    public Text expCurrentTxt;
	public Animator starAnimator;
    public Image imageFill;
    public GameObject coinReward;
    public GameObject expReward;
    public GameObject spinReward;
}
