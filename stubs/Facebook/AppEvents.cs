// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the standard app event and parameter
// names, and the record of the app events the program logs.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class AppEventName
    {
        public const string AddedToCart = "fb_mobile_add_to_cart";
        public const string InitiatedCheckout = "fb_mobile_initiated_checkout";
        public const string Searched = "fb_mobile_search";
        public const string ViewedContent = "fb_mobile_content_view";
    }

    public static class AppEventParameterName
    {
        public const string ContentID = "fb_content_id";
        public const string ContentType = "fb_content_type";
        public const string Currency = "fb_currency";
    }

    /// <summary>
    /// Every app event passed to FB.LogAppEvent, in order (the stand-in's record; not part of the SDK).
    /// </summary>
    public static class FBAppEventLog
    {
        public sealed class Entry
        {
            public string Name;
            public float? ValueToSum;
            public Dictionary<string, object> Parameters;
        }

        public static readonly List<Entry> Events = new List<Entry>();
    }
}
