using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.match.pooling
{
	/// <summary>
	/// Inactive instances of one prefab under a parent, made up front. A growing pool makes a new
	/// instance when it is empty and takes back every instance; a fixed pool hands out none when
	/// empty and takes back no more than its size.
	/// </summary>
	public class PrefabPool<T> where T : Component
	{
		public readonly T Prefab;
		private readonly Transform parent;
		private readonly int size;
		private readonly bool grow;
		private readonly Queue<T> pooled = new Queue<T>();

		public PrefabPool(T prefab, Transform parent, int size, bool grow)
		{
			this.Prefab = prefab;
			this.parent = parent;
			this.size = size;
			this.grow = grow;
			for (int i = 0; i < size; i++)
			{
				Release(GameObjectUtil.Instantiate(prefab, parent));
			}
		}

		public bool Request(out T instance)
		{
			if (pooled.Count > 0)
			{
				instance = pooled.Dequeue();
			}
			else if (grow)
			{
				instance = GameObjectUtil.Instantiate(Prefab, parent);
			}
			else
			{
				instance = null;
				return false;
			}
			instance.gameObject.SetActive(true);
			return true;
		}

		public bool Release(T instance)
		{
			if (!grow && pooled.Count >= size)
			{
				return false;
			}
			instance.gameObject.SetActive(false);
			instance.transform.parent = parent;
			pooled.Enqueue(instance);
			return true;
		}

		/// <summary>
		/// Destroys every pooled instance and hands them to bucket.
		/// </summary>
		public void Empty(Queue<T> bucket)
		{
			while (pooled.Count > 0)
			{
				var instance = pooled.Dequeue();
				Object.Destroy(instance.gameObject);
				bucket.Enqueue(instance);
			}
		}
	}
}
