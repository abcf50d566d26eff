/*
 * Condition met by an active card whose suppress-effect data contains the chosen effect, Silence
 * by default. It caches the data, its version and the result for each card, and rechecks Has only
 * after the version changes. RemoveEntity drops a card's cache.
 */
using UnityEngine;

namespace cardinal.match.persistedEffects.conditions {
	public class SuppressEffectCondition : PersistedEffectCondition {
		[ SerializeField ]
		private hydra.enums.SuppressEffects suppressEffect = hydra.enums.SuppressEffects.Silence;

		private readonly System.Collections.Generic.Dictionary< solnerex.core.match.EntityComponent, SuppressEffectCache > cache =
			new System.Collections.Generic.Dictionary< solnerex.core.match.EntityComponent, SuppressEffectCache >();

		protected override bool applies( OnDemandCompositionLease entityInfo ) {
			var entity = entityInfo.Entity;
			bool applies;
			// A fresh cache is reused, no cache with data present builds one, and a stale cache is
			// refreshed. Example: a cache stored at version 7 with the data now at 8 recomputes
			// Has and stores 8. No cache and no data gives false.
			if ( cache.TryGetValue( entity, out var suppressEffectCache ) && suppressEffectCache.Version == suppressEffectCache.Data.Version ) {
				applies = suppressEffectCache.Applies;
			} else if ( suppressEffectCache == null && entityInfo.SuppressEffect != null ) {
				var suppressEffectData = entityInfo.SuppressEffect;
				suppressEffectCache = new SuppressEffectCache( suppressEffectData, suppressEffectData.Version,
					suppressEffectData.Has( suppressEffect )
				);
				cache[ entity ] = suppressEffectCache;
				applies = suppressEffectCache.Applies;
			} else if ( suppressEffectCache != null ) {
				suppressEffectCache.Version = suppressEffectCache.Data.Version;
				suppressEffectCache.Applies = suppressEffectCache.Data.Has( suppressEffect );
				applies = suppressEffectCache.Applies;
			} else {
				applies = false;
			}

			// Any display mode accepted by IsEntityActive qualifies here, not only InPlay as in
			// the keyword condition.
			return applies && entityInfo.IsEntityActive();
		}

		public override void RemoveEntity( solnerex.core.match.EntityComponent entity ) {
			cache.Remove( entity );
		}

		private sealed class SuppressEffectCache {
			public readonly HydraSuppressEffectData Data;
			public ulong Version;
			public bool Applies;

			public SuppressEffectCache( HydraSuppressEffectData suppressEffectData, ulong version, bool applies ) {
				Data = suppressEffectData;
				Version = version;
				Applies = applies;
			}
		}
	}
}
