/// <summary>
/// Stored as its int (userinfo.genderNum); 0 is read back as Female.
/// </summary>
public enum MyGender
{
    Female = 0,
    Male = 1
}
