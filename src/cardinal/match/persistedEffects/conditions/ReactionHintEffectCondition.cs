/*
 * Condition for cards in a reaction pile while the selection is in a reaction, on the side chosen
 * by isPlayer1.
 */
using solnerex.core.match;
using hydra.match;
using UnityEngine;

namespace cardinal.match.persistedEffects.conditions {
	public sealed class ReactionHintEffectCondition : PersistedEffectCondition {
		private HydraSelectionControl _selection;

		private HydraSelectionControl selection {
			get {
				// The selection control is fetched on first use and kept.
				if ( _selection == null ) {
					_selection = HydraSelectionControl.Get();
				}

				return _selection;
			}
		}

		[ SerializeField ]
		private bool isPlayer1 = true;

		protected override bool applies( OnDemandCompositionLease entityInfo ) {
			var applies = false;
			// Outside a reaction nothing applies. A card must sit in a reaction pile and be
			// controlled by the configured player. If it has keyword data, it must also have
			// Prophecy or, on the player-two side, not yet be introduced.
			if ( selection.InReaction ) {
				var entity = entityInfo.Entity;
				applies = entity.Parent.IsReactionPile();
				if ( applies ) {
					applies = entity.GetOne< ControllingPlayerData >().ControlledByPlayer1 == isPlayer1;
					if ( applies && entityInfo.Keyword != null ) {
						applies = entityInfo.Keyword.Has( hydra.enums.Keywords.Prophecy ) || ( !isPlayer1 && !entity.Introduced );
					}
				}
			}

			return applies;
		}

		/// <summary>
		/// Nothing is cached per card, so there is nothing to drop.
		/// </summary>
		public override void RemoveEntity( EntityComponent entity ) { }
	}
}
