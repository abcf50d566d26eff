/*
 * Owns the one AssetCache shared by every AssetReference it hands out and keeps that cache
 * bounded. Each frame, Update disposes and drops references whose source has died. Then, if the
 * cache holds more than cacheSize entries, it evicts the excess from entries that no live
 * reference currently holds. Disabling the component disposes all references and empties the
 * cache.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using UnityEngine;
using Object = UnityEngine.Object;

namespace solnerex.u5bundles.bundles.caching
{
    public class AssetCacheProvider : MonoBehaviour
    {
        [SerializeField] private int cacheSize = 60;
        [SerializeField] private int lowMemCacheSize = 15;

        private readonly HashSet<IDisposableAssetReference> oldRequesters = new HashSet<IDisposableAssetReference>();
        private readonly HashSet<Object> referencedAssets = new HashSet<Object>();
        private readonly List<KeyValuePair<string, Object>> unreferencedCache = new List<KeyValuePair<string, Object>>();

        private readonly AssetCache assetCache = new AssetCache();
        private readonly HashSet<IDisposableAssetReference> requesters = new HashSet<IDisposableAssetReference>();

        private void Awake()
        {
            // Devices flagged as minimum-spec for memory use the smaller lowMemCacheSize limit.
            // This needs a MemoryWatchdog to be findable at Awake.
            if (Finder.FindOrThrow<MemoryWatchdog>().isMemoryMinSpecDevice())
            {
                cacheSize = lowMemCacheSize;
            }
        }

        public IAssetReference<T> GetReference<T>(IReferenceTracker source) where T : Object
        {
            var reference = new AssetReference<T>(source, assetCache);
            requesters.Add(reference);
            return reference;
        }
        
        private static bool isDead(IAssetReference reference)
        {
            return !reference.StillAlive();
        }

        private void Update()
        {
            // Dead references are gathered into oldRequesters first, because requesters cannot be
            // changed while it is being enumerated.
            oldRequesters.UnionWith(requesters.Where(isDead));
            foreach (var requester in oldRequesters)
            {
                requester.Dispose();
            }
            requesters.ExceptWith(oldRequesters);
            oldRequesters.Clear();

            if (assetCache.Count > cacheSize)
            {
                referencedAssets.UnionWith(requesters.Select(r => r.Asset).Where(a => a != null));
                // For example, cacheSize 60 with 64 entries takes the first 4 entries, in
                // dictionary order, whose object no live reference holds. If fewer are
                // unreferenced, fewer are removed and the cache stays over the limit. Candidates
                // are copied to a list before removal so the dictionary is not changed while it is
                // enumerated.
                unreferencedCache.AddRange(assetCache.Where(pair => !referencedAssets.Contains(pair.Value)).Take(assetCache.Count - cacheSize));
                foreach (var entry in unreferencedCache)
                {
                    assetCache.Remove(entry.Key);
                }
                referencedAssets.Clear();
                unreferencedCache.Clear();
            }
        }

        public IEnumerable<IAssetReference> RequesterData()
        {
            foreach (var requester in requesters)
            {
                yield return requester;
            }
        }

        public IEnumerable<KeyValuePair<string, Object>> CacheData()
        {
            return assetCache;
        }

        private void Cleanup()
        {
            foreach (var requester in requesters)
            {
                requester.Dispose();
            }
            requesters.Clear();
            assetCache.Clear();
        }

        private void OnDisable()
        {
            Cleanup();
        }

        /// <summary>
        /// Empties only the cache; references keep their current Asset and their own counted
        /// references.
        /// </summary>
        public void ClearCache()
        {
            assetCache.Clear();
        }
    }
}
