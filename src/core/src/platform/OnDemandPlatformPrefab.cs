using System;
using System.Collections.Generic;
using solnerex.core.platform;
using UnityEngine;

namespace core.src.platform
{
    /// <summary>
    /// A prefab named by its Resources path for each platform, loaded only when asked for; a
    /// platform without its own path gets the default one.
    /// </summary>
    [Serializable]
    public class OnDemandPlatformPrefab
    {
        [Serializable]
        public struct PlatformPath
        {
            [CardinalPlatformProperty]
            public uint Platform;
            public string Path;
        }

        [SerializeField]
        string defaultPath = string.Empty;

        [SerializeField]
        List<PlatformPath> platformPaths = new List<PlatformPath>();

        public GameObject GetPrefab()
        {
            var path = defaultPath;
            foreach (var platformPath in platformPaths)
            {
                if (platformPath.Platform == PlatformUtil.CurrentPlatform)
                {
                    path = platformPath.Path;
                    break;
                }
            }

            var prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Debug.LogError("Could not load prefab: " + path);
            }
            return prefab;
        }

        public T GetPrefab<T>()
        {
            var prefab = GetPrefab();
            return prefab == null ? default(T) : prefab.GetComponent<T>();
        }
    }
}
