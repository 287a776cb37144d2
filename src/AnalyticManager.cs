/*
 * Sends named custom events to both Fabric Answers and Firebase Analytics. Start begins an
 * asynchronous Firebase dependency check and sets _initialized only when dependencies are
 * available; until then EventTracking and TrackingFunnel silently drop every call. EventTracking
 * turns loosely typed key/value pairs into Firebase parameters, the chat helpers map a duration to
 * one bucket event, and TrackingFunnel logs onboarding steps, by default once per name per run.
 * Static members count video-scene visits.
 */
using System;
using System.Collections.Generic;
using Firebase.Analytics;
using Fabric.Answers;

public class AnalyticManager : SingletonMono<AnalyticManager>
{
    private const string ENABLE_TRACKING_FUNNEL = "Enable_Tracking_Funnel";
    private bool _enableTrackingFunnel;
    private bool _initialized;
    /// <summary>
    /// Funnel names already logged this run, so that calls without moreTime log each name only
    /// once.
    /// </summary>
    private List<string> _onlyoneFunnels = new List<string>();

	public static int ForeachTime = 1;
	public static bool VideoScene;

	/// <summary>
	/// ForeachTime grows only once per OpenVideoScene: starting at 1, Open then Count twice gives
	/// 2, not 3.
	/// </summary>
	public static void CountForeach()
	{
		if (VideoScene)
		{
			ForeachTime++;
			VideoScene = false;
		}
	}

	public static void OpenVideoScene()
	{
		VideoScene = true;
	}

	private void Start()
	{
		// _initialized is set only inside the continuation, after the check finishes, so events
		// sent before that are dropped.
		Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
		{
			Firebase.DependencyStatus dependencyStatus = task.Result;
			if (dependencyStatus == Firebase.DependencyStatus.Available)
			{
				_initialized = true;
				UnityEngine.Debug.Log("Firebase oke to use");
			}
			else
			{
				UnityEngine.Debug.LogError(String.Format(
					"Could not resolve all Firebase dependencies: {0}", dependencyStatus));
			}
		});
		// Funnel tracking is enabled only when the model reports a first launch.
		_enableTrackingFunnel = Model.Instance.isFirstLaunch;
		StorageManager.LoadBool(ENABLE_TRACKING_FUNNEL, false);
	}

	/// <summary>
	/// One event parameter; its value's runtime type decides the Firebase parameter type when sent.
	/// </summary>
	public class AnalyticData
	{
		public string key;
		public System.Object value;

		public AnalyticData(string key, System.Object value)
		{
			this.key = key;
			this.value = value;
		}
	}

	public enum EventTrackingFaceConnect
	{
		FIND_QUICK_MATCH,
		GENDER_MATCH,
		LAUNCH_APP,
		USE_VIMOJI,
		USE_FILTER,
		PLAY_FACE_DANCE,
		PLAY_FACE_DRAW,
		ADD_FRIEND,
		PRESS_LIKE,
		MATCHED,
		TOTAL_MATCH,
		SWIPE_IMAGE_PROFILE,
		CHAT_VIDEO_USER_10,
		CHAT_VIDEO_USER_20,
		CHAT_VIDEO_USER_30,
		CHAT_VIDEO_USER_60,
		CHAT_VIDEO_FRIEND_10,
		CHAT_VIDEO_FRIEND_20,
		CHAT_VIDEO_FRIEND_30,
		CHAT_VIDEO_FRIEND_60,
		SHARE_VIDEO,
		MONEY_FREE_COIN,
		ADMOB_FAIL,
		ADMOB_CANCEL,
		BUTTON_SOLO_MODE,
		BUTTON_SOLO_MODE_FACEDANCE,
		BUTTON_SOLO_MODE_FACEDRAW,
		BUTTON_SOLO_MODE_NOSEDANCE,
		DISCOVER,
		DISCOVER_SEND_INVITE,
		SEND_GIFT,
	}

	public enum FunnelType
	{
		FUNNEL_OPEN_APP,
		FUNNEL_WELCOME,
		FUNNEL_SIGN_UP_BEGIN,
		FUNNEL_LOGIN_FACEBOOK_BTN,
		FUNNEL_LOGIN_FACEBOOK_API_SUCCESS,
		FUNNEL_LOGIN_FACEBOOK_SUCCESS,
		FUNNEL_LOGIN_SIGNUP_BTN,
		FUNNEL_LOGIN_SIGNUP_SUCCESS,
		FUNNEL_SIGN_UP_COMPLETED,
		FUNNEL_FIND_MATCH,
		FUNNEL_FIND_MATCH_SUCCESS,
		FUNNEL_FIND_MATCH_IDLE,
		FUNNEL_FIND_MATCH_NO,
		FUNNEL_FIND_MATCH_YES_SUCCESS,
		FUNNEL_FIND_MATCH_YES_FAILED,
		FUNNEL_VIDEO_CHAT,
		FUNNEL_VIDEO_CHAT_5S,
		FUNNEL_VIDEO_CHAT_GAME,
		FUNNEL_HOME,
		FUNNEL_VISIT_SHOP,
	}

	public void EventTracking(EventTrackingFaceConnect eventTracking, params AnalyticData[] parameters)
	{
		if (!_initialized)
			return;

		// Strings, longs and doubles pass through, an int is widened to long, and any other type
		// is sent as its ToString text; a float 1.5f is not a double, so it goes as the string
		// "1.5".
		Parameter[] paramaters = new Parameter[parameters.Length];
		for (int i = 0; i < parameters.Length; i++)
		{
			var item = parameters[i];
			if (item.value is string)
			{
				paramaters[i] = new Parameter(item.key, (string)item.value);
			}
			else if (item.value is long)
			{
				paramaters[i] = new Parameter(item.key, (long)item.value);
			}
			else if (item.value is int)
			{
				paramaters[i] = new Parameter(item.key, (long)(int)item.value);
			}
			else if (item.value is double)
			{
				paramaters[i] = new Parameter(item.key, (double)item.value);
			}
			else
			{
				paramaters[i] = new Parameter(item.key, item.value.ToString());
			}
		}
		// Answers receives only the event name; the parameters go only to Firebase.
		Answers.LogCustom(eventTracking.ToString());
		if (paramaters.Length > 0)
			FirebaseAnalytics.LogEvent(eventTracking.ToString(), paramaters);
		else FirebaseAnalytics.LogEvent(eventTracking.ToString());
	}

	public void EventTrackingChatUser(float time)
	{
		// The first bound that fits wins: 8 gives the _10 event, 15 the _20 event, 45 the _60
		// event; anything above 60 logs nothing, and zero or negative falls into _10.
		if (time <= 10)
			EventTracking(EventTrackingFaceConnect.CHAT_VIDEO_USER_10);
		else if (time <= 20)
			EventTracking(EventTrackingFaceConnect.CHAT_VIDEO_USER_20);
		else if (time <= 30)
			EventTracking(EventTrackingFaceConnect.CHAT_VIDEO_USER_30);
		else if (time <= 60)
			EventTracking(EventTrackingFaceConnect.CHAT_VIDEO_USER_60);
	}

	public void EventTrackingChatFriend(float time)
	{
		if (!_initialized)
			return;

		if (time <= 10)
			EventTracking(EventTrackingFaceConnect.CHAT_VIDEO_FRIEND_10);
		else if (time <= 20)
			EventTracking(EventTrackingFaceConnect.CHAT_VIDEO_FRIEND_20);
		else if (time <= 30)
			EventTracking(EventTrackingFaceConnect.CHAT_VIDEO_FRIEND_30);
		else if (time <= 60)
			EventTracking(EventTrackingFaceConnect.CHAT_VIDEO_FRIEND_60);
	}

	public void TrackingFunnel(FunnelType behaviorUserType, int time = 0, bool moreTime = false)
	{
		// Steps with time above 3 are never logged.
		if (!_initialized || !_enableTrackingFunnel || time > 3)
		{
			return;
		}

		// A positive time is appended as a suffix: FUNNEL_HOME with time 2 becomes
		// "FUNNEL_HOME_2", while time 0 leaves the bare name.
		string funnelTyimeStampe = behaviorUserType.ToString() + (time > 0 ? "_" + time : string.Empty);

		// With moreTime true the name is neither checked nor recorded, so it logs on every call.
		if (!moreTime)
		{
			if (_onlyoneFunnels.Contains(funnelTyimeStampe))
			{
				return;
			}
			else
				_onlyoneFunnels.Add(funnelTyimeStampe);
		}

		Answers.LogCustom(funnelTyimeStampe);
		FirebaseAnalytics.LogEvent(funnelTyimeStampe);
	}
}
