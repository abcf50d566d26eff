/*
 * Keeps one spawned arrow per entry in the match data's Doinkers collection, using a prefab chosen
 * by each entry's Highlight string. Awake builds the key-to-prefab table from the serialized
 * pairs, records the prefabs flagged HideOnMoz, and fetches the match data, so UpdateMap must only
 * be called after Awake. UpdateMap does nothing unless the Doinkers version has changed. When it
 * has, UpdateMap destroys arrows whose entity has left the collection and spawns arrows for new
 * entities. Map is a read-only view over the same dictionary that UpdateMap edits.
 */
using System.Collections.Generic;

using UnityEngine;

using solnerex.core.match;
using solnerex.core.data.providers;

public class DoinkerRepository : MonoBehaviour {

    [SerializeField]
    private DoinkerPair[] doinkerPrefabs;

    private readonly Dictionary<string, DoinkerArrow> doinkerPrefabMap = new Dictionary<string, DoinkerArrow>();

    /// <summary>
    /// Contains prefabs rather than spawned arrows.
    /// </summary>
    public readonly HashSet<DoinkerArrow> hideOnMozMap = new HashSet<DoinkerArrow>();

    private Dictionary<EntityComponent, DoinkerArrow> map;
    public ReadOnlyDictionary<EntityComponent, DoinkerArrow> Map { get; private set; }

    private List<EntityComponent> toRemove;

    private HydraMatchData matchData;

    private ulong doinkerMapVersion;

    [System.Serializable]
    private class DoinkerPair {
        [SerializeField]
        private string key;
        public string Key {
            get { return key; }
        }

        [SerializeField]
        private DoinkerArrow prefab;
        public DoinkerArrow Prefab {
            get { return prefab; }
        }

        [SerializeField]
        private bool hideOnMoz = true;

        public bool HideOnMoz {
            get { return hideOnMoz; }
        }
    }

    private void Awake() {
        this.map = new Dictionary<EntityComponent, DoinkerArrow>();
        this.Map = new ReadOnlyDictionary<EntityComponent, DoinkerArrow>(this.map);
        this.toRemove = new List<EntityComponent>();
        this.matchData = DataProvider.Get<HydraMatchData>();

        foreach (var pair in this.doinkerPrefabs) {
            // Dictionary.Add throws if two serialized pairs share a key.
            this.doinkerPrefabMap.Add(pair.Key, pair.Prefab);
            if (pair.HideOnMoz) {
                this.hideOnMozMap.Add(pair.Prefab);
            }
        }
    }

    public void UpdateMap() {
        if (this.doinkerMapVersion != this.matchData.Doinkers.Version) {
            this.doinkerMapVersion = this.matchData.Doinkers.Version;

            this.toRemove.Clear();

            // clean up
            foreach (var pair in this.Map) {
                // Keys are gathered first and removed afterwards because the dictionary cannot be
                // modified while it is being enumerated.
                if (!this.matchData.Doinkers.ContainsKey(pair.Key)) {
                    this.toRemove.Add(pair.Key);
                }
            }
            foreach (var key in this.toRemove) {
                var go = this.Map[key];
                this.map.Remove(key);

                if (go != null) {
                    Destroy(go.gameObject);
                }
            }

            // add new ones
            foreach (var pair in this.matchData.Doinkers) {
                DoinkerArrow arrow = null;
                if (!this.Map.TryGetValue(pair.Key, out arrow)) {
                    DoinkerArrow prefab = this.getPrefab(pair.Value.Highlight);
                    if (prefab == null) {
                        // A null entry marks the entity as handled, so a missing prefab is logged
                        // once per entity rather than on every version change; cleanup later skips
                        // destroying it.
                        this.map[pair.Key] = null;
                        continue;
                    }

                    arrow = Instantiate<DoinkerArrow>(prefab);
                    GameObjectUtil.ParentToAndZero(arrow.transform, this.transform);
                    arrow.Init(pair.Value);
                    this.map[pair.Key] = arrow;
                }
            }
        }
    }

    private DoinkerArrow getPrefab(string highlight) {
        DoinkerArrow arrow = null;
        if (!this.doinkerPrefabMap.TryGetValue(highlight, out arrow)) {
            // Logs an error and returns null when no prefab is registered for the highlight.
            Debug.LogError(string.Format("No doinker arrow prefab found for highight \"{0}\".", highlight));
        }
        return arrow;
    }
}
