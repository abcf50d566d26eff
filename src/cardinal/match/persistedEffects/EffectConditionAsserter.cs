/*
 * Each render update, works out which active cards meet which child effect conditions and keeps
 * the persisted effects in step with that. findNew runs every child PersistedEffectCondition
 * against each card in the render dictionary and registers pairs not yet tracked with
 * PersistedEffects. removeStale then drops tracked pairs whose card has left the dictionary or no
 * longer meets its condition: it tells the condition to forget the card and removes the effect
 * prefab. The existing set is the state both passes share, and updateCards runs findNew before
 * removeStale.
 */
using cardinal.match.persistedEffects.conditions;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using System.Collections.Generic;
using ConfigDictionary = System.Collections.Generic.IDictionary< solnerex.core.data.composition.DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration >;

namespace cardinal.match.persistedEffects {
	public class EffectConditionAsserter : RenderRequester {
		private PersistedEffects effects;
		private PersistedEffectCondition[] conditions;

		#region Interface

		/// <summary>
		/// Pairs a card with a condition that holds for it. Equals compares both members, while
		/// CompareTo orders by entity ID only.
		/// </summary>
		private struct EffectInfo : System.IComparable< EffectInfo >, System.IEquatable< EffectInfo > {
			public readonly EntityComponent Entity;
			public readonly PersistedEffectCondition Condition;

			public EffectInfo( EntityComponent entity, PersistedEffectCondition condition ) {
				Entity = entity;
				Condition = condition;
			}

			public int CompareTo( EffectInfo other ) {
				return Entity.EntityID.CompareTo( other.Entity.EntityID );
			}

			public bool Equals( EffectInfo other ) {
				return Entity == other.Entity && Condition == other.Condition;
			}
		}

		/// <summary>
		/// Serialized render layer, ClickAndDrag by default; Layer reports it to the render system
		/// as an int.
		/// </summary>
		[ UnityEngine.SerializeField ]
		private MatchCardLayer layer = MatchCardLayer.ClickAndDrag;

		public override int Layer => ( int )layer;
		/// <summary>
		/// Pairs matched in the current findNew pass; cleared at the start of each pass.
		/// </summary>
		private readonly List< EffectInfo > found = new List< EffectInfo >();
		/// <summary>
		/// Pairs currently registered with PersistedEffects; findNew adds a pair here and to
		/// PersistedEffects at the same moment.
		/// </summary>
		private readonly HashSet< EffectInfo > existing = new HashSet< EffectInfo >();
		/// <summary>
		/// Collects stale pairs so that existing is not modified while it is being enumerated;
		/// cleared after each removeStale.
		/// </summary>
		private readonly HashSet< EffectInfo > removing = new HashSet< EffectInfo >();

		protected override void start() {
			base.start();
			Finder.TryFind( out effects );
			conditions = GetComponentsInChildren< PersistedEffectCondition >();

			// At least one condition must exist among this object's children, otherwise setup
			// stops with an exception.
			if ( conditions.Length == 0 ) {
				throw new System.InvalidOperationException( "No effect conditions found." );
			}
		}

		protected override void updateCards( ConfigDictionary cards ) {
			findNew( cards );
			removeStale( cards );
		}

		private void findNew( ConfigDictionary cards ) {
			found.Clear();
			// The cards are cast to the concrete Dictionary type for enumeration, so the cast
			// throws unless that is the instance passed in.
			foreach ( KeyValuePair< DataComposition, VisibilityConfiguration > pair in ( Dictionary< DataComposition, VisibilityConfiguration > )cards ) {
				var entityComponent = pair.Key.GetOne< EntityComponent >();
				var entityLease = new OnDemandCompositionLease( entityComponent, pair.Value );
				// Cards that are hidden, or not in one of the display modes listed in
				// IsEntityActive, are skipped.
				if ( !entityLease.IsEntityActive() ) {
					continue;
				}

				for ( var j = 0; j < conditions.Length; j++ ) {
					var condition = conditions[ j ];
					var applies = condition.Applies( entityLease );
					if ( applies ) {
						found.Add( new EffectInfo( entityComponent, condition ) );
					}
				}
			}

			// A pair matches by entity reference and condition reference, the same fields Equals
			// compares. Only new pairs reach PersistedEffects.Add, so a card that keeps meeting a
			// condition does not get its effect added again.
			foreach ( var result in found ) {
				var isContained = false;
				foreach ( var effectInfo in existing ) {
					if ( effectInfo.Entity == result.Entity && effectInfo.Condition == result.Condition ) {
						isContained = true;
						break;
					}
				}

				if ( !isContained ) {
					existing.Add( result );
					effects.Add( result.Entity, result.Condition.Prefab );
				}
			}
		}

		private void removeStale( ConfigDictionary cards ) {
			foreach ( var existingInfo in existing ) {
				// A card missing from this update's dictionary counts as stale. Unlike findNew, no
				// IsEntityActive check is made here; only the condition itself is re-evaluated.
				if ( !cards.TryGetValue( existingInfo.Entity, out var config ) ) {
					removing.Add( existingInfo );
				} else {
					var entityLease = new OnDemandCompositionLease( existingInfo.Entity, config );
					if ( !existingInfo.Condition.Applies( entityLease ) ) {
						removing.Add( existingInfo );
					}
				}
			}

			foreach ( var result in removing ) {
				// The condition drops its per-card cache before the pair is removed, so a card
				// that returns is evaluated from scratch.
				result.Condition.RemoveEntity( result.Entity );
				existing.Remove( result );
				effects.Remove( result.Entity, result.Condition.Prefab );
			}

			removing.Clear();
		}

		#endregion
	}
}
