/*
 * Shared serializable groups of UI text and trail colours, plus the enums used for device, quests,
 * heart status, mode, reward, load style and toggle state.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct LocalizeText
{
    public Text titleScoreTxt;
    public Text watchVideoTxt;
    public Text homeTxt;
    public Text retrySingleTxt;
    public Text retryMultiTxt;
    public Text titleVideoTxt;
    public Text returnScoreTxt;
    public Text shareVideoTxt;
    public Text saveVideoTxt;
}

[System.Serializable]
public struct ColorTrail
{
	public Color perfectColor;
	public Color exellentColor;
	public Color greatColor;
	public Color coolColor;
	public Color okColor;
}

/// <summary>
/// Has one value for each ColorTrail field, in the same order.
/// </summary>
public enum ColorCurrent
{
	perfectColor,
	exellentColor,
	greatColor,
	coolColor,
	okColor,
}

public enum EnumDeviceType
{
    DEVICE_IOS,
    DEVICE_ANDROID,
}

public enum ListTypeQuest
{
    QUEST_1_15K_ENDLESS_HEART,
    QUEST_2_FIRST_LOGIN_FB_COIN,
    QUEST_3_EVERYDAY_LOGIN_SPIN,
    QUEST_4_REWARD_VIDEO_SPIN,
    QUEST_5_COMBO_WIN_3_MUTI_SPIN,
    QUEST_6_ADD_FRIEND_SPIN,
    QUEST_7_CHAT_HEART,
    QUEST_8_BUY_FILLTER_HEART,
    QUEST_9_SHARE_VIDEO_SPIN
}

public	enum StatusHeart
{
    NotFull, Full
}

public enum CurrentMode
{
	Classic,
	Endless
}

public enum TypeReward
{
    Heart,
	Coin,
	Spin
}

public enum Type_Load
{
    Default,
    LoadFull_Style_1,
    LoadPopup_Style_1,
    LoadMode_Style_1
}

/// <summary>
/// AnimButton treats None as a push button and the two tick values as toggle states.
/// </summary>
public enum ToggleStatus
{
    None, TickTrue, TickFalse
}
