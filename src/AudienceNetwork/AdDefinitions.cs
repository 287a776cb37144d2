namespace AudienceNetwork
{
    /// <summary>
    /// Interface for native iOS/Android bridge to AdSettings.
    /// </summary>
    internal interface IAdSettingsBridge
    {
        /// <summary>
        /// Bridge methods are carried out by the native iOS or Android side.
        /// </summary>
        void setUrlPrefix(string urlPrefix);
        /// <summary>
        /// Adds one device to the test devices, one call per device.
        /// </summary>
        void addTestDevice(string deviceID);
    }

    /// <summary>
    /// Native banner ad size options.
    /// </summary>
    public enum AdSize
    {
        /// <summary>
        /// Names give the banner height in points. This enum is AudienceNetwork.AdSize, not the
        /// GoogleMobileAds type of the same name. A file that imports both namespaces must qualify
        /// AdSize.
        /// </summary>
        BANNER_HEIGHT_50,
        /// <summary>
        /// 90-point-high banner.
        /// </summary>
        BANNER_HEIGHT_90,
        /// <summary>
        /// 250-point-high rectangle.
        /// </summary>
        RECTANGLE_HEIGHT_250
    }

    /// <summary>
    /// FBInterstitialAd bridge object externally allocated callback method.
    /// All callbacks without the unique ID parameter are internal callback functions.
    /// </summary>
    /// <param name="uniqueId">ad unique ID</param>
    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
    /// <summary>
    /// FBInterstitialAd callback method definition.
    /// </summary>
    public delegate void FBInterstitialAdBridgeCallback();
    /// <summary>
    /// FBInterstitialAd bridge object externally allocated error callback method.
    /// All callbacks without the unique ID parameter are internal callback functions.
    /// </summary>
    /// <param name="uniqueId">ad unique ID</param>
    /// <param name="error">error message</param>
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
    /// <summary>
    /// FBInterstitialAd error callback method definition.
    /// </summary>
    /// <param name="error">error message</param>
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);

    /// <summary>
    /// FBRewardedVideoAd bridge object externally allocated callback method.
    /// All callbacks without the unique ID parameter are internal callback functions.
    /// </summary>
    /// <param name="uniqueId">ad unique ID</param>
    internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);
    /// <summary>
    /// FBRewardedVideoAd callback method definition.
    /// </summary>
    public delegate void FBRewardedVideoAdBridgeCallback();
    /// <summary>
    /// FBRewardedVideoAd bridge object externally allocated error callback method.
    /// All callbacks without the unique ID parameter are internal callback functions.
    /// </summary>
    /// <param name="uniqueId">ad unique ID</param>
    /// <param name="error">error message</param>
    internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
    /// <summary>
    /// FBRewardedVideoAd error callback method definition.
    /// </summary>
    /// <param name="error">error message</param>
    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);

    /// <summary>
    /// FBNativeAd bridge object externally allocated callback method.
    /// All callbacks without the unique ID parameter are internal callback functions.
    /// </summary>
    /// <param name="uniqueId">ad unique ID</param>
    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
    /// <summary>
    /// FBNativeAd callback method definition.
    /// </summary>
    public delegate void FBNativeAdBridgeCallback();
    /// <summary>
    /// FBNativeAd bridge object externally allocated error callback method.
    /// All callbacks without the unique ID parameter are internal callback functions.
    /// </summary>
    /// <param name="uniqueId">ad unique ID</param>
    /// <param name="error">error message</param>
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
    /// <summary>
    /// FBNativeAd error callback method definition.
    /// </summary>
    /// <param name="error">error message</param>
    public delegate void FBNativeAdBridgeErrorCallback(string error);
    /// <summary>
    /// FBNativeAd callback for on show ad return value.
    /// </summary>
    /// <param name="success">ad validation success</param>
    public delegate void FBNativeAdHandlerValidationCallback(bool success);

    /// <summary>
    /// FBAdView bridge object externally allocated callback method.
    /// All callbacks without the unique ID parameter are internal callback functions.
    /// </summary>
    /// <param name="uniqueId">ad unique ID</param>
    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
    /// <summary>
    /// FBAdView callback method definition.
    /// </summary>
    public delegate void FBAdViewBridgeCallback();
    /// <summary>
    /// FBAdView bridge object externally allocated error callback method.
    /// All callbacks without the unique ID parameter are internal callback functions.
    /// </summary>
    /// <param name="uniqueId">ad unique ID</param>
    /// <param name="error">error message</param>
    internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
    /// <summary>
    /// FBAdView error callback method definition.
    /// </summary>
    /// <param name="error">error message</param>
    public delegate void FBAdViewBridgeErrorCallback(string error);
}
