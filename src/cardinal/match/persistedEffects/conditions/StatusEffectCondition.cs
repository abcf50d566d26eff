/*
 * Condition met by a card that has the chosen status and is not in either player's
 * remove-from-game pile. Start waits for the match to be initialized before filling the pile
 * blacklist, so no pile is excluded until then. Each card's cache keeps the status data object and
 * evaluates it on every check, so no version tracking is needed.
 */
using System.Collections;
using hydra.enums;
using solnerex.core.match;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.match.persistedEffects.conditions {
	public sealed class StatusEffectCondition : PersistedEffectCondition {
		[ SerializeField ]
		private Statuses status;

		private readonly HashSet< EntityID > blacklistedPiles = new HashSet< EntityID >();

		private IEnumerator Start() {
			var match = HydraMatchData.Find();
			while ( !match.Initialized ) {
				yield return null;
			}

			// The same set is handed by reference to every StatusCache, so caches built before
			// these entries were added still see them.
			blacklistedPiles.Add( match.Entities.Player1.RemoveFromGamePile.EntityID );
			blacklistedPiles.Add( match.Entities.Player2.RemoveFromGamePile.EntityID );
		}

		private readonly System.Collections.Generic.Dictionary< EntityComponent, StatusCache > cache =
			new System.Collections.Generic.Dictionary< EntityComponent, StatusCache >();

		private sealed class StatusCache {
			private readonly HydraStatusData statusData;
			private readonly EntityComponent entity;
			private readonly Statuses status;
			private readonly HashSet< EntityID > pileBlacklist;

			public StatusCache( HydraStatusData statusData, EntityComponent entity, Statuses status, HashSet< EntityID > blacklist ) {
				this.statusData = statusData;
				this.entity = entity;
				this.status = status;
				pileBlacklist = blacklist;
			}

			/// <summary>
			/// A card without a parent never applies.
			/// </summary>
			public bool Applies => statusData.Has( status ) 
			                       //we ignore this status if the entity is in this list
			                       && entity.Parent != null
			                       && !pileBlacklist.Contains( entity.Parent.EntityID );
		}

		protected override bool applies( OnDemandCompositionLease entityInfo ) {
			var entity = entityInfo.Entity;
			// A cache is built only once status data is found. Without data the result is false
			// and the lookup is tried again on the next check.
			if ( !cache.TryGetValue( entity, out var statusCache ) && entityInfo.Status != null ) {
				var statusData = entityInfo.Status;
				statusCache = new StatusCache( statusData, entity, status, blacklistedPiles );
				cache[ entity ] = statusCache;
			}

			return statusCache != null && statusCache.Applies;
		}

		public override void RemoveEntity( EntityComponent entity ) {
			cache.Remove( entity );
		}
	}
}
