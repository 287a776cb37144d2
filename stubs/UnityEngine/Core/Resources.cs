// Stand-in for Unity's Resources: assets are read from the files under src/Resources (text files as
// TextAssets, images and sounds by their headers). Art that is not shipped (sprites, textures,
// materials, sounds, plain prefabs) comes back as a blank placeholder named by its path; prefabs
// with components are the ones the host registers, as the project's prefab files would hold them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(_bytes); }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        private readonly Object _asset;

        internal ResourceRequest(Object asset) : base(() => true)
        {
            _asset = asset;
        }

        public Object asset
        {
            get { return _asset; }
        }
    }

    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml", ".fnt" };
        private static readonly Dictionary<string, Object> _registered = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        private static string Root
        {
            get { return Path.Combine(Application.SourcePath, "Resources"); }
        }

        // The host's scene setup registers the prefabs the project's prefab files would hold.
        internal static void Register(string path, Object asset)
        {
            _registered[path] = asset;
        }

        internal static void Clear()
        {
            _registered.Clear();
            _loaded.Clear();
        }

        private static string FindFile(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            if (_loaded.TryGetValue(key, out Object cached) && cached)
            {
                return cached;
            }
            Object asset = LoadUncached(path, systemTypeInstance);
            if (asset != null)
            {
                _loaded[key] = asset;
            }
            return asset;
        }

        private static Object LoadUncached(string path, Type type)
        {
            if (_registered.TryGetValue(path, out Object registered) && registered)
            {
                if (type.IsInstanceOfType(registered))
                {
                    return registered;
                }
                if (registered is GameObject prefab && typeof(Component).IsAssignableFrom(type))
                {
                    return prefab.GetComponent(type);
                }
            }
            string file = FindFile(path);
            string name = Path.GetFileName(path);
            if (file != null && TextExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()))
            {
                if (type.IsAssignableFrom(typeof(TextAsset)))
                {
                    return new TextAsset(File.ReadAllBytes(file)) { name = name };
                }
                return null;
            }
            if (type == typeof(AudioClip))
            {
                return AudioClip.FromFile(file, name);
            }
            if (type == typeof(Object) && file == null)
            {
                return null;
            }
            return Placeholder(type, file, name);
        }

        // A blank asset of the asked type, for art the project does not ship.
        internal static Object Placeholder(Type type, string file, string name)
        {
            if (type == typeof(Sprite) || type == typeof(Object))
            {
                Texture2D tex = file != null ? Texture2D.FromFile(file) : new Texture2D(4, 4);
                tex.name = name;
                Sprite s = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                s.name = name;
                return s;
            }
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                Texture2D tex = file != null ? Texture2D.FromFile(file) : new Texture2D(4, 4);
                tex.name = name;
                return tex;
            }
            if (type == typeof(GameObject))
            {
                return EngineHost.NewPrefab(name);
            }
            if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                && type != typeof(TextAsset))
            {
                Object o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
                return o;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return LoadAll(path, typeof(T)).Cast<T>().ToArray();
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var result = new List<Object>();
            string dir = Path.Combine(Root, path);
            string prefix = path.TrimEnd('/') + "/";
            foreach (KeyValuePair<string, Object> item in _registered)
            {
                if (item.Key.StartsWith(prefix) && systemTypeInstance.IsInstanceOfType(item.Value))
                {
                    result.Add(item.Value);
                }
            }
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
                {
                    if (file.EndsWith(".meta"))
                    {
                        continue;
                    }
                    Object o = Load(prefix + Path.GetFileNameWithoutExtension(file), systemTypeInstance);
                    if (o != null && !result.Contains(o))
                    {
                        result.Add(o);
                    }
                }
            }
            return result.ToArray();
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest(Load(path, type));
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation(() => true);
        }
    }
}
