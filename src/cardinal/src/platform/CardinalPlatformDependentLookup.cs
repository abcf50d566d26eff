/*
 * Maps platform IDs to prefab lookups and keeps the map serializable by Unity. Before
 * serialization the dictionary is copied into a list of pairs, and after deserialization the
 * dictionary is rebuilt from that list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.platform
{
    [System.Serializable]
    public class CardinalPlatformDependentLookup : ISerializationCallbackReceiver
    {
        [System.Serializable]
        public struct SerializedPair
        {
            [CardinalPlatformProperty]
            public uint Platform;
            public solnerex.core.prefabs.PrefabLookup Value;
        }

        public solnerex.core.prefabs.PrefabLookup this[uint platform]
        {
            get
            {
                solnerex.core.prefabs.PrefabLookup prefabLookup;
                // A platform with no entry returns the default value of PrefabLookup.
                allLookups.TryGetValue(platform, out prefabLookup);

                return prefabLookup;
            }
        }

        private Dictionary<uint, solnerex.core.prefabs.PrefabLookup> allLookups = new Dictionary<uint, solnerex.core.prefabs.PrefabLookup>();
        [SerializeField]
        private List<SerializedPair> serializedPairs = new List<SerializedPair>();

        public void OnBeforeSerialize()
        {
            serializedPairs.Clear();
            foreach (var pair in allLookups)
            {
                serializedPairs.Add(new SerializedPair { Value = pair.Value, Platform = pair.Key });
            }
        }

        public void OnAfterDeserialize()
        {
            allLookups.Clear();
            for (int i = 0; i < serializedPairs.Count; ++i)
            {
                var serializedPair = serializedPairs[i];
                // A repeated platform key is stored under key 0. For example, two pairs for
                // platform 2 leave the first under 2 and the second under 0, overwriting whatever
                // 0 held. The list entry itself is a copy and stays unchanged.
                if (allLookups.ContainsKey(serializedPair.Platform))
                {
                    serializedPair.Platform = 0;
                }

                allLookups[serializedPair.Platform] = serializedPair.Value;
            }
        }
    }
}
