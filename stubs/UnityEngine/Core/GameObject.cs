// Stand-in for Unity's UnityEngine.GameObject: components, active state, tags, layers, scenes and
// the Find queries. Messages to the components go through Engine (Awake/OnEnable/... by
// reflection). A prefab is a GameObject outside every scene: it never receives messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> ComponentList = new List<Component>();
        private bool _activeSelf = true;
        private string _tag = "Untagged";
        internal bool IsAsset;
        internal int SceneHandle;

        /// <summary>
        /// Any int is stored as the layer in this stub, unlike Unity, which accepts only layers 0
        /// to 31 and reports an error for any other value.
        /// </summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, null, Array.Empty<Type>())
        {
        }

        public GameObject(string name, params Type[] components) : this(name, null, components)
        {
        }

        internal GameObject(string name, Transform parent, Type[] components, bool asset = false)
        {
            this.name = name;
            IsAsset = asset;
            bool rect = components != null && components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
            Transform tr = rect ? new RectTransform() : new Transform();
            tr.Attach(this);
            ComponentList.Add(tr);
            if (parent != null)
            {
                tr.SetParentInternal(parent);
                SceneHandle = parent.gameObject.SceneHandle;
            }
            else if (!asset)
            {
                Engine.RegisterRoot(this);
            }
            if (components != null)
            {
                foreach (Type t in components)
                {
                    if (!typeof(Transform).IsAssignableFrom(t))
                    {
                        AddComponent(t);
                    }
                }
            }
        }

        public Transform transform
        {
            get { return (Transform)ComponentList[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed || !_activeSelf)
                {
                    return false;
                }
                Transform parent = transform.parent;
                if (parent == null)
                {
                    return !IsAsset;
                }
                return parent.gameObject.activeInHierarchy;
            }
        }

        public string tag
        {
            get { return _tag; }
            // Any string is taken as a tag in this stub, while Unity reports an error when the tag
            // is not defined in the project's tag list.
            set { _tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return _tag == tag;
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed)
            {
                return;
            }
            _activeSelf = value;
            Engine.RefreshActivation(this);
        }

        internal void SetActiveSilently(bool value)
        {
            _activeSelf = value;
        }

        internal void MarkDontDestroyOnLoad()
        {
            Engine.MoveToDontDestroy(this);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(transform is RectTransform))
                {
                    transform.ReplaceWith(new RectTransform());
                }
                return transform;
            }
            if (componentType.GetCustomAttribute<DisallowMultipleComponent>(true) != null)
            {
                Component existing = GetComponent(componentType);
                if (existing != null)
                {
                    return existing;
                }
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes<RequireComponent>(true))
            {
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            ComponentList.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in ComponentList)
            {
                if (type.IsInstanceOfType(c) && !c._destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            return ComponentList.Where(c => c is T && !c._destroyed).Cast<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return ComponentList.Where(c => type.IsInstanceOfType(c) && !c._destroyed).ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var result = new List<Component>();
            CollectInChildren(this, type, includeInactive, result);
            return result.ToArray();
        }

        private static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            result.AddRange(go.GetComponents(type));
            foreach (Transform child in go.transform.Children)
            {
                CollectInChildren(child.gameObject, type, includeInactive, result);
            }
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            // Inactive objects on the way up are searched too, unlike Unity's one-argument
            // GetComponentInParent, which finds components only on active objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        // ---- queries ----

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                string first = path.Split('/')[0];
                foreach (GameObject root in Engine.RootObjects())
                {
                    if (root.name == first && root.activeInHierarchy)
                    {
                        Transform found = path.Length == first.Length ? root.transform : root.transform.Find(path.Substring(first.Length + 1));
                        if (found != null && found.gameObject.activeInHierarchy)
                        {
                            return found.gameObject;
                        }
                    }
                }
                return null;
            }
            return Engine.AllGameObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws a
            // UnityException for it.
            return Engine.AllGameObjects().FirstOrDefault(g => g._tag == tag && g.activeInHierarchy);
        }
    }
}
