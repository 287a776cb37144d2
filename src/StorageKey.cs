/// <summary>
/// Holds one shared instance; TestKey accepts a key and does nothing.
/// </summary>
public class StorageKey
{
    public static readonly StorageKey Instance = new StorageKey();
    public StorageKey() { }

    public void TestKey(string key) { }
}
