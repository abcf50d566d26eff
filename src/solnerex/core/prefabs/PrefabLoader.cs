/*
 * Turns a metadata matcher into a prefab loaded from Resources. The subclass supplies the lookup
 * asset, and the first matching entry's ResourcePath is loaded either at once or as an
 * asynchronous request. When nothing matches, or the synchronous load finds no asset, a warning is
 * logged and null is returned.
 */
namespace solnerex.core.prefabs
{
	using System;
	using UnityEngine;

    public abstract class PrefabLoader<T, MetaType, MonoType> : MonoBehaviour
		where T : PrefabLookup<MetaType, MonoType>
        where MetaType : struct
		where MonoType : UnityEngine.Object, IPrefabMetadata<MetaType>
	{
		protected abstract T lookup { get; }

        public MonoType GetPrefab(IMetadataMatcher<MetaType> matcher)
		{
			MonoType result;
            PrefabLookupEntry<MetaType> entry;
			// The abstract getter is read once into a local and then used for the whole call.
			var lookup = this.lookup;
			if (lookup.TryGetFirst(matcher, out entry))
			{
				result = getPrefabForEntry(entry);
			}
			else
			{
				Debug.LogWarning("Could not find match: " + matcher, this);
				result = null;
			}

			return result;
		}
        protected MonoType getPrefabForEntry(PrefabLookupEntry<MetaType> entry)
		{
			// Resources.Load returns null when no asset of type MonoType exists at the path.
			var result = Resources.Load<MonoType>(entry.ResourcePath);
			if (result == null)
			{
				Debug.LogWarning("Could not load prefab: " + entry.ResourcePath, this);
			}

			return result;
		}

        public ResourceRequest GetPrefabAsync(IMetadataMatcher<MetaType> matcher)
		{
			ResourceRequest result;
            PrefabLookupEntry<MetaType> entry;
			var lookup = this.lookup;
			if (lookup.TryGetFirst(matcher, out entry))
			{
				// The request is untyped, so callers must cast its asset when it completes. A bad
				// path shows up there as a null asset, not as a null return.
				result = Resources.LoadAsync(entry.ResourcePath);
			}
			else
			{
                Debug.LogWarning("Could not find match: " + matcher, this);
				result = null;
			}

			return result;
		}
	}
}
