using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.match.pooling
{
	/// <summary>
	/// The pools of several prefabs, found by prefab. A prefab with no pool gets no instance and
	/// takes none back.
	/// </summary>
	public class PrefabPoolGrouping<T> where T : Component
	{
		private readonly Dictionary<T, PrefabPool<T>> pools = new Dictionary<T, PrefabPool<T>>();

		public PrefabPoolGrouping(params PrefabPool<T>[] pools)
		{
			foreach (var pool in pools)
			{
				this.pools[pool.Prefab] = pool;
			}
		}

		public bool RequestInstance(T prefab, out T instance)
		{
			PrefabPool<T> pool;
			if (prefab != null && pools.TryGetValue(prefab, out pool))
			{
				return pool.Request(out instance);
			}
			instance = null;
			return false;
		}

		public bool ReleaseInstance(T prefab, T instance)
		{
			PrefabPool<T> pool;
			return prefab != null && pools.TryGetValue(prefab, out pool) && pool.Release(instance);
		}

		public void EmptyPool(T prefab, ref Queue<T> bucket)
		{
			PrefabPool<T> pool;
			if (prefab != null && pools.TryGetValue(prefab, out pool))
			{
				pool.Empty(bucket);
			}
		}
	}
}
