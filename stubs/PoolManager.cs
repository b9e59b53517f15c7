// Stand-in for PoolManager (PathologicalGames), the object-pooling library, which cannot be had here.
// Written from what Hero or Dead calls (PoolManager.Pools[name], SpawnPool.prefabs[name], Spawn, Despawn, the
// OnSpawned / OnDespawned messages), not from the library's code.
// A pool keeps, per prefab, the copies it has made: Spawn reuses a despawned copy (or instantiates a new one, named
// "X(Clone)"), places, activates and parents it under the pool's object, then broadcasts OnSpawned to it;
// Despawn broadcasts OnDespawned and deactivates it. The host (the stand-in for the Unity player) makes the pools
// with PoolManager.Pools.Create(name) and registers prefabs with CreatePrefabPool(new PrefabPool(prefab)).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	// The live pools by name; a pool whose object is destroyed leaves it.
	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		void Prune()
		{
			foreach (var k in pools.Where(kv => kv.Value == null).Select(kv => kv.Key).ToList()) pools.Remove(k);
		}
		public SpawnPool this[string poolName]
		{
			get
			{
				Prune();
				if (!pools.TryGetValue(poolName, out var p)) throw new KeyNotFoundException("A Pool with the name '" + poolName + "' not found. Pools: " + string.Join(", ", pools.Keys));
				return p;
			}
		}

		/// <summary>For the host: a new pool on a new object "&lt;poolName&gt;Pool" at the origin.</summary>
		public SpawnPool Create(string poolName)
		{
			var go = new GameObject(poolName + "Pool");
			go.SetActive(false);
			var pool = go.AddComponent<SpawnPool>();
			pool.poolName = poolName;
			go.SetActive(true); // wakes: registers under poolName
			return pool;
		}

		internal void Add(SpawnPool pool)
		{
			Prune();
			if (pools.TryGetValue(pool.poolName, out var other) && !ReferenceEquals(other, pool))
				Debug.LogError("A pool with the name '" + pool.poolName + "' already exists; the new one replaces it.");
			pools[pool.poolName] = pool;
		}
		internal void Remove(SpawnPool pool)
		{
			if (pool.poolName != null && pools.TryGetValue(pool.poolName, out var p) && ReferenceEquals(p, pool)) pools.Remove(pool.poolName);
		}
	}

	// The registered prefabs of a pool, by name.
	public class PrefabsDict
	{
		internal readonly Dictionary<string, Transform> items = new Dictionary<string, Transform>();
		public Transform this[string prefabName]
		{
			get
			{
				if (!items.TryGetValue(prefabName, out var t)) throw new KeyNotFoundException("A Prefab with the name '" + prefabName + "' does not exist in the pool.");
				return t;
			}
		}
	}

	// One prefab of a pool and the copies made of it.
	public class PrefabPool
	{
		public Transform prefab;
		internal readonly List<Transform> spawned = new List<Transform>();
		internal readonly List<Transform> despawned = new List<Transform>();
		public PrefabPool(Transform prefab) { this.prefab = prefab; }
		internal static int IndexOf(List<Transform> list, Transform t) => list.FindIndex(x => ReferenceEquals(x, t));
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public PrefabsDict prefabs { get; } = new PrefabsDict();

		readonly List<PrefabPool> prefabPools = new List<PrefabPool>();
		readonly Dictionary<Transform, PrefabPool> owner = new Dictionary<Transform, PrefabPool>(ReferenceEqualityComparer.Instance);
		// how many times each copy was spawned or despawned: a delayed despawn belongs to one spawn
		readonly Dictionary<Transform, int> turns = new Dictionary<Transform, int>(ReferenceEqualityComparer.Instance);
		readonly List<(Transform t, int turn, float at)> timed = new List<(Transform, int, float)>();

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName)) poolName = name.Replace("(Clone)", "").Replace("Pool", "");
			PoolManager.Pools.Add(this);
		}
		void OnDestroy() { PoolManager.Pools.Remove(this); }

		/// <summary>For the host: registers a prefab under its name.</summary>
		public PrefabPool CreatePrefabPool(PrefabPool prefabPool)
		{
			var known = prefabPools.FirstOrDefault(p => ReferenceEquals(p.prefab, prefabPool.prefab));
			if (known != null) return known;
			prefabPools.Add(prefabPool);
			prefabs.items[prefabPool.prefab.name] = prefabPool.prefab;
			return prefabPool;
		}

		public Transform Spawn(Transform prefab) => Spawn(prefab, Vector3.zero, Quaternion.identity);

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			if (prefab == null) throw new ArgumentNullException(nameof(prefab), "SpawnPool " + poolName + ": no prefab to spawn");
			// a prefab not registered yet gets its own prefab pool, as the real one does
			PrefabPool pp = prefabPools.FirstOrDefault(p => ReferenceEquals(p.prefab, prefab)) ?? CreatePrefabPool(new PrefabPool(prefab));
			pp.spawned.RemoveAll(t => t == null);
			pp.despawned.RemoveAll(t => t == null);
			Transform inst;
			if (pp.despawned.Count > 0) {
				inst = pp.despawned[0];
				pp.despawned.RemoveAt(0);
				if (!ReferenceEquals(inst.parent, transform)) inst.SetParent(transform, true);
				inst.position = pos;
				inst.rotation = rot;
				inst.gameObject.SetActive(true);
			} else {
				inst = Instantiate(prefab, pos, rot);
				owner[inst] = pp;
				inst.gameObject.SetActive(true);
				inst.SetParent(transform, true);
			}
			pp.spawned.Add(inst);
			Turn(inst);
			inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			if (instance == null) { Debug.LogError("SpawnPool " + poolName + ": cannot despawn a destroyed or null object"); return; }
			if (!owner.TryGetValue(instance, out var pp)) {
				Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " not found in SpawnPool");
				return;
			}
			int i = PrefabPool.IndexOf(pp.spawned, instance);
			if (i < 0) {
				Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " has already been despawned. You cannot despawn something more than once!");
				return;
			}
			pp.spawned.RemoveAt(i);
			pp.despawned.Add(instance);
			Turn(instance);
			instance.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
		}

		// Despawns after that many seconds of game time, unless it is despawned (or despawned and spawned again) meanwhile.
		public void Despawn(Transform instance, float seconds)
		{
			if (instance == null || !IsSpawned(instance)) { Despawn(instance); return; }
			timed.Add((instance, turns[instance], Time.time + seconds));
		}

		public bool IsSpawned(Transform instance) =>
			instance != null && owner.TryGetValue(instance, out var pp) && PrefabPool.IndexOf(pp.spawned, instance) >= 0;

		void Turn(Transform t) { turns[t] = turns.TryGetValue(t, out int n) ? n + 1 : 1; }

		void Update()
		{
			if (timed.Count == 0) return;
			float now = Time.time;
			var due = timed.Where(d => d.at <= now).ToList();
			timed.RemoveAll(d => d.at <= now);
			foreach (var d in due)
				if (d.t != null && turns.TryGetValue(d.t, out int turn) && turn == d.turn && IsSpawned(d.t)) Despawn(d.t);
		}
	}
}
