/*
 * A handle for one requester that loads one asset of type T through the shared AssetCache, falling
 * back to AssetRequester on a miss. It holds one AssetRefCounter reference to the asset it
 * currently exposes. Disposal, explicit or by finalizer, releases that reference.
 */
using System;
using System.Collections;
using solnerex.core;
using Object = UnityEngine.Object;

namespace solnerex.u5bundles.bundles.caching
{
    public class AssetReference<T> : IAssetReference<T>, IDisposableAssetReference where T : Object
    {
        private readonly IReferenceTracker source;
        private readonly AssetCache cache;
        private bool disposed;

        public AssetReference(IReferenceTracker source, AssetCache cache)
        {
            this.source = source;
            this.cache = cache;
        }

        Object IAssetReference.Asset
        {
            get { return Asset; }
        }

        public T Asset { get; private set; }

        /// <summary>
        /// Because this is an iterator, nothing runs until the first MoveNext, so the disposed or
        /// dead-source check throws at that point. The previous asset's reference is released
        /// first, so a failed load leaves Asset null.
        /// </summary>
        public IEnumerator Load(string assetName, string baseAssetName)
        {
            if (disposed || !StillAlive())
            {
                throw new InvalidOperationException("AssetReference is disposed or source is dead.");
            }

            if (Asset != null)
            {
                AssetRefCounter.RemoveReference(Asset);
                Asset = null;
            }
            // When baseAssetName is given it is the cache key; a cache hit finishes without
            // yielding.
            if (cache.Contains(baseAssetName ?? assetName))
            {
                Asset = (T) cache.Get(baseAssetName ?? assetName);
                AssetRefCounter.AddReference(Asset);
            }
            else
            {
                var assetRequest = AssetRequester.Find().Get<T>(assetName, RequestPriority.Normal, null, false, baseAssetName);
                if(assetRequest == null)
                {
                    yield break;
                }
                // Polls once per frame until the request completes; a null request or a failed one
                // ends with Asset still null.
                while (!assetRequest.Completed)
                {
                    yield return null;
                }
                if (assetRequest.State == AssetRequestStates.Loaded)
                {
                    // The asset enters the cache, which counts its own reference, even if this
                    // handle was disposed while waiting. In that case the handle takes no
                    // reference of its own.
                    if (!cache.Contains(assetRequest.AssetName))
                    {
                        cache.Add(assetRequest.AssetName, assetRequest.Asset);
                    }
                    if (disposed)
                    {
                        yield break;
                    }
                    Asset = assetRequest.Asset;
                    AssetRefCounter.AddReference(Asset);
                }
            }
        }

        public bool StillAlive()
        {
            return source.StillAlive();
        }

        public string GetSourceName()
        {
            return source.GetSourceName();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            disposed = true;
            if (Asset != null)
            {
                AssetRefCounter.RemoveReference(Asset);
                Asset = null;
            }
            if(disposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        ~AssetReference()
        {
            Dispose(false);
        }
    }
}
