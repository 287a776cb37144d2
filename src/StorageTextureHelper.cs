/*
 * Keeps an in-memory cache of avatar textures keyed by id, backed by PNG files in an avatar folder
 * under the persistent data path. GetTextureItem checks memory first, then disk, and
 * AddTextureItem caches textures and writes them to disk. Callers get textures through a
 * TextureItem, which records each caller so LateUpdate can free unused textures once the cache
 * passes its limit.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class StorageTextureHelper : SingletonPersistent<StorageTextureHelper>
{
    /// <summary>
    /// Set in Start, so the file methods depend on Start having run first.
    /// </summary>
    private string Path;

    public class TextureItem
    {
        public TextureItem(string id, Texture2D texture)
        {
            Id = id;
            _texture = texture;
            _users = new List<MonoBehaviour>();
        }

        private Texture2D _texture;

        public string Id { get; private set; }

        private bool _isDestroy;

        private List<MonoBehaviour> _users;

        /// <summary>
        /// Each call registers the caller, even repeatedly, and the texture is kept while any
        /// registered user still exists.
        /// </summary>
        public Texture2D GetTexture(MonoBehaviour monoBehaviour)
        {
            _users.Add(monoBehaviour);

            return _texture;
        }

        /// <summary>
        /// Returns true when the item can be dropped: its texture is already gone, or every user
        /// was destroyed, in which case the texture is destroyed here. Unity's overloaded null
        /// check catches destroyed users.
        /// </summary>
        public bool CheckDispose()
        {
            if (_texture != null)
            {
                for (var i = _users.Count - 1; i >= 0; i--)
                {
                    var user = _users[i];
                    if (user == null || user.gameObject == null)
                    {
                        _users.RemoveAt(i);
                    }
                }

                if (_users.Count == 0)
                {
                    Destroy(_texture);
                    return true;
                }

                return false;
            }

            return true;
        }

    }

    private Dictionary<string, TextureItem> _storageTextures = new Dictionary<string, TextureItem>();

    /// <summary>
    /// Eviction only starts once the cache holds more than this many items.
    /// </summary>
    private const int LIMIT = 50;

    private string _oldName;

    private void Start()
    {
        _oldName = gameObject.name;

        Path = Application.persistentDataPath + "/" + "avatar";
        Directory.CreateDirectory(Path);
    }

    public TextureItem GetTextureItem(string id)
    {
        if (!_storageTextures.ContainsKey(id))
        {
            // A texture found on disk goes through AddTextureItem, which also rewrites its file.
            var texture = GetTexture2DByIdLocal(id);
            if (texture != null)
            {
                AddTextureItem(id, texture);

                return _storageTextures[id];
            }
            else
            {
                return null;
            }
        }
        else
        {
            return _storageTextures[id];
        }
    }

    public Texture2D GetTexture2DByIdLocal(string id) {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }

        var filePath = Path + "/" + id;
        if (File.Exists(filePath))
        {
            return LoadPNG(filePath);
        }

        return null;
    }

    public void SaveTextureLocal(string id, Texture2D texture) {
        if (string.IsNullOrEmpty(id))
        {
            return;
        }

        var filePath = Path + "/" + id;
        var data = texture.EncodeToPNG();
        File.WriteAllBytes(filePath, data);
    }

    public static Texture2D LoadPNG(string filePath)
    {
        Texture2D tex = null;
        if (File.Exists(filePath))
        {
            var fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            tex.LoadImage(fileData);  //..this will auto-resize the texture dimensions.
            return tex;
        }
        return tex;
    }
    public TextureItem AddTextureItem(string id, Texture2D texture)
    {
        if (!_storageTextures.ContainsKey(id))
        {
            var item = new TextureItem(id, texture);
            _storageTextures.Add(id, item);

            SaveTextureLocal(id, texture);
            return item;
        }
        else
        {
            // For an existing id the file is overwritten with the new image, but the cached item
            // keeps its old texture and the passed one is destroyed, so callers must not use it
            // afterwards.
            SaveTextureLocal(id, texture);
            Destroy(texture);

            return _storageTextures[id];
        }
    }

    private void LateUpdate()
    {
        if (_storageTextures.Count > LIMIT)
        {
            foreach(string id in _storageTextures.Keys)
            {
                if (_storageTextures[id].CheckDispose())
                {
                    _storageTextures.Remove(id);
                    // Removing from the dictionary invalidates the enumerator, so the loop must
                    // stop here, and at most one item is evicted per frame.
                    break;
                }
            }
        }
    }
}
