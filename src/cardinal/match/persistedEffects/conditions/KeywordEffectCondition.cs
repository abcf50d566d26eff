/*
 * Condition met by a card that has the chosen keyword and is shown in play. It keeps one cache per
 * card holding the keyword data, the version of that data at the last check and the result. It
 * recomputes Has only when the version has moved, and RemoveEntity drops a card's cache.
 */
using cardinal.renderer.configData;
using hydra.enums;
using UnityEngine;

namespace cardinal.match.persistedEffects.conditions {
	public sealed class KeywordEffectCondition : PersistedEffectCondition {
		[ SerializeField ]
		private Keywords keyword = Keywords.Activate;

		private readonly System.Collections.Generic.Dictionary< solnerex.core.match.EntityComponent, KeywordCache > cache = 
			new System.Collections.Generic.Dictionary< solnerex.core.match.EntityComponent, KeywordCache >();

		protected override bool applies( OnDemandCompositionLease entityInfo ) {
			var entity = entityInfo.Entity;
			bool applies;
			// A fresh cache is reused, no cache with keyword data present builds one, and a stale
			// cache is refreshed. Example: a cache stored at version 3 with the data now at 4
			// takes the third branch, recomputes Has and stores 4. No cache and no keyword data
			// gives false and stores nothing.
			if ( cache.TryGetValue( entity, out var keywordCache ) && keywordCache.Version == keywordCache.KeywordData.Version ) {
				applies = keywordCache.Applies;
			} else if ( keywordCache == null && entityInfo.Keyword != null ) {
				var keywordData = entityInfo.Keyword;
				keywordCache = new KeywordCache( keywordData, keywordData.Version, keywordData.Has( keyword ) );
				cache[ entity ] = keywordCache;
				applies = keywordCache.Applies;
			} else if ( keywordCache != null ) {
				keywordCache.Version = keywordCache.KeywordData.Version;
				keywordCache.Applies = keywordCache.KeywordData.Has( keyword );
				applies = keywordCache.Applies;
			} else {
				applies = false;
			}

			// The cached keyword result is combined with live visibility: Config.Show must be true
			// and the display mode must be InPlay.
			return applies && entityInfo.Config.Show && entityInfo.Mode.Mode == ModeData.DisplayMode.InPlay;
		}

		public override void RemoveEntity( solnerex.core.match.EntityComponent entity ) {
			cache.Remove( entity );
		}

		private sealed class KeywordCache {
			public readonly HydraKeywordData KeywordData;
			public ulong Version;
			public bool Applies;

			public KeywordCache( HydraKeywordData keywordData, ulong version, bool applies ) {
				KeywordData = keywordData;
				Version = version;
				Applies = applies;
			}
		}
	}
}
