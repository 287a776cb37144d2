using UnityEngine;

/// <summary>
/// Base of the scene singletons. Many subclasses declare their own private Awake, which hides the
/// one here, so Instance falls back to a lookup among the active objects. It never creates one.
/// </summary>
public abstract class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // Unity's == treats a destroyed instance as null, so a stale one is looked up again.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }

    public static bool IsNull()
    {
        return Instance == null;
    }

    /// <summary>
    /// Runs only for subclasses without an Awake of their own. Keeps the first live instance, so
    /// it stays Instance even while its object is inactive.
    /// </summary>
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
