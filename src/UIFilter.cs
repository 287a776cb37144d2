/*
 * Groups the back, play and ready button objects for inspector assignment.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct UIFilter{
    public GameObject backBtn;
    public GameObject playBtn;
	public GameObject readyBtn;
}
