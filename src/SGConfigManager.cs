/*
 * Loads the game's local config tables at startup and exposes them through static fields. Awake
 * starts region detection, derives a language from the device setting and passes it to
 * SGLocalizationManager. It then loads the string table for that language, the song table and five
 * filter tables. The object survives scene loads, so later scenes keep using the loaded tables.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class SGConfigManager : SingletonMono<SGConfigManager>
{
    public static ConfigString configString = null;
    public static ConfigSong configSong = null;
    public static ConfigFilter configFilter = null;
    public static ConfigFilter configFilterPremium = null;
    public static ConfigFilter configFilterEvent = null;
    public static ConfigFilter configFilterUniversal = null;
    public static ConfigFilter configFilterSet = null;
    private bool isLoadedConfigLocal = false;
    [HideInInspector]
    public DetectRegion dr;
    public LoadingManager loadingManager;
    public static Dictionary<Language, ConfigString> dictConfigString = new Dictionary<Language, ConfigString>();
    public Language defaultLanguage = Language.English;
    private void Awake()
    {
        CheckLocation();
        // The language is parsed before LoadConfigLocal runs, because LoadConfigLocal chooses its
        // string asset from SGLocalizationManager.language.
        Language defaultLang = CheckUserSystemLangauge();
        SGLocalizationManager.ParseLanguage(defaultLang);
        LoadConfigLocal();
        DontDestroyOnLoad(gameObject);

    }
    public void LoadConfigLocal()
    {
        configString = new ConfigString();
        // Languages without their own asset fall back to the English string table.
        switch (SGLocalizationManager.language)
        {
            case Language.English:
                configString.LoadFromAssetPath("Configs/ConfigString_EN");
                break;
            case Language.Vietnamese:
                configString.LoadFromAssetPath("Configs/ConfigString_VN");
                break;
            case Language.Japanese:
                configString.LoadFromAssetPath("Configs/ConfigString_JP");
                break;
            case Language.Chinese:
                configString.LoadFromAssetPath("Configs/ConfigString_CN");
                break;
            case Language.Korean:
                configString.LoadFromAssetPath("Configs/ConfigString_KR");
                break;
            default:
                configString.LoadFromAssetPath("Configs/ConfigString_EN");
                break;
        }

        configSong = new ConfigSong();
        configSong.LoadFromAssetPath("Configs/ConfigSong");

        // The five filter tables share ConfigFilterRecord and its indexes, but each one reads its
        // own asset. The universal table's asset name has no Filter in it.
        configFilter = new ConfigFilter();
        configFilter.LoadFromAssetPath("Configs/ConfigFilter");

        configFilterPremium = new ConfigFilter();
        configFilterPremium.LoadFromAssetPath("Configs/ConfigFilterPremium");

        configFilterEvent = new ConfigFilter();
        configFilterEvent.LoadFromAssetPath("Configs/ConfigFilterEvent");

        configFilterUniversal = new ConfigFilter();
        configFilterUniversal.LoadFromAssetPath("Configs/ConfigUniversal");

        configFilterSet = new ConfigFilter();
        configFilterSet.LoadFromAssetPath("Configs/ConfigFilterSet");
    }

    /// <summary>
    /// Maps the listed device languages to their Language value. Every other device language keeps
    /// defaultLanguage, which is English unless it is changed in the Inspector.
    /// </summary>
    private Language CheckUserSystemLangauge()
    {
        Language defaultLang = defaultLanguage;

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Japanese:
                defaultLang = Language.Japanese;
                break;
            case SystemLanguage.Korean:
                defaultLang = Language.Korean;
                break;
            case SystemLanguage.ChineseSimplified:
                defaultLang = Language.Chinese;
                break;
            case SystemLanguage.ChineseTraditional:
                defaultLang = Language.Chinese;
                break;
            case SystemLanguage.Chinese:
                defaultLang = Language.Chinese;
                break;
            case SystemLanguage.English:
                defaultLang = Language.English;
                break;
            case SystemLanguage.Vietnamese:
                defaultLang = Language.Vietnamese;
                break;
        }
        return defaultLang;
    }
    private void CheckLocation()
    {
        // A DetectRegion is added and detection started only when none is assigned. If one is
        // already assigned, no coroutine is started here.
        if (!dr)
        {
            dr = gameObject.AddComponent<DetectRegion>();
            StartCoroutine(dr.DetectedCountry(() =>
            {
                Debug.Log("Country Detected -> " + dr.regionLocation);
                // The callback marks region detection as done on the loading manager, and when no
                // loading manager is assigned it only logs.
                if (loadingManager != null)
                {
                    loadingManager.isReagionDetectionCompleted = true;
                }
                else
                {
                    Debug.Log("Loading null second play");
                }
            }));
        }
    }
}
