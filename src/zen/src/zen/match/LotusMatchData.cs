/*
 * Game-specific match setup: entities get selection and trigger components, players get colours,
 * and moves and piles get display labels. ReorderAccounts rotates the account list to start at the
 * given account, e.g. [A,B,C] for B becomes [B,C,A]. The other methods treat index 0 and
 * PlayerAccounts[0] as that first player.
 */
using System.Linq;

using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.messages;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.localization;
using solnerex.core.account;
using zen.data;
using zen.attributes;
using zen.src.match.monobehaviours;

namespace zen.src.zen.match {
	public class LotusMatchData : MatchData {

		public override void ConfigurePlaymat(EntityComponent entity) {
		}

		/// <summary>
		/// The other indices fill the remaining colours in order, skipping the preferred one; e.g.
		/// preferred 2 gives indices 1, 2, 3 the colours 0, 1, 3.
		/// </summary>
		public override void ConfigurePlayer(EntityComponent entity, int index) {
			global::zen.enums.Colors color;
			global::zen.enums.Colors prefColor = src.preferences.Prefs.PreferredColor;
			if(index == 0)
				color = prefColor;
			else if(index <= (int)prefColor)
				color = (global::zen.enums.Colors)(index - 1);
			else color = (global::zen.enums.Colors)index;

			entity.Add<PlayerData>(new PlayerData(entity,color));
		}

		public override void ConfigureEntity(EntityComponent entity) {
			entity.Add(new SelectableData());
			entity.Add(new TriggeredComponent());
		}

		protected override AccountID[] ReorderAccounts(SerializedGameState state, AccountID yourAccountID) {
			int yourindex = state.PlayerAccounts.FirstIndexOf(a => a == yourAccountID);
			var result = state.PlayerAccounts.Skip(yourindex).Concat(state.PlayerAccounts.Take(yourindex)).ToArray();
			return result;
		}

		public override string PlayerFlavorForMove(EntityMovedCommand move) {
			// && binds tighter than ||, so either the parent or the destination belonging to the
			// first player makes this "Player".
			if(move.Entity.Parent != null && move.Entity.Parent.OwningPlayerID == Entities.PlayerAccounts[0] || move.Destination.OwningPlayerID == Entities.PlayerAccounts[0])
				return "Player";
			if((move.Entity.Parent != null && move.Entity.Parent.OwningPlayerID != null && move.Entity.Parent.OwningPlayerID != Entities.PlayerAccounts[0]) || (move.Destination.OwningPlayerID != null && move.Destination.OwningPlayerID != Entities.PlayerAccounts[0]))
				return "Opponent";
			return "Playmat";
		}

		public override string GetPileNameFor(EntityComponent entity) {
			EntityComponent temp = entity;
			// Starts at the entity itself and climbs to the nearest introduced ancestor whose name
			// ends in "PlayArea", or to the root if there is none.
			while(temp.Parent != null && (!temp.Introduced || !temp.EntityName.EndsWith("PlayArea"))) {
				temp = temp.Parent;
			}
			string loctext = (string)temp.GetAttribute<LocalizableText>(LotusAttributes.Name).Value;
			if(loctext == null)
				return "nowhere";
			return loctext.StartsWith("flower")?"flower":loctext;
		}
	}
}
