// Stand-in for PathologicalGames' PoolManager: PoolManager.Pools[name] is the SpawnPool of that
// name (one a scene registers with its prefab list, or an empty one made on first use). Spawn
// reuses a despawned instance of the prefab or instantiates one under the pool, and activates it;
// Despawn deactivates it and keeps it for the next Spawn. Spawn(string) finds the prefab by name
// among the pool's prefab list and the prefabs spawned from it before.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> _pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                if (!_pools.TryGetValue(poolName, out SpawnPool pool) || pool == null)
                {
                    // The pool registers itself from its GameObject's name ("<name>Pool").
                    pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
                }
                return pool;
            }
        }

        internal void Add(SpawnPool pool)
        {
            _pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            if (_pools.TryGetValue(pool.poolName, out SpawnPool have) && ReferenceEquals(have, pool))
            {
                _pools.Remove(pool.poolName);
            }
        }
    }

    // One entry of a pool's prefab list, as a scene sets it.
    [Serializable]
    public class PrefabPool
    {
        public Transform prefab;
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

        private readonly List<Transform> _spawned = new List<Transform>();
        private readonly List<Transform> _despawned = new List<Transform>();
        private readonly Dictionary<Transform, Transform> _prefabOf = new Dictionary<Transform, Transform>();
        private readonly List<Transform> _knownPrefabs = new List<Transform>();

        private void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                poolName = gameObject.name.Replace("(Clone)", "").Replace("Pool", "");
            }
            PoolManager.Pools.Add(this);
        }

        private void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(Transform prefab)
        {
            Transform instance = null;
            for (int i = 0; i < _despawned.Count; i++)
            {
                Transform candidate = _despawned[i];
                if (candidate != null && _prefabOf.TryGetValue(candidate, out Transform source) && source == prefab)
                {
                    instance = candidate;
                    _despawned.RemoveAt(i);
                    break;
                }
            }
            if (instance == null)
            {
                instance = Instantiate(prefab, transform);
                _prefabOf[instance] = prefab;
                if (!_knownPrefabs.Contains(prefab))
                {
                    _knownPrefabs.Add(prefab);
                }
            }
            else if (instance.parent != transform)
            {
                instance.SetParent(transform, false);
            }
            instance.position = Vector3.zero;
            instance.rotation = Quaternion.identity;
            _spawned.Add(instance);
            instance.gameObject.SetActive(true);
            return instance;
        }

        public Transform Spawn(string prefabName)
        {
            foreach (PrefabPool option in _perPrefabPoolOptions)
            {
                if (option != null && option.prefab != null && option.prefab.name == prefabName)
                {
                    return Spawn(option.prefab);
                }
            }
            foreach (Transform prefab in _knownPrefabs)
            {
                if (prefab != null && prefab.name == prefabName)
                {
                    return Spawn(prefab);
                }
            }
            throw new KeyNotFoundException("SpawnPool " + poolName + ": no prefab named '" + prefabName + "' in this pool.");
        }

        // Plays the spawned source, and despawns it once it has stopped playing.
        public AudioSource Spawn(AudioSource prefab)
        {
            Transform instance = Spawn(prefab.transform);
            AudioSource source = instance.GetComponent<AudioSource>();
            source.Play();
            StartCoroutine(DespawnWhenStopped(source));
            return source;
        }

        public void Despawn(Transform instance)
        {
            if (!_spawned.Remove(instance))
            {
                Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool.");
                return;
            }
            instance.gameObject.SetActive(false);
            if (instance.parent != transform)
            {
                instance.SetParent(transform, false);
            }
            _despawned.Add(instance);
        }

        private IEnumerator DespawnWhenStopped(AudioSource source)
        {
            yield return null;
            while (source != null && source.isPlaying)
            {
                yield return null;
            }
            if (source != null && _spawned.Contains(source.transform))
            {
                Despawn(source.transform);
            }
        }
    }
}
