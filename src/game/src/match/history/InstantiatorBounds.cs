/*
 * Reports bounds for the TriggeredInstantiator on the same object, recomputed on every read of
 * Bounds. While the game is playing and the instantiator says it has instantiated, the bounds come
 * from the MonoBounds of an instance obtained through Instantiate and kept afterwards. Otherwise
 * they come from the MonoBounds of the instantiator's prefab, which is looked up again only when
 * the prefab reference changes. Whenever no MonoBounds is found, the result is a zero-size box at
 * the origin.
 */
using UnityEngine;

namespace game.src.match.history {
    [RequireComponent(typeof(TriggeredInstantiator))]
    public class InstantiatorBounds : MonoBounds {
        /// <summary>
        /// Reused result that is overwritten in place; Bounds is a struct, so each caller of the
        /// getter receives its own copy.
        /// </summary>
        private Bounds                bounds           = new Bounds();
        private TriggeredInstantiator unsafeInstantiator;
        private GameObject            cachedPrefab;
        private MonoBounds            prefabBounds;
        private GameObject            instance;
        private MonoBounds            instanceBounds;

        public override Bounds Bounds {
            get {
                updateBounds();
                return bounds;
            }
        }

        /// <summary>
        /// Looks the required TriggeredInstantiator up once and caches it in unsafeInstantiator;
        /// updateBounds still handles a null result.
        /// </summary>
        private TriggeredInstantiator instantiator {
            get {
                if(unsafeInstantiator == null) {
                    unsafeInstantiator = this.gameObject.GetComponent<TriggeredInstantiator>();
                }
                return unsafeInstantiator;
            }
        }

        /// <summary>
        /// Forgets the prefab cache so the next read re-fetches the prefab's MonoBounds; the
        /// instance and its bounds are kept.
        /// </summary>
        private void OnDisable() {
            cachedPrefab = null;
            prefabBounds = null;
        }

        private void updateBounds() {
            if(Application.isPlaying && instantiator.Instantiated) {
                // The instance is obtained only once; under Unity's null comparison a destroyed
                // instance also counts as null and a new one is requested.
                if(instance == null) {
                    instance       = instantiator.Instantiate();
                    instanceBounds = instance.GetComponent<MonoBounds>();
                }

                if(instanceBounds == null) {
                    bounds.size   = Vector3.zero;
                    bounds.center = Vector3.zero;
                } else {
                    // MonoBounds converts implicitly to Bounds here.
                    bounds = instanceBounds;
                }
            } else {
                // Reached in edit mode or before the instantiator has instantiated, so the prefab
                // stands in for the instance.
                if(instantiator == null) {
                    cachedPrefab = null;
                    prefabBounds = null;

                    bounds.size   = Vector3.zero;
                    bounds.center = Vector3.zero;
                } else {
                    var next = instantiator.GetPrefab();

                    // GetComponent runs only when the prefab reference changes: reading prefab A
                    // twice reuses prefabBounds, while switching to B refreshes it.
                    if(cachedPrefab != next) {
                        cachedPrefab = next;
                        if(next == null) {
                            prefabBounds = null;
                        } else {
                            prefabBounds = next.GetComponent<MonoBounds>();
                        }
                    }

                    if(prefabBounds == null) {
                        bounds.size   = Vector3.zero;
                        bounds.center = Vector3.zero;
                    } else {
                        bounds = prefabBounds;
                    }
                }
            }
        }
    }
}
