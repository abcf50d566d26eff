// Stand-in for the game engine's Resources: assets shipped with the program. There are no asset
// files; what is loaded is a blank placeholder of the asked type, named by its path (a component
// comes on a placeholder prefab of its own).
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(Component).IsAssignableFrom(typeof(T)))
                return (T)(Object)GameObject.Asset(path, typeof(T)).GetComponent(typeof(T));
            T asset = (T)System.Activator.CreateInstance(typeof(T), true);
            asset.name = path;
            return asset;
        }

        /// <summary>Frees the asset's data; the placeholder object itself stays usable.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        public static Object Load(string path, System.Type systemTypeInstance)
        {
            if (typeof(Component).IsAssignableFrom(systemTypeInstance))
                return GameObject.Asset(path, systemTypeInstance).GetComponent(systemTypeInstance);
            var asset = (Object)System.Activator.CreateInstance(systemTypeInstance, true);
            asset.name = path;
            return asset;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return new ResourceRequest { asset = Load(path) };
        }

        /// <summary>Every object of the type, inactive ones too; assets are not kept, so the scene's objects and their components.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return PlayerLoop.GameObjects.SelectMany(go => go.components.Prepend<Object>(go)).OfType<T>().ToArray();
        }

        /// <summary>All assets of the type in the folder at path; there are no asset files, so none.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            return new T[0];
        }
    }
}
