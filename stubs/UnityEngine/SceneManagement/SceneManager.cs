// Stand-in for Unity's SceneManagement: scenes are built from the host's scene table (the part the
// scene files play in Unity). A load happens on the next frame, as in Unity.
using System;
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
        private readonly int _handle;
        private readonly string _name;
        private readonly int _buildIndex;
        private readonly bool _loaded;

        internal Scene(int handle, string name, int buildIndex, bool loaded)
        {
            _handle = handle;
            _name = name;
            _buildIndex = buildIndex;
            _loaded = loaded;
        }

        public string name
        {
            get { return _name; }
        }

        public int buildIndex
        {
            get { return _buildIndex; }
        }

        public bool isLoaded
        {
            get { return _loaded; }
        }

        public int handle
        {
            get { return _handle; }
        }

        public bool IsValid()
        {
            return _handle != 0;
        }

        public GameObject[] GetRootGameObjects()
        {
            return Engine.SceneRoots(_handle);
        }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static int sceneCount
        {
            get { return Engine.LoadedSceneCount; }
        }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
        {
            Time.MarkLevelLoad();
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

        public static Scene GetSceneAt(int index)
        {
            return Engine.SceneAt(index);
        }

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

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            Engine.RequestLoad(NameOf(sceneBuildIndex), mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.RequestLoad(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Engine.RequestLoad(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.RequestLoad(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            return Engine.RequestLoad(NameOf(sceneBuildIndex), mode);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return Engine.RequestUnload(sceneName);
        }

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            return Engine.RequestUnload(NameOf(sceneBuildIndex));
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            return Engine.RequestUnload(scene.name);
        }
    }
}
