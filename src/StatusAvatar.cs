/// <summary>
/// The player's picture in the online lobby, stored as its int: none chosen yet, Facebook's, or
/// uploaded.
/// </summary>
public enum StatusAvatar
{
    Avatar,
    UseFacebook,
    UserUpload
}
