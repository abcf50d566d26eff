using UnityEngine;

namespace solnerex.core.util {
    // IVersionedModel implementation that bumps the version number
    // every time the game object's hierarchy is changed.
    public sealed class VersionedParentTransform : MonoBehaviour, IVersionedModel {
        private ulong version;
        public ulong Version { get { return version; } }

        private void Start() {
            version = 0;
        }
        /// <summary>
        /// Any child added, removed or reordered bumps the version, so watchers comparing versions
        /// see a change.
        /// </summary>
        private void OnTransformChildrenChanged() {
            version++;
        }
    }
}
