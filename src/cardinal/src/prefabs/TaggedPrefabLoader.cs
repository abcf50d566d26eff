/*
 * Platform-dependent prefab loader keyed by tag strings. It gives the base class a default lookup
 * and a phone lookup, and resolves a tag to a prefab through the base class's entry and prefab
 * methods.
 */
using cardinal.src.assetBundles;
using solnerex.core.prefabs;
using UnityEngine;

namespace cardinal.src.prefabs
{
    public class TaggedPrefabLoader : PlatformDependentPrefabLoader<StringStruct, TaggedPrefab>
    {
        [SerializeField] private TaggedPrefabLookup prefabs;
        [SerializeField] private TaggedPrefabLookup phonePrefabs;

        public TaggedPrefab GetTaggedPrefab(StringStruct name)
        {
            TaggedPrefab prefab = null;
            PrefabLookupEntry<StringStruct> entry = getEntry(name);
            prefab = getPrefabForEntry(entry);
            return prefab;
        }

        protected override PrefabLookup<StringStruct, TaggedPrefab> getDefaultLookup()
        {
            return prefabs;
        }

        protected override PrefabLookup<StringStruct, TaggedPrefab> getPlatformLookup()
        {
            return phonePrefabs;
        }

    }
}
