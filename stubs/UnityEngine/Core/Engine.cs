// The engine stand-in's runtime: scenes and their root objects, the MonoBehaviour messages sent by
// reflection (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, ...),
// coroutines, Invoke, Destroy at the end of the frame and the frame loop on game time. An exception
// in a message is logged and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class SceneData
        {
            public int Handle;
            public string Name;
            public readonly List<GameObject> Roots = new List<GameObject>();
        }

        private sealed class InvokeCall
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
            public float Repeat;
        }

        private sealed class PendingLoad
        {
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Operation;
        }

        private const int DontDestroyHandle = -1;
        private static readonly List<SceneData> _scenes = new List<SceneData>();
        private static SceneData _dontDestroy;
        private static SceneData _active;
        private static int _nextSceneHandle = 1;
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<InvokeCall> _invokes = new List<InvokeCall>();
        private static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<PendingLoad> _pendingLoads = new List<PendingLoad>();
        private static readonly List<AsyncOperation> _operations = new List<AsyncOperation>();
        private static readonly Dictionary<string, MethodInfo> _messageCache = new Dictionary<string, MethodInfo>();
        private static int _defer;
        private static readonly List<GameObject> _deferred = new List<GameObject>();
        private static float _fixedTime;

        internal static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        internal static readonly List<string> BuildScenes = new List<string>();

        static Engine()
        {
            Reset();
        }

        // Clears every object, scene and timer: a new start of the player.
        internal static void Reset()
        {
            _scenes.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroyQueue.Clear();
            _pendingLoads.Clear();
            _operations.Clear();
            _deferred.Clear();
            _defer = 0;
            _fixedTime = 0f;
            _dontDestroy = new SceneData { Handle = DontDestroyHandle, Name = "DontDestroyOnLoad" };
            _active = new SceneData { Handle = _nextSceneHandle++, Name = "" };
            _scenes.Add(_active);
            Time.ResetClock();
        }

        // ---- scenes and roots ----

        private static SceneData SceneByHandle(int handle)
        {
            if (handle == DontDestroyHandle)
            {
                return _dontDestroy;
            }
            return _scenes.FirstOrDefault(s => s.Handle == handle);
        }

        internal static void RegisterRoot(GameObject go)
        {
            if (go.IsAsset)
            {
                return;
            }
            SceneData scene = SceneByHandle(go.SceneHandle) ?? _active;
            go.SceneHandle = scene.Handle;
            if (!scene.Roots.Contains(go))
            {
                scene.Roots.Add(go);
            }
        }

        internal static void UnregisterRoot(GameObject go)
        {
            _dontDestroy.Roots.Remove(go);
            foreach (SceneData s in _scenes)
            {
                s.Roots.Remove(go);
            }
        }

        internal static void MoveToDontDestroy(GameObject go)
        {
            // A child object or an asset is left where it is without any message in this stub,
            // whereas Unity logs a warning that DontDestroyOnLoad only works for root objects.
            if (go.IsAsset || go.transform.parent != null)
            {
                return;
            }
            UnregisterRoot(go);
            go.SceneHandle = DontDestroyHandle;
            _dontDestroy.Roots.Add(go);
        }

        internal static IEnumerable<GameObject> RootObjects()
        {
            foreach (SceneData s in _scenes.ToList())
            {
                foreach (GameObject go in s.Roots.ToList())
                {
                    yield return go;
                }
            }
            foreach (GameObject go in _dontDestroy.Roots.ToList())
            {
                yield return go;
            }
        }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            var stack = new Stack<Transform>();
            foreach (GameObject root in RootObjects().Reverse())
            {
                stack.Push(root.transform);
            }
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t._destroyed)
                {
                    continue;
                }
                yield return t.gameObject;
                for (int i = t.Children.Count - 1; i >= 0; i--)
                {
                    stack.Push(t.Children[i]);
                }
            }
        }

        internal static int RootIndex(GameObject go)
        {
            SceneData s = SceneByHandle(go.SceneHandle);
            return s == null ? 0 : s.Roots.IndexOf(go);
        }

        internal static Scene ActiveScene
        {
            get { return new Scene(_active.Name); }
        }

        internal static AsyncOperation RequestLoad(string name, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            if (!SceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            _pendingLoads.Add(new PendingLoad { Name = name, Mode = mode, Operation = op });
            return op;
        }

        internal static AsyncOperation RequestUnload(string name)
        {
            var op = new AsyncOperation();
            SceneData s = _scenes.FirstOrDefault(x => x.Name == name);
            if (s != null)
            {
                // The scene's objects are destroyed at once here, and the operation comes back
                // already finished, whereas in Unity the unload completes on a later frame.
                UnloadScene(s);
            }
            op.Finish();
            return op;
        }

        private static void UnloadScene(SceneData s)
        {
            foreach (GameObject go in s.Roots.ToList())
            {
                DestroyNow(go);
            }
            _scenes.Remove(s);
            if (_active == s)
            {
                // Unloading the only scene here leaves a new empty scene active, whereas Unity
                // refuses to unload the last loaded scene and logs an error.
                _active = _scenes.FirstOrDefault() ?? new SceneData { Handle = _nextSceneHandle++, Name = "" };
                if (!_scenes.Contains(_active))
                {
                    _scenes.Add(_active);
                }
            }
            SceneManager.RaiseUnloaded(new Scene(s.Name));
        }

        private static void ProcessSceneLoads()
        {
            while (_pendingLoads.Count > 0)
            {
                PendingLoad load = _pendingLoads[0];
                if (!load.Operation.allowSceneActivation)
                {
                    load.Operation.SetProgress(0.9f);
                    return;
                }
                _pendingLoads.RemoveAt(0);
                LoadNow(load.Name, load.Mode);
                load.Operation.Finish();
            }
        }

        // Builds a scene from the host's scene table, as Unity builds it from the scene file.
        internal static void LoadNow(string name, LoadSceneMode mode)
        {
            SceneData previous = _active;
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData s in _scenes.ToList())
                {
                    foreach (GameObject go in s.Roots.ToList())
                    {
                        DestroyNow(go);
                    }
                    _scenes.Remove(s);
                    SceneManager.RaiseUnloaded(new Scene(s.Name));
                }
            }
            var scene = new SceneData { Handle = _nextSceneHandle++, Name = name };
            _scenes.Add(scene);
            _active = scene;
            BeginDefer();
            try
            {
                SceneBuilders[name]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                EndDefer();
            }
            if (mode == LoadSceneMode.Additive && _scenes.Contains(previous))
            {
                _active = previous;
            }
            SceneManager.RaiseLoaded(new Scene(scene.Name), mode);
        }

        // ---- activation ----

        internal static void BeginDefer()
        {
            _defer++;
        }

        internal static void EndDefer()
        {
            _defer--;
            if (_defer > 0)
            {
                return;
            }
            while (_deferred.Count > 0)
            {
                GameObject[] pending = _deferred.ToArray();
                _deferred.Clear();
                foreach (GameObject go in pending)
                {
                    if (!go._destroyed)
                    {
                        Walk(go);
                    }
                }
            }
        }

        internal static void RefreshActivation(GameObject go)
        {
            if (_defer > 0)
            {
                _deferred.Add(go);
                return;
            }
            Walk(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour && c.gameObject.activeInHierarchy)
            {
                RefreshActivation(c.gameObject);
            }
        }

        private static void Walk(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in go.ComponentList.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb._destroyed)
                {
                    continue;
                }
                if (active)
                {
                    if (!mb.Awoken)
                    {
                        mb.Awoken = true;
                        _behaviours.Add(mb);
                        Send(mb, "Awake");
                    }
                    if (mb.enabled && !mb.EnableSent && go.activeInHierarchy && !mb._destroyed)
                    {
                        mb.EnableSent = true;
                        Send(mb, "OnEnable");
                    }
                }
                else
                {
                    if (mb.EnableSent)
                    {
                        mb.EnableSent = false;
                        Send(mb, "OnDisable");
                    }
                    StopAllCoroutines(mb);
                }
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                if (!child._destroyed)
                {
                    Walk(child.gameObject);
                }
            }
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.Awoken || mb._destroyed)
            {
                return;
            }
            if (mb.enabled && !mb.EnableSent && mb.gameObject.activeInHierarchy)
            {
                mb.EnableSent = true;
                Send(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.EnableSent)
            {
                mb.EnableSent = false;
                Send(mb, "OnDisable");
            }
        }

        // ---- messages ----

        private static MethodInfo FindMessage(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (_messageCache.TryGetValue(key, out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
            }
            _messageCache[key] = found;
            return found;
        }

        internal static object Send(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            if (m == null)
            {
                return null;
            }
            object result = Call(mb, m, arg);
            if (result is IEnumerator routine && (name == "Start" || name.StartsWith("OnCollision") || name.StartsWith("OnTrigger")))
            {
                StartCoroutine(mb, routine);
            }
            return result;
        }

        private static object Call(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, mb);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e, mb);
            }
            return null;
        }

        internal static void SendNamed(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            if (m != null)
            {
                Call(mb, m, arg);
            }
        }

        internal static object InvokeNamed(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            if (m == null)
            {
                Debug.LogError("Method '" + name + "' not found on " + mb.GetType().Name);
                return null;
            }
            return Call(mb, m, arg);
        }

        // Sends a message with an argument to every live behaviour (OnApplicationPause and the like).
        internal static void Broadcast(string name, object arg)
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (!mb._destroyed && mb.gameObject.activeInHierarchy)
                {
                    SendNamed(mb, name, arg);
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (owner._destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            while (!co.Done)
            {
                IEnumerator top = co.Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.Owner);
                    Finish(co);
                    return;
                }
                if (co.Done)
                {
                    return;
                }
                if (!more)
                {
                    co.Stack.Pop();
                    if (co.Stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.Stack.Push(nested);
                    continue;
                }
                SetWait(co, y);
                return;
            }
        }

        private static void SetWait(Coroutine co, object y)
        {
            int frame = Time.frameCount;
            co.EndOfFrame = false;
            if (y is WaitForSeconds w)
            {
                float until = Time.time + w.Seconds;
                co.Ready = () => Time.frameCount > frame && Time.time >= until;
            }
            else if (y is WaitForEndOfFrame)
            {
                co.EndOfFrame = true;
                co.Ready = () => false;
            }
            else if (y is Coroutine other)
            {
                co.Ready = () => other.Done;
            }
            else if (y is AsyncOperation op)
            {
                co.Ready = () => op.isDone;
            }
            else
            {
                co.Ready = () => Time.frameCount > frame;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.Done = true;
            _coroutines.Remove(co);
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (!co.Done && !co.EndOfFrame && co.Ready())
                {
                    Advance(co);
                }
            }
        }

        private static void RunEndOfFrame()
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (!co.Done && co.EndOfFrame)
                {
                    co.EndOfFrame = false;
                    Advance(co);
                }
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine.Owner == owner)
            {
                Finish(routine);
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (ReferenceEquals(co.Owner, owner))
                {
                    Finish(co);
                }
            }
        }

        // ---- Invoke ----

        internal static void ScheduleInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            _invokes.Add(new InvokeCall { Target = target, Method = method, Time = Time.time + delay, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            _invokes.RemoveAll(i => ReferenceEquals(i.Target, target) && (method == null || i.Method == method));
        }

        private static void RunInvokes()
        {
            foreach (InvokeCall call in _invokes.ToArray())
            {
                if (!_invokes.Contains(call) || Time.time < call.Time)
                {
                    continue;
                }
                if (call.Target._destroyed)
                {
                    _invokes.Remove(call);
                    continue;
                }
                if (call.Repeat > 0f)
                {
                    call.Time += call.Repeat;
                }
                else
                {
                    _invokes.Remove(call);
                }
                InvokeNamed(call.Target, call.Method, null);
            }
        }

        // ---- async operations ----

        internal static void Track(AsyncOperation op)
        {
            _operations.Add(op);
        }

        private static void RunOperations()
        {
            foreach (AsyncOperation op in _operations.ToArray())
            {
                if (op.Poll())
                {
                    _operations.Remove(op);
                }
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            _destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void RunDestroyQueue()
        {
            foreach (KeyValuePair<Object, float> item in _destroyQueue.ToArray())
            {
                if (item.Value <= Time.time)
                {
                    _destroyQueue.Remove(item);
                    DestroyNow(item.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.Children.Remove(go.transform);
                }
                else
                {
                    UnregisterRoot(go);
                }
            }
            else if (obj is Transform t)
            {
                // Destroying a Transform destroys its whole GameObject in this stub, whereas Unity
                // refuses to destroy a Transform and logs an error telling you to destroy the
                // GameObject instead.
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.ComponentList.Remove(c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            foreach (Component c in go.ComponentList.ToArray())
            {
                if (c is MonoBehaviour mb && mb.EnableSent)
                {
                    mb.EnableSent = false;
                    Send(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                DestroyGameObject(child.gameObject);
            }
            foreach (Component c in go.ComponentList.ToArray())
            {
                DestroyComponent(c);
            }
            go._destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.EnableSent)
                {
                    mb.EnableSent = false;
                    Send(mb, "OnDisable");
                }
                StopAllCoroutines(mb);
                CancelInvoke(mb, null);
                if (mb.Awoken)
                {
                    Send(mb, "OnDestroy");
                }
                _behaviours.Remove(mb);
            }
            c._destroyed = true;
        }

        // ---- the frame ----

        internal static void Step(float dt)
        {
            Time.Advance(dt);
            ProcessSceneLoads();
            RunOperations();
            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (!mb.Started && mb.EnableSent && !mb._destroyed)
                {
                    mb.Started = true;
                    Send(mb, "Start");
                }
            }
            while (_fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                _fixedTime += Time.fixedDeltaTime;
                SendAll("FixedUpdate");
            }
            SendAll("Update");
            RunInvokes();
            RunCoroutines();
            SendAll("LateUpdate");
            RunEndOfFrame();
            RunDestroyQueue();
            Input.EndFrame();
        }

        private static void SendAll(string message)
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (mb.Started && mb.EnableSent && !mb._destroyed)
                {
                    Send(mb, message);
                }
            }
        }
    }
}
