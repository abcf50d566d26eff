/*
 * Whenever the subscribed entity model changes, waits for match data to initialize and then reads
 * the entity's Level attribute. For a non-negative player index it spawns the matching prefab from
 * the list, or the default target, as the first child of this object. The instance is destroyed
 * once the match data stops being initialized.
 */
namespace zen.src.level {
    using System.Collections;
    using System.Collections.Generic;
    using solnerex.core;
    using solnerex.core.data.composition;
    using solnerex.core.match;
    using global::zen.match;
    using UnityEngine;

    public class InstantiateByPlayerLevel : Subscriber<EntityComponent> {
        [SerializeField]
        private List<LevelInstantiator> targetList = null;
        [SerializeField]
        private GameObject defaultTarget = null;

        private GameObject Prefab = null;
        private GameObject Instance = null;

        protected override void modelChanged() {
            base.modelChanged();
            // Each model change starts a new coroutine; the guard in Instantiate stops a second
            // run from creating another instance while one exists.
            StartCoroutine(SetupTray());
        }

        private IEnumerator SetupTray() {
            ZenMatchData zen = Finder.FindOrThrow<ZenMatchData>();
            
            while (!zen.Initialized) {
                yield return null;
            }

            int playerIndex = this.gameObject.GetComponentInParent<global::zen.match.data.PlayerOrientationObject>().PlayerIndex;
            // A negative index skips creating anything, but the coroutine still waits for match
            // data to end before calling DestroyInstance.
            if (playerIndex >= 0) {
                // A null level matches no entry, because comparing an int with a null int? is
                // false, so the default target is used.
                int? level = ((AttributeDataComponent)this.model).GetAttribute<int?>(global::zen.attributes.ZenAttributes.Level).Value;
                // Prefab is not reset between runs, so if no entry matches it keeps the value from
                // an earlier run.
                foreach (LevelInstantiator li in this.targetList) {
                    if (li.Level == level) {
                        Prefab = li.Target;
                        break;
                    }
                }

                if (this.Prefab != null) {
                    this.Instantiate();
                } else {
                    this.Prefab = this.defaultTarget;
                    this.Instantiate();
                }
            }

            while (zen.Initialized) {
                yield return null;
            }

            this.DestroyInstance();
        }

        private void Instantiate() {
            // Does nothing without a prefab or when an instance already exists, so the object
            // never holds more than one instance.
            if (Prefab != null && Instance == null) {
                Instance = Instantiate(Prefab);
                GameObjectUtil.ParentToAndZero(Instance, this.transform);
                // Moves the instance to the first child position under this transform.
                Instance.transform.SetSiblingIndex(0);
            }
        }

        private void DestroyInstance() {
            Destroy(Instance);
        }
    }
}
