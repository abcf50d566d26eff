using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.match;
using offlineChallenges;
using cardinal.match.selectionUnblocking;
using solnerex.core.data.providers;
using solnerex.core.matchmaking.messages.incoming;

namespace zen.src.match.offlinePlay
{
    /// <summary>
    /// Starts a match on the device: one seat for each human name, the other seats taken by AI
    /// players of the given level.
    /// </summary>
    public class StartOfflineMatch : Command
    {
        private readonly int players;
        private readonly string[] humanNames;
        private readonly bool isTutorial;
        private readonly int aiLevel;
        private readonly bool isExpansion;

        public StartOfflineMatch(int players, string[] humanNames, bool isTutorial, int aiLevel, bool isExpansion)
        {
            this.players = players;
            this.humanNames = humanNames;
            this.isTutorial = isTutorial;
            this.aiLevel = aiLevel;
            this.isExpansion = isExpansion;
        }

        protected override IEnumerator execute()
        {
            var humans = humanNames.Select(name => new AccountID(Guid.NewGuid())).ToArray();
            var ais = Enumerable.Range(0, players - humans.Length).Select(i => new AccountID(Guid.NewGuid())).ToArray();
            var options = new Dictionary<string, object>
            {
                { "isTutorial", isTutorial },
                { "aiLevel", aiLevel },
                { "isExpansion", isExpansion },
            };
            var gameID = new GameID(Guid.NewGuid());
            // As a found match does: the game queue takes the game, whose messages it then keeps,
            // the match model takes the kind of match, and the challenges take the match before
            // its events fire.
            DataProvider.Get<GameMessageQueueBase>().MatchFound(new MatchFound { GameID = gameID });
            var matchModel = MatchModel.Find();
            if (isTutorial)
                matchModel.ConfigureForTutorial(gameID);
            else if (humans.Length > 1)
                matchModel.ConfigureForPassAndPlay(gameID);
            else
                matchModel.ConfigureForSolo(gameID);
            Finder.FindOrThrow<OfflineChallenges>().MatchStarted(gameID);
            // As a found match does, the client goes to the match scene; the match is made there.
            yield return new ChangeScene(cardinal.SceneName.Match, null, false, true).Execute();
            Finder.FindOrThrow<ZenOfflineMatchProvider>().CreateMatch(gameID, humans, humanNames, ais, options);
        }
    }
}
