// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton<T>: a MonoBehaviour singleton that lives
// on its own persistent GameObject, made on first use. (Where the program writes Singleton<T>
// without a namespace it means its own global Singleton<T>, which takes precedence.)
namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : UnityEngine.MonoBehaviour where T : UnityEngine.MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = UnityEngine.Object.FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        UnityEngine.GameObject holder = new UnityEngine.GameObject(typeof(T).Name);
                        UnityEngine.Object.DontDestroyOnLoad(holder);
                        _instance = holder.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }
    }
}
