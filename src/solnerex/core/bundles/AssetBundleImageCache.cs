/*
 * Holds two dictionaries keyed by asset name: the loaded textures, and the requesters that each
 * GetTexture call adds to. AddTexture overwrites a texture already stored under the name.
 * GetTexture reads the texture with the dictionary indexer, which throws for a name never added,
 * so callers check Contains first. RemoveAsset drops both entries for a name together.
 */
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.bundles
{
    /// <summary>
    /// Textures loaded from asset bundles, kept by asset name so a second item showing the same
    /// asset is served without another load. Each GetTexture records who asked for it.
    /// </summary>
    public class AssetBundleImageCache : MonoBehaviour
    {
        public class Requester
        {
            public enum RequesterType
            {
                None
            }

            public readonly object Owner;
            public readonly RequesterType Type;

            public Requester(object owner, RequesterType type)
            {
                Owner = owner;
                Type = type;
            }
        }

        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, List<Requester>> requesters = new Dictionary<string, List<Requester>>();

        public static bool TryFind(out AssetBundleImageCache cache)
        {
            return Finder.TryFind(out cache);
        }

        public bool Contains(string assetName)
        {
            // A null name reads as absent instead of reaching ContainsKey, which throws on a null
            // key.
            return assetName != null && textures.ContainsKey(assetName);
        }

        public void AddTexture(string assetName, Texture texture)
        {
            textures[assetName] = texture;
        }

        public Texture GetTexture(string assetName, object owner, Requester.RequesterType type)
        {
            List<Requester> list;
            if (!requesters.TryGetValue(assetName, out list))
            {
                list = new List<Requester>();
                requesters[assetName] = list;
            }
            // Every call appends a new entry, so an owner that asks twice is listed twice; only
            // RemoveAsset clears the list, and it clears it all at once.
            list.Add(new Requester(owner, type));
            return textures[assetName];
        }

        public void RemoveAsset(string assetName)
        {
            textures.Remove(assetName);
            requesters.Remove(assetName);
        }
    }
}
