// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the standard app event and parameter
// names.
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
}
