/*
 * Base for rules that decide whether a card gets a persisted effect prefab. The public Applies
 * forwards to the subclass's applies, and RemoveEntity lets a subclass drop per-card state.
 */
using UnityEngine;

namespace cardinal.match.persistedEffects.conditions {
	public abstract class PersistedEffectCondition : MonoBehaviour {
		[SerializeField]
		private PersistedEffect prefab;

		public PersistedEffect Prefab => prefab;

		public bool Applies( OnDemandCompositionLease entityInfo ) {
			var result = applies( entityInfo );
			return result;
		}

		public abstract void RemoveEntity( solnerex.core.match.EntityComponent entity );

		protected abstract bool applies( OnDemandCompositionLease entityInfo );
	}
}
