/// <summary>
/// Groups app-wide settings: compile-time constants for links and coin costs, plus static fields
/// that can be reassigned at runtime.
/// </summary>
public static class Config
{
    public const string URL_TEARMS = "http://www.company.example/index.php/term-of-service/";
    public const string URL_POLICY = "http://www.company.example/index.php/policy/";
    public const string URL_CHECKSERVER = "https://storage.googleapis.com/example-bucket/ServerMetadata.txt";

    public const int EDIT_PROFILE_COIN = 300;
    public const int GEM_REQUEST_FRIEND = 300;

    /// <summary>
    /// Unlike the const values above, these fields are mutable.
    /// </summary>
    public static int MIN_AGE = 18;
    public static int MAX_AGE = 80;
    public static int GEM_SEARCH = 9;
    public static int LIMIT_TIME_DISCOVER = 60;
}
