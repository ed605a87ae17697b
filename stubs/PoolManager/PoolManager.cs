// Stand-in for PathologicalGames PoolManager: named SpawnPools that really reuse instances.
// Despawn deactivates an instance and keeps it under the pool; Spawn reactivates a kept one before
// it instantiates a new one. OnSpawned/OnDespawned go to the instance as messages.
using System;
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
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		/// <summary>A pool whose GameObject was destroyed counts as gone.</summary>
		public bool ContainsKey(string poolName)
		{
			SpawnPool p;
			return pools.TryGetValue(poolName, out p) && p != null;
		}

		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool p;
				if (pools.TryGetValue(poolName, out p) && p != null) return p;
				Debug.LogError("PoolManager: there is no pool named \"" + poolName + "\".");
				return null;
			}
		}

		internal void add(SpawnPool pool) { pools[pool.poolName] = pool; }

		internal void remove(SpawnPool pool, string poolName)
		{
			SpawnPool p;
			if (pools.TryGetValue(poolName, out p) && ReferenceEquals(p, pool)) pools.Remove(poolName);
		}
	}

	/// <summary>
	/// A pool in the scene. It registers in PoolManager.Pools on Awake under poolName, or under its
	/// GameObject's name without a trailing "Pool". perPrefabPoolOptions are the prefabs it starts with.
	/// </summary>
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = string.Empty;
		public List<PrefabPool> perPrefabPoolOptions = new List<PrefabPool>();
		readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

		string registeredName;

		void Awake() { setup(); }

		// Again in Start, for a poolName or prefab list filled in after Awake.
		void Start() { setup(); }

		void setup()
		{
			if (string.IsNullOrEmpty(poolName))
			{
				string n = gameObject.name;
				poolName = n.EndsWith("Pool") ? n.Substring(0, n.Length - 4) : n;
			}
			if (registeredName != poolName)
			{
				if (registeredName != null) PoolManager.Pools.remove(this, registeredName);
				PoolManager.Pools.add(this);
				registeredName = poolName;
			}
			foreach (var p in perPrefabPoolOptions)
				if (p != null && p.prefab != null && GetPrefabPool(p.prefab) == null) CreatePrefabPool(p);
		}

		void OnDestroy() { if (registeredName != null) PoolManager.Pools.remove(this, registeredName); }

		public PrefabPool GetPrefabPool(Transform prefab)
		{
			foreach (var p in prefabPools) if (p.prefab == prefab) return p;
			return null;
		}

		/// <summary>Adds the prefab's pool and preloads preloadAmount inactive instances.</summary>
		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (GetPrefabPool(prefabPool.prefab) != null)
			{
				Debug.LogError("PoolManager: pool \"" + poolName + "\" already has a prefab pool for " + prefabPool.prefab.name + ".");
				return;
			}
			prefabPool.pool = this;
			prefabPools.Add(prefabPool);
			for (int i = prefabPool.totalCount; i < prefabPool.preloadAmount; i++)
			{
				Transform inst = prefabPool.instantiate(transform.position, transform.rotation);
				inst.gameObject.SetActive(false);
				prefabPool.despawned.Add(inst);
			}
		}

		public Transform Spawn(string prefabName)
		{
			foreach (var p in prefabPools)
				if (p.prefab != null && p.prefab.name == prefabName) return Spawn(p.prefab, p.prefab.position, p.prefab.rotation);
			Debug.LogError("PoolManager: pool \"" + poolName + "\" has no prefab named \"" + prefabName + "\".");
			return null;
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, pos, rot, null); }

		/// <summary>Reuses a despawned instance of the prefab, or makes one. Null when limitInstances is full.</summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			PrefabPool pp = GetPrefabPool(prefab);
			if (pp == null)
			{
				pp = new PrefabPool(prefab);
				CreatePrefabPool(pp);
			}
			pp.despawned.RemoveAll(t => t == null);
			pp.spawned.RemoveAll(t => t == null);
			Transform inst;
			if (pp.despawned.Count > 0)
			{
				inst = pp.despawned[0];
				pp.despawned.RemoveAt(0);
				inst.position = pos;
				inst.rotation = rot;
			}
			else
			{
				if (pp.limitInstances && pp.totalCount >= pp.limitAmount) return null;
				inst = pp.instantiate(pos, rot);
			}
			inst.parent = parent != null ? parent : transform;
			pp.spawned.Add(inst);
			inst.gameObject.SetActive(true);
			inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform instance) { Despawn(instance, null); }

		/// <summary>Deactivates the instance and keeps it for reuse, under parent or else the pool.</summary>
		public void Despawn(Transform instance, Transform parent)
		{
			foreach (var pp in prefabPools)
			{
				if (!pp.spawned.Remove(instance)) continue;
				instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
				instance.gameObject.SetActive(false);
				instance.parent = parent != null ? parent : transform;
				pp.despawned.Add(instance);
				return;
			}
			Debug.LogError("PoolManager: " + instance.name + " was not spawned by pool \"" + poolName + "\".");
		}
	}

	/// <summary>The options and the instances of one prefab in a pool. Culling is not run.</summary>
	[Serializable]
	public class PrefabPool
	{
		public Transform prefab;
		public int preloadAmount = 1;
		public bool limitInstances;
		public int limitAmount = 100;
		public bool cullDespawned;
		public int cullAbove = 50;
		public int cullDelay = 60;
		public int cullMaxPerPass = 5;
		internal SpawnPool pool;
		internal readonly List<Transform> spawned = new List<Transform>();
		internal readonly List<Transform> despawned = new List<Transform>();

		public PrefabPool() { }
		public PrefabPool(Transform prefab) { this.prefab = prefab; }

		internal int totalCount { get { return spawned.Count + despawned.Count; } }

		internal Transform instantiate(Vector3 pos, Quaternion rot)
		{
			var inst = (Transform)UnityEngine.Object.Instantiate(prefab, pos, rot);
			inst.name = prefab.name + (totalCount + 1).ToString("000");
			inst.parent = pool.transform;
			return inst;
		}
	}
}
