using cardinal.src.platform;
using solnerex.core.platform;
using solnerex.core.prefabs;
using UnityEngine;

namespace cardinal.src.assetBundles
{
    /// <summary>
    /// Loads prefabs by their metadata, looking first in the current platform's lookup (on a
    /// phone) and then in the default one.
    /// </summary>
    public abstract class PlatformDependentPrefabLoader<MetaType, MonoType> : MonoBehaviour
        where MetaType : struct
        where MonoType : UnityEngine.Object, IPrefabMetadata<MetaType>
    {
        protected abstract PrefabLookup<MetaType, MonoType> getDefaultLookup();

        protected abstract PrefabLookup<MetaType, MonoType> getPlatformLookup();

        /// <summary>
        /// Returns null when neither lookup holds an entry with equal metadata.
        /// </summary>
        protected PrefabLookupEntry<MetaType> getEntry(MetaType metadata)
        {
            PrefabLookupEntry<MetaType> entry = null;
            var matcher = new EqualMatcher(metadata);
            var platformLookup = getPlatformLookup();
            if (PlatformUtil.CurrentPlatform != CardinalPlatformUtil.PHONE || platformLookup == null || !platformLookup.TryGetFirst(matcher, out entry))
            {
                var defaultLookup = getDefaultLookup();
                if (defaultLookup != null)
                {
                    defaultLookup.TryGetFirst(matcher, out entry);
                }
            }
            return entry;
        }

        /// <summary>
        /// Loads the entry's prefab from Resources; a null entry or a failed load gives null.
        /// </summary>
        protected MonoType getPrefabForEntry(PrefabLookupEntry<MetaType> entry)
        {
            MonoType result = null;
            if (entry != null)
            {
                result = Resources.Load<MonoType>(entry.ResourcePath);
                if (result == null)
                {
                    Debug.LogWarning("Could not load prefab: " + entry.ResourcePath, this);
                }
            }
            return result;
        }

        private class EqualMatcher : IMetadataMatcher<MetaType>
        {
            private readonly MetaType metadata;

            public EqualMatcher(MetaType metadata)
            {
                this.metadata = metadata;
            }

            public bool Match(MetaType other)
            {
                return metadata.Equals(other);
            }
        }
    }
}
