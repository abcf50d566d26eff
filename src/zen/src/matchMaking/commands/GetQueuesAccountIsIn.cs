/*
 * Asks the server for the play-by-mail games this account is in and turns the reply into
 * ReconnectData records. GetReconnectableGames sends a GetPBMGames message and listens for a
 * PlayerInGames reply. It yields each frame until the handler has set Games, then stops listening.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.commands;
using solnerex.core.progression;
using solnerex.core.session;
using zen.src.matchMaking.messages;
using solnerex.core;
using solnerex.core.account;
using core.data.JSON;
using solnerex.core.match;

namespace zen.src.matchMaking.commands
{
    /// <summary>
    /// Read-only summary of one reconnectable game, seen from the local account's side.
    /// </summary>
    public class ReconnectData
    {
        public readonly GameID gameID;
        public readonly bool myTurn;
        public readonly AccountIDUsername[] names;
        public readonly AccountID currentTurnPlayer;
        public readonly long minutesSinceLastPlay;
        public readonly string gameType;
        public readonly bool isExpansion;

        public ReconnectData(GameID gameID, bool yourTurn, AccountID currentTurnPlayer, long minutesSinceLastPlay, string gameType, bool isExpansion, params AccountIDUsername[] names)
        {
            this.gameID = gameID;
            myTurn = yourTurn;
            this.names = names;
            this.currentTurnPlayer = currentTurnPlayer;
            this.minutesSinceLastPlay = minutesSinceLastPlay;
            this.gameType = gameType;
            this.isExpansion = isExpansion;
        }
    }
    public class GetReconnectableGames : Command, IFailable
    {
        public IEnumerable<ReconnectData> Games { get; private set;}

        protected override IEnumerator execute()
        {
            SessionProvider session = Finder.FindOrThrow<SessionProvider>();
            session.WriteSimpleMessage("GetPBMGames");

            session.AddListener<PlayerInGames>(handlePlayerInGames);
            // Only the handler sets Games, so it doubles as the completion flag, and without a
            // reply the loop keeps waiting.
            while (Games == null)
                yield return null;
			session.RemoveListener<PlayerInGames>(handlePlayerInGames);
        }

        void handlePlayerInGames(PlayerInGames message)
        {
            AccountID myAccountID = Finder.FindOrThrow<AccountProvider>().Account.AccountID;
            // myTurn is true when the game is waiting on the local account. minutesSinceLastPlay
            // divides lastMove by 60000 with integer truncation, so 150000 gives 2.
            Games = message.games.Select(reconnectable => new ReconnectData(
                        reconnectable.gameID,
                        reconnectable.currentlyWaitingOnPlayer == myAccountID,
                        reconnectable.currentlyWaitingOnPlayer,
                        reconnectable.lastMove / 60000,
                        reconnectable.gameType,
                        reconnectable.isExpansionGame,
                        reconnectable.players.ToArray()
                    ));

        }

        /// <summary>
        /// Always NONE, so this command never reports failure.
        /// </summary>
        public ErrorInfo Status() { return ErrorInfo.NONE; }

    }
    
}
