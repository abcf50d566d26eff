/*
 * Moves an entity into its controller's Discard ahead of confirmation by running an
 * EntityMovedCommand inline. If the entity id is not in the match, or the entity has no
 * controlling player, the command finishes without yielding anything.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.readonlyWrappers;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.data;
using solnerex.core.rendererManagement.configData;
using solnerex.core.util;

namespace cardinal.src.match.commands.misc {
	public class PredictDeath : Command {
		public readonly EntityID EntityID;

		public PredictDeath ( EntityID entityID ) {
			EntityID = entityID;
		}

		protected override IEnumerator execute () {
			var match = Finder.FindOrThrow<HydraMatchData> ();
			EntityComponent entity;
			if ( match.Entities.All.TryGetValue ( EntityID, out entity ) ) {
				var controller = entity.GetOne<ControllingPlayerData> ().ControllingPlayerID;
				if ( controller != null ) {
					var graveyard = match.Entities.GetPlayerEntities ( controller ).Discard;
					var move = new EntityMovedCommand ( EntityID, graveyard.EntityID );
					// Stepping the inner command here and yielding each step keeps its timing
					// inside this command's execution.
					while ( move.MoveNext () ) {
						yield return move.Current;
					}
				}
			}
		}
	}
}
