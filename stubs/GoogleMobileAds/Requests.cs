// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): MobileAds.Initialize,
// ad requests, sizes and event arguments.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Only Female is defined in this stub; the plugin's Gender also has Unknown and Male.
    /// </summary>
    public enum Gender
    {
        Female
    }

    public class AdRequest
    {
        private AdRequest(Gender? gender)
        {
            Gender = gender;
        }

        internal Gender? Gender { get; private set; }

        internal string Describe()
        {
            return Gender.HasValue ? "gender " + Gender.Value : "no targeting";
        }

        public class Builder
        {
            private Gender? _gender;

            public Builder SetGender(Gender gender)
            {
                _gender = gender;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(_gender);
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        private readonly string _name;

        private AdSize(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }

    public static class MobileAds
    {
        // The plugin's receiver object, through which its callbacks come.
        internal const string CallbackReceiver = "MobileAdsEventExecutor";

        public static void Initialize(string appId)
        {
            UnityEngine.Debug.Log("MobileAds: initialized for app " + appId);
        }
    }
}
