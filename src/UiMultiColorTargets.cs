/*
 * Declares UiMulti, a different type from UIMulti, which holds one hashtag text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public struct UiMulti
{
    public Text hashtagTxt;
}
