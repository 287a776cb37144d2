/*
 * String keys under which settings and progress are saved; CheckDaysSonDoong, for one, passes
 * SON_DOONG to DataManager.SetString and GetString. Saved data is found by each string value, not
 * by the field name, and many values differ from their names. Changing a value therefore loses
 * whatever was stored under the old one. The fields are static but not readonly.
 */
using UnityEngine;

public static class SaveTag
{
	public static string LastDaySendMail = "LastDaySendMail";
	public static string SendMailCount = "SendMailCount";
	public static string InviteFriends = "InviteFriends";

	public static string SongSelected = "SongSelected";
	public static string PlayerNumStar = "PlayerNumStar";

	public static string CountRecordVideo = "CountRecordVideo";
	public static string LastDayPlayed = "LasyDayPlayed";
	public static string isBuyRemoveAds = "isBuyRemoveAds";
	public static string BG_Type = "BGType";

	/// <summary>
	/// None of these values starts another, so appending text to any two of them never yields the
	/// same key.
	/// </summary>
	public static string SONG_BESTSCORE = "SBS_";
	public static string SONG_RANK = "SR_";
	public static string SONG_FAVORITE = "SF_";
	public static string SONG_NAME = "SN_";
	public static string SONG_ARTIST = "SA_";
	public static string SONG_DURATION = "SD_";

	public static string Vibrate = "Vibrate";
	public static string Sound = "Sound";

	public static string CountRateAppear = "CountRateAppear";
	public static string CountRateMax = "CountRateMax";

	public static string isVote45Stars = "isVote45Stars";

	public static string FilterId = "FilterId";
	public static string FilterId2 = "FilterId2";
	public static string FilterId3 = "FilterId3";
	public static string FilterBackground = "FilterBackground";

	public static string UnlockFilterModels = "UnlockFilterModels";

	public static string SHOW_REQUEST_CAMERA = "ShowRequestCamera";
	public static string SHOW_REQUEST_STORAGE = "ShowRequestStorage";

	/// <summary>
	/// Values differ from names: IS_FIRST_LAUNCH is stored as "FirstTimeLaunch" and
	/// IS_FIRST_LAUNCH_REWARD as "FirstInstall".
	/// </summary>
	public static string IS_FIRST_LAUNCH = "FirstTimeLaunch";
	public static string IS_FIRST_LAUNCH_REWARD = "FirstInstall";

	public static string IS_CONVERTED = "convert_old_code";

	public static string FIRST_SONDOONG = "first_sondoong";

	public static string BUY_EVENT_HALLOWEEN_2017 = "BuyEventHalloween2017";

	public static string LastTimeEventHalloween2017 = "LastTimeEventHalloween2017";

	/// <summary>
	/// CheckDaysSonDoong writes a timestamp under this key and parses it back with invariant
	/// culture.
	/// </summary>
	public static string SON_DOONG = "SonDoong";

	public static string BUY_EVENT_PREMIUM = "BuyEventPremium";

	public static string UNLOCK_ALL = "unlockall";

	public static string TimeStartGame = "TimeStartGame";

	public static string ListQuestComplete = "ListQuestComplete";

	public static string QuestNew = "QuestNew";

	public static string QuestEnd = "QuestEnd";

	/// <summary>
	/// These three values are upper case while their neighbours are not; the exact casing is the
	/// stored key.
	/// </summary>
	public static string QuestComplete = "QUESTCOMPLETE";
	public static string CurrentQuestID = "CURRENTQUESTID";
	public static string RandomQuest = "RANDOMQUEST";

	public static string COIN_NUM = "coin_number";
	public static string UNLOCK_NUM = "unlock_number";
	public static string MODEL_UNLOCK = "model_unlock";
	public static string SONG_UNLOCK = "song_unlock";
	public static string LAST_REWARD_CODE = "last_reward_code";
	public static string X2_TIME = "x2_time";

	/// <summary>
	/// The stored value follows its own naming, unrelated to the field name.
	/// </summary>
	public static string SKIP_TUT = "kTutorialSkipPushed"; 
	public static string GAME_TIMEOUT = "game_timeout";


	/// <summary>
	/// Win, draw and loss counts each have a Quickplay key and a plain key.
	/// </summary>
	public static string winQuickplayNum = "winQuickplayNum";
	public static string drawQuickplayNum = "drawQuickplayNum";
	public static string winNum = "winNum";
	public static string drawNum = "drawNum";
	public static string loseNum = "loseNum";
	public static string loseQuickplayNum = "loseQuickplayNum";

	public static string totalBattle = "totalBattle";
	public static string playSingleTimeCount = "playSingleTimeCount";
	public static string playMultiTimeCount = "playMultiTimeCount";
	public static string playQuickPlayCount = "playQuickPlayCount";

	public static string GuideIndex = "GuideIndex";
	public static string NumberColorCurrent = "NumberColorCurrent";
	public static string SHOW_TUTORIAL_HISTORY = "ShowTutorialHistory";
	/// <summary>
	/// The face setting a match search sends is the blur switch Model saves under this key, read
	/// back as 1 (on) or 0 (off).
	/// </summary>
	public static string CHECK_BLUR_FACE = "BLUR_SETTING";
}
