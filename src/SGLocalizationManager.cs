/// <summary>
/// Interface texts of the rhythm game by key, from the text table SGConfigManager loads for the
/// current language. A key the table lacks, or any key before a table is loaded, shows as itself.
/// </summary>
public static class SGLocalizationManager
{
    public static Language language = Language.English;

    public static void ParseLanguage(Language value)
    {
        language = value;
    }

    public static string GetString(string key)
    {
        if (SGConfigManager.configString != null)
        {
            ConfigStringItem item = SGConfigManager.configString.GetStringItem(key);
            if (item != null && item.String != null)
            {
                return item.String;
            }
        }
        return key;
    }
}
