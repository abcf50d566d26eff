using System;
using System.Collections;
using System.Linq;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match.commands;
using offlineChallenges.events;
using zen.attributes;
using zen.data;
using zen.enums;
using zen.match;
using zen.src.challenges.events;
using zen.src.match.monobehaviours;
using zen.src.match.monobehaviours.renderers.dialogs;
using zen.src.match.selection.messages;

namespace zen.src.match.commands {
    /// <summary>
    /// The match's results: the standings panel shows the players in place order (most points,
    /// ties to the most gift tokens, which only the expansion gives, then the most favor tokens,
    /// then the most lanterns), and its done button leaves the match for the menus. Played after
    /// the whole match, it ends the match for the challenges, won by the player placed first, and
    /// keeps the match's progress.
    /// </summary>
    public class GameResultsCommand : Command {

        private readonly GameResults results;

        [MessageCommandConstructor]
        public GameResultsCommand(GameResults results) {
            this.results = results;
        }

        protected override IEnumerator execute() {
            var data = ZenMatchData.Find();
            var ranking = results.results
                .OrderByDescending(entry => entry.Score)
                .ThenByDescending(entry => data.Entities.GetPlayerEntities(entry.AccountID).Player.GetOne<PlayerData>().GiftTokenCount)
                .ThenByDescending(entry => entry.Favor)
                .ThenByDescending(entry => entry.Lanterns)
                .Select(entry => Tuple.Create(entry.AccountID, entry.Score))
                .ToArray();
            new ZenMatchEndedEvent(ranking[0].Item1 == data.Player1AccountID, ranking.First(entry => entry.Item1 == data.Player1AccountID).Item2,
                data.Entities.Playmat.GetAttribute<Rules[]>(ZenAttributes.RuleList).Value != null).Fire();
            new SaveProgressEvent().Fire();
            var standings = Finder.FindOrThrow<GameResultsRenderer>();
            standings.DialogClosed.AddListener(() => Finder.FindOrThrow<HasResignedDialogRenderer>().GoToMenus());
            standings.SetRanking(ranking, results.eloChange, results.newEloRating);
            yield break;
        }
    }
}
