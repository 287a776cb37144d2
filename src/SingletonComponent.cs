using UnityEngine;

/// <summary>
/// Singleton base of the device components (face tracker, permissions, video). Instance is the
/// first live one, looked up among the active objects when no Awake has registered it; it never
/// creates one.
/// </summary>
public abstract class SingletonComponent<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
    }

    protected virtual void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }
}
