// Stand-in for the game engine's AssetBundle: an archive of assets the program downloads. No art
// ships, so an archive holds no data: an asset asked of it by name is a blank placeholder, made on
// the first ask and given again for the same name until the archive is unloaded.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public Object LoadAsset(string name, System.Type type)
        {
            Object asset;
            if (!assets.TryGetValue(name, out asset) || !type.IsInstanceOfType(asset))
            {
                asset = (Object)System.Activator.CreateInstance(type);
                asset.name = name;
                assets[name] = asset;
            }
            return asset;
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            return new AssetBundleRequest { asset = LoadAsset(name) };
        }

        /// <summary>
        /// Forgets the archive's assets; with unloadAllLoadedObjects they are destroyed as well.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (var asset in assets.Values)
                    Object.DestroyImmediate(asset);
            assets.Clear();
        }
    }
}
