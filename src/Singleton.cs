//=======================================================
/* 
 * The generic implementation of the Singleton pattern
 * This is not a Monobehaviour class
 * Recommended to be used for class which contain basic logic and data handle, without interation with UI 
 * Functions : Instance
 */ 
//=======================================================

public class Singleton<T> where T: new()
{
    /// <summary>
    /// Null until Instance is first read. For value types, _instance == null is never true, so new
    /// T() is never called.
    /// </summary>
    private static T _instance = default (T);

    public Singleton()
    {

    }

    //get class instance
    public static T Instance
    {
        get
        {
            // The instance is created on the first read, with no locking, so the first call from
            // two threads at once could build two.
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
