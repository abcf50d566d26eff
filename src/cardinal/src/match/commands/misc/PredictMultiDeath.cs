/*
 * Runs a set of card death commands in parallel, then animates the remaining predicted-play cards.
 * The hash set removes duplicate deaths, and an empty set does nothing.
 */
using System.Collections;
using System.Linq;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.readonlyWrappers;
using solnerex.core.match.data;
using solnerex.core.rendererManagement.configData;

namespace cardinal.src.match.commands.misc {
	public class PredictMultiDeath : Command {
		readonly ReadOnlyHashSet<CardDeathCommand> deaths;

		public PredictMultiDeath ( System.Collections.Generic.IEnumerable<CardDeathCommand> deaths ) {
			this.deaths = new ReadOnlyHashSet<CardDeathCommand> ( deaths );
		}

		protected override IEnumerator execute () {
			if ( deaths.Count > 0 ) {
				var paths = CardAnimations.Get ();
				var entities = EntitiesProvider.Find ().Entities.All;
				// The cards are sampled before the deaths execute. The path animation covers these
				// cards minus the dying entities and plays only after every death has finished.
				var initial = SampleUtil.GetCards ( MatchCardLayer.PredictPlay );
				var pathAnimation = paths.GetMoveExcept ( MatchCardLayer.PredictPlay, initial, deaths.Select ( death => entities[death.EntityID].Composition ) );

				var multiDeath = new ExecuteParallel ( deaths.Cast<Command> () );
				while ( multiDeath.MoveNext () ) {
					yield return multiDeath.Current;
				}

				pathAnimation.Play ();
			}
		}
	}
}
