using UnityEngine;

namespace solnerex.core.viewport {
	/// <summary>
	/// A viewport whose size is a versioned model: each change of size bumps the version.
	/// Subclasses hook Awake and Update through awake and update.
	/// </summary>
	public class VersionedViewport : MonoBehaviour, IVersionedModel {
		private Vector2 size;

		public ulong Version { get; private set; }

		void Awake() {
			awake();
		}

		void Update() {
			update();
		}

		protected virtual void awake() {
		}

		protected virtual void update() {
		}

		public virtual Vector2 Size {
			get {
				return size;
			}
			set {
				if(size != value) {
					size = value;
					Version++;
				}
			}
		}
	}
}
