// Stand-in for PathologicalGames' PoolManager: named SpawnPools (MonoBehaviours that register
// themselves in PoolManager.Pools on Awake), each holding one PrefabPool per prefab. Spawn reuses
// a despawned instance (or makes one), places it, activates it and puts it under the given parent
// (else the pool's transform); Despawn puts it under the given parent (else the pool's transform)
// and deactivates it. A prefab is found by reference or by name; a prefab name the pool has no
// pool for becomes a placeholder prefab (Scene.MakePrefab) with a pool of its own.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// Holds each SpawnPool by name from its Awake until its OnDestroy or an engine reset, and each
    /// pool hands out and takes back instances through one PrefabPool per prefab, which moves them
    /// between its spawned and despawned lists and turns them on or off as they move.
    /// </summary>
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
        static PoolManager() { EngineLoop.ResetHooks += Pools.Clear; }
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                if (pools.TryGetValue(key, out var p)) return p;
                throw new KeyNotFoundException("A Pool with the name '" + key + "' not found. \nPools=" + string.Join(", ", pools.Keys));
            }
        }

        // Destroys the pool's GameObject (at the end of the frame); the pool then leaves the list
        // and destroys its instances.
        public bool Destroy(string poolName)
        {
            if (!pools.TryGetValue(poolName, out var p))
            {
                Debug.LogError("PoolManager: Unable to destroy '" + poolName + "'. Not in PoolManager");
                return false;
            }
            Object.Destroy(p.gameObject);
            return true;
        }

        internal void Add(SpawnPool pool)
        {
            if (pools.ContainsKey(pool.poolName)) { Debug.LogError("A pool with the name " + pool.poolName + " already exists."); return; }
            pools[pool.poolName] = pool;
        }
        internal void Remove(SpawnPool pool)
        {
            if (pool.poolName != null && pools.TryGetValue(pool.poolName, out var p) && ReferenceEquals(p, pool)) pools.Remove(pool.poolName);
        }
        internal void Clear() => pools.Clear();
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name.Replace("(Clone)", "");
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
            foreach (var pp in prefabPools) pp.SelfDestruct();
            prefabPools.Clear();
        }

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (Find(prefabPool.prefab, prefabPool.prefab.name) != null)
            {
                Debug.LogError("Prefab '" + prefabPool.prefab.name + "' is already in SpawnPool '" + poolName + "'.");
                return;
            }
            prefabPool.spawnPool = this;
            prefabPools.Add(prefabPool);
            prefabPool.Preload();
        }

        public Transform Spawn(string prefabName, Transform parent) => Spawn(prefabName, Vector3.zero, Quaternion.identity, parent);
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot) => Spawn(prefabName, pos, rot, null);
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent)
        {
            var pp = Find(null, prefabName);
            // A prefab name that no PrefabPool holds gets a placeholder prefab and a pool of its
            // own in this stub, unlike PoolManager, where spawning an unknown prefab name throws
            // KeyNotFoundException from the pool's prefab dictionary.
            if (pp == null)
            {
                pp = new PrefabPool(Scene.MakePrefab(prefabName, null).transform);
                CreatePrefabPool(pp);
            }
            return Spawn(pp, pos, rot, parent);
        }
        public Transform Spawn(GameObject prefab, Transform parent) => Spawn(prefab.transform, Vector3.zero, Quaternion.identity, parent);
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) => Spawn(prefab, pos, rot, null);
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            var pp = Find(prefab, prefab.name);
            if (pp == null)
            {
                pp = new PrefabPool(prefab);
                CreatePrefabPool(pp);
            }
            return Spawn(pp, pos, rot, parent);
        }

        // Plays the spawned copy; it goes back to the pool when it stops playing or its clip's
        // length has passed.
        public AudioSource Spawn(AudioSource prefab)
        {
            var inst = Spawn(prefab.transform, Vector3.zero, Quaternion.identity, null);
            if (inst == null) return null;
            var src = inst.GetComponent<AudioSource>();
            src.Play();
            StartCoroutine(ListenForAudioStop(src));
            return src;
        }

        IEnumerator ListenForAudioStop(AudioSource src)
        {
            float end = Time.time + (src.clip != null ? src.clip.length : 0f);
            yield return null;
            while (src && src.isPlaying && Time.time < end) yield return null;
            if (!src) yield break;
            src.Stop();
            if (IsSpawned(src.transform)) Despawn(src.transform, transform);
        }

        Transform Spawn(PrefabPool pp, Vector3 pos, Quaternion rot, Transform parent)
        {
            var inst = pp.SpawnInstance(pos, rot);
            if (inst == null) return null;
            if (parent != null) inst.parent = parent;
            else if (inst.parent != transform) inst.parent = transform;
            return inst;
        }

        public void Despawn(Transform instance, Transform parent)
        {
            if (!instance) { Debug.LogError("SpawnPool " + poolName + ": cannot despawn a destroyed instance"); return; }
            var pp = prefabPools.FirstOrDefault(p => p.spawned.Contains(instance));
            if (pp == null)
            {
                if (prefabPools.Any(p => p.despawned.Contains(instance)))
                    Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " has already been despawned. You cannot despawn something more than once!");
                else
                    Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " not found in SpawnPool");
                return;
            }
            instance.parent = parent;
            pp.DespawnInstance(instance);
        }

        public void DespawnAll()
        {
            foreach (var pp in prefabPools.ToList())
                foreach (var inst in pp.spawned.ToList())
                    if (inst) Despawn(inst, transform);
        }

        bool IsSpawned(Transform instance) => prefabPools.Any(p => p.spawned.Contains(instance));

        PrefabPool Find(Transform prefab, string name) =>
            prefabPools.FirstOrDefault(p => prefab != null && p.prefab == prefab) ?? prefabPools.FirstOrDefault(p => p.prefab && p.prefab.name == name);
    }

    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool limitInstances;
        public int limitAmount = 100;

        internal SpawnPool spawnPool;
        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool() { }
        public PrefabPool(Transform prefab) { this.prefab = prefab; }

        int TotalCount => spawned.Count + despawned.Count;

        internal void Preload()
        {
            while (TotalCount < preloadAmount)
            {
                if (limitInstances && TotalCount >= limitAmount) break;
                DespawnInstance(SpawnNew(Vector3.zero, Quaternion.identity));
            }
        }

        internal Transform SpawnInstance(Vector3 pos, Quaternion rot)
        {
            spawned.RemoveAll(t => !t);
            despawned.RemoveAll(t => !t);
            if (despawned.Count == 0)
            {
                if (limitInstances && TotalCount >= limitAmount) return null;
                var created = SpawnNew(pos, rot);
                created.gameObject.SetActive(true);
                return created;
            }
            var inst = despawned[0];
            despawned.RemoveAt(0);
            spawned.Add(inst);
            inst.position = pos;
            inst.rotation = rot;
            inst.gameObject.SetActive(true);
            return inst;
        }

        Transform SpawnNew(Vector3 pos, Quaternion rot)
        {
            var inst = Object.Instantiate(prefab.gameObject, pos, rot).transform;
            inst.name += (TotalCount + 1).ToString("#000");
            inst.parent = spawnPool.transform;
            spawned.Add(inst);
            return inst;
        }

        internal void DespawnInstance(Transform inst)
        {
            spawned.Remove(inst);
            despawned.Add(inst);
            inst.gameObject.SetActive(false);
        }

        internal void SelfDestruct()
        {
            foreach (var t in spawned.Concat(despawned)) if (t) Object.Destroy(t.gameObject);
            spawned.Clear(); despawned.Clear();
        }
    }
}
