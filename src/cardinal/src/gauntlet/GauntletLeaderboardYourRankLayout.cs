/*
 * Shows the local player's standing and the standings around it on a gauntlet leaderboard. Each
 * model change interrupts any pending load and starts GetLeaderboardData as an interruptible
 * command. That coroutine asks the session for the player's rank and surrounding standings, then
 * builds a header row plus one GauntletLeaderboardData per standing and spawns them under
 * listParent through GenerateItems.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.asynctournament;
using solnerex.core.asynctournament.commands;
using solnerex.core.asynctournament.messages;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.session;
using solnerex.core.session.commands;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.gauntlet
{
    /// <summary>
    /// Layout for displaying a player's rank on a given gauntlet leaderboard
    /// </summary>
    public class GauntletLeaderboardYourRankLayout : Subscriber<AsyncTournamentDataComponent>, IPrefabProvider<GauntletLeaderboardData>
    {
        [SerializeField]
        private GauntletLeaderboardStandingRenderer standingRenderer;

        [SerializeField]
        private UnityEngine.Transform listParent;

        [SerializeField]
        private GameObject spinner;

        private CommandExecutor executor;
        private SessionProvider session;
        private AccountProvider accountProvider;

        /// <summary>
        /// The pending load, kept so the next model change can interrupt it before starting its
        /// own.
        /// </summary>
        private InterruptableCommand load;

        private void Awake()
        {
            Finder.FindOrThrow(out executor);
            Finder.FindOrThrow(out session);
            Finder.FindOrThrow(out accountProvider);
            // The spinner starts visible so the panel shows loading before the first model
            // arrives.
            spinner.SetActive(true);            
        }

        protected override void modelChanged()
        {
            if (load != null)
            {
                load.Interrupt();
                load = null;
            }
            load = GetLeaderboardData().WithInterrupt();
            CommandUtil.Execute(load);
        }

        public IEnumerator GetLeaderboardData()
        {
            spinner.SetActive(true);
            WriteToSessionAndAwaitResponse<AsyncTournamentLeaderboardPlayerRankAndSurroundingStandings, JoinAsyncTournamentError> command = new WriteToSessionAndAwaitResponse<AsyncTournamentLeaderboardPlayerRankAndSurroundingStandings, JoinAsyncTournamentError>(session,
                    new GetPlayerRankAndSurroundingStandings(model.tournamentDefinition.ID, 5, 5));

            yield return command;

            spinner.SetActive(false);

            // On any non-success result the spinner stays hidden, a warning is logged and the
            // existing rows are left as they were.
            if (command.ResponseResult != SessionResponseResult.Success)
            {
                Debug.LogWarning("Got failure trying to get leadeboard data.");
                yield break;
            }

            Dictionary<int, AsyncTournamentStanding> standingMap = command.SuccessResponse.StandingMap;
            // Capacity counts the header row plus one row per standing.
            List<GauntletLeaderboardData> dataList = new List<GauntletLeaderboardData>(1 + standingMap.Count);

            //headers
            dataList.Add(new GauntletLeaderboardData(isHeader: true));

            //show in sorted order by rank
            foreach (int playerRank in standingMap.Keys.OrderBy(r => r))
            {
                // Standings are walked in ascending rank order; a row is flagged as the player's
                // when its AccountID equals that of the AccountProvider's account, and its
                // renderer then draws it as Tier 5.
                bool isPlayer = false;
                AsyncTournamentStanding standing = standingMap[playerRank];
                if (standing.AccountID == accountProvider.Account.AccountID)
                {
                    isPlayer = true;
                }
                dataList.Add(new GauntletLeaderboardData(standing.DisplayName, standing.AccountID, System.Convert.ToInt32(standing.Points), playerRank, isPlayer));
            }

            // GenerateItems uses this object as the prefab provider, so every row, header
            // included, is drawn with standingRenderer.
            CardinalListUtil.GenerateItems(dataList, this, listParent);
        }

        public IView<GauntletLeaderboardData> GetPrefab(GauntletLeaderboardData datum)
        {
            return standingRenderer;
        }
    }
}
