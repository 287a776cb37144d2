using UnityEngine;

/// <summary>
/// Singleton that survives scene loads. The first instance is kept and marked DontDestroyOnLoad;
/// a copy that a reloaded scene brings along destroys itself in Awake. A subclass that declares
/// its own Awake must call base.Awake().
/// </summary>
public abstract class SingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance != null)
                {
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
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
