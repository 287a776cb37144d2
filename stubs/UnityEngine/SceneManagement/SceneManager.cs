// Stand-in for Unity's SceneManagement: scenes are built from the host's scene table (the part the
// scene files play in Unity). A load happens on the next frame, as in Unity.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        private readonly string _name;

        internal Scene(string name)
        {
            _name = name;
        }

        public string name
        {
            get { return _name; }
        }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
        {
            sceneLoaded?.Invoke(scene, mode);
        }

        internal static void RaiseUnloaded(Scene scene)
        {
            sceneUnloaded?.Invoke(scene);
        }

        internal static void ClearListeners()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
        }

        public static Scene GetActiveScene()
        {
            return Engine.ActiveScene;
        }

        /// <summary>
        /// An index outside the scene list becomes a '#'-prefixed name instead of being refused;
        /// Unity logs an error for such a build index and loads nothing.
        /// </summary>
        private static string NameOf(int sceneBuildIndex)
        {
            return sceneBuildIndex >= 0 && sceneBuildIndex < Engine.BuildScenes.Count ? Engine.BuildScenes[sceneBuildIndex] : "#" + sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.RequestLoad(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.RequestLoad(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Engine.RequestLoad(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            return Engine.RequestLoad(NameOf(sceneBuildIndex), mode);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return Engine.RequestUnload(sceneName);
        }
    }
}
