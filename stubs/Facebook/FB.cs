// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): init, sign-in, Graph API and app
// events. The sign-in answers with the account named by the settings FACEBOOK_USER_ID and
// FACEBOOK_ACCESS_TOKEN (environment); without FACEBOOK_USER_ID the user cancels. There is no
// network, so the Graph API answers with an error, except for what the settings tell ("/me").
// Callbacks come on a later frame, as the SDK's do.
using System;
using System.Collections.Generic;
using StandIns;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        private const string UserIdSetting = "FACEBOOK_USER_ID";
        private const string AccessTokenSetting = "FACEBOOK_ACCESS_TOKEN";
        // The SDK's receiver object, through which its callbacks come.
        private const string CallbackReceiver = "UnityFacebookSDKPlugin";

        // Set by Init at once, as the SDK sets its implementation; IsInitialized follows on the
        // init callback.
        private static bool _loaded;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            _loaded = true;
            CallbackPump.Post(CallbackReceiver, () =>
            {
                IsInitialized = true;
                Debug.Log("FB: initialized");
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            });
        }

        public static void ActivateApp()
        {
            CheckLoaded();
            Debug.Log("FB: app activated");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            CheckLoaded();
            string userId = Environment.GetEnvironmentVariable(UserIdSetting);
            string token = Environment.GetEnvironmentVariable(AccessTokenSetting) ?? string.Empty;
            string asked = permissions == null ? string.Empty : string.Join(",", permissions);
            CallbackPump.Post(CallbackReceiver, () =>
            {
                LoginResult result = new LoginResult();
                if (string.IsNullOrEmpty(userId))
                {
                    result.Cancelled = true;
                    result.ResultDictionary = new Dictionary<string, object> { { "cancelled", true } };
                    Debug.Log("FB: login cancelled (no " + UserIdSetting + " set)");
                }
                else
                {
                    AccessToken.CurrentAccessToken = new AccessToken(token, userId);
                    result.AccessToken = AccessToken.CurrentAccessToken;
                    result.ResultDictionary = new Dictionary<string, object>
                    {
                        { "user_id", userId },
                        { "access_token", token },
                        { "permissions", asked }
                    };
                    Debug.Log("FB: logged in as " + userId + " (permissions: " + asked + ")");
                }
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        public static void LogOut()
        {
            CheckLoaded();
            AccessToken.CurrentAccessToken = null;
            Debug.Log("FB: logged out");
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            CheckLoaded();
            GraphResult result = AnswerGraph(query, method);
            CallbackPump.Post(CallbackReceiver, () =>
            {
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            CheckLoaded();
            var values = new List<KeyValuePair<string, object>>();
            if (valueToSum.HasValue)
            {
                values.Add(new KeyValuePair<string, object>("value", valueToSum.Value));
            }
            if (parameters != null)
            {
                values.AddRange(parameters);
            }
            AnalyticsLog.Write("FB app", logEvent, values);
        }

        // A fresh start of the player: not loaded, not logged in (for the engine host's reset).
        internal static void ResetState()
        {
            _loaded = false;
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }

        private static GraphResult AnswerGraph(string query, HttpMethod method)
        {
            string path = (query ?? string.Empty).TrimStart('/');
            int mark = path.IndexOf('?');
            string[] parts = (mark >= 0 ? path.Substring(0, mark) : path).Split('/');
            GraphResult result = new GraphResult();
            AccessToken token = AccessToken.CurrentAccessToken;

            // The current user's id is known from the login; nothing else is without the network.
            if (method == HttpMethod.GET && parts.Length == 1 && parts[0] == "me")
            {
                if (token == null)
                {
                    result.Error = "An active access token must be used to query information about the current user.";
                }
                else
                {
                    result.ResultDictionary = new Dictionary<string, object> { { "id", token.UserId } };
                }
            }
            else
            {
                result.Error = "Network unavailable: Graph API request " + method + " /" + path + " could not be sent.";
            }
            if (result.Error != null)
            {
                result.ResultDictionary = new Dictionary<string, object> { { "error", result.Error } };
                Debug.Log("FB.API " + method + " /" + path + ": " + result.Error);
            }
            return result;
        }

        private static void CheckLoaded()
        {
            if (!_loaded)
            {
                throw new InvalidOperationException("Facebook object is not yet loaded.  Did you call FB.Init()?");
            }
        }
    }
}
