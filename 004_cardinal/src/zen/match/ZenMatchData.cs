using System;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.match;
using solnerex.core.match.data;
using solnerex.core.match.messages;

namespace zen.match {
	/// <summary>
	/// The running match's data, found in the scene like the other data providers. It hands the
	/// match's ZenEntities to the scene as its EntitiesProvider; the viewing account sits first.
	/// </summary>
	public class ZenMatchData : EntitiesProvider {
		public new ZenEntities Entities {
			get { return (ZenEntities)base.Entities; }
		}

		public GameID GameID { get; private set; }

		public AccountID Player1AccountID { get; private set; }

		/// <summary>
		/// The viewing account is Player1, the others follow in the game state's seat order.
		/// </summary>
		public void Configure(SerializedGameState state, AccountID yourAccountID) {
			var accounts = new List<AccountID> { yourAccountID };
			accounts.AddRange(Array.FindAll(state.PlayerAccounts, a => a != yourAccountID));
			GameID = state.GameID;
			Player1AccountID = yourAccountID;
			Initialize(ZenEntities.Create(accounts, state.Entities, false));
		}

		public EntityComponent Player(AccountID account) {
			return Entities.GetPlayerEntities(account).Player;
		}

		public static new ZenMatchData Find() {
			return Finder.FindOrThrow<ZenMatchData>();
		}
	}
}
