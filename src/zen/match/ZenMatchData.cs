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
		/// The viewing account is Player1, the others follow in the game state's seat order; an
		/// account that is not seated (or none) views from the first account of the game state.
		/// </summary>
		public void Configure(SerializedGameState state, AccountID yourAccountID) {
			AccountID viewed = Array.IndexOf(state.PlayerAccounts, yourAccountID) < 0 ? state.PlayerAccounts[0] : yourAccountID;
			var accounts = new List<AccountID> { viewed };
			accounts.AddRange(Array.FindAll(state.PlayerAccounts, a => a != viewed));
			GameID = state.GameID;
			Player1AccountID = viewed;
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
