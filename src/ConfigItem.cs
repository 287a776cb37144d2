/// <summary>
/// Holds integer item constants; the snow ball throw item is 1.
/// </summary>
public static class ConfigItem{
	public const int ITEM_THORW_SNOW_BALL  = 1;
}
