/*
 * Builds the gauntlet info panel each time its AsyncTournamentDataComponent model changes.
 * modelChanged sets the title, collects reward rows from the run and leaderboard prize tables and
 * stat rows from the tournament definition, then hands both lists to
 * CardinalListUtil.GenerateItems with this object as the prefab provider. The two GetPrefab
 * overloads answer for the stat and reward data types, and each returns its single serialized
 * prefab.
 */
using System.Collections.Generic;
using System.Globalization;
using cardinal.src;
using cardinal.src.commerce;
using cardinal.src.store;
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.asynctournament;
using hydra.attributes;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.gauntlet
{
    using RewardTypes = GauntletInfoRewardIcon.RewardTypes;

    public class GauntletInfoList : Subscriber<AsyncTournamentDataComponent>, IPrefabProvider<GauntletInfoStatsData>, IPrefabProvider<GauntletInfoRewardData>
    {
        [UnityEngine.SerializeField]
        private GauntletInfoRewardRenderer rewardListPrefab;

        [UnityEngine.SerializeField]
        private GauntletInfoStatsRenderer statsListPrefab;

        [SerializeField]
        private Text title;

        [SerializeField]
        private Transform statsParent;

        [SerializeField]
        private Transform rewardsParent;

        protected override void modelChanged()
        {
            //name
            title.text = model.tournamentDefinition.Title.DisplayText;
            // Falls back to the definition's Name when the display text of the Title is empty.
            if (CollectionUtil.IsEmpty(title.text))
            {
                title.text = model.tournamentDefinition.Name;
            }

            //reward tiers
            List<GauntletInfoRewardData> rewardList = new List<GauntletInfoRewardData>();

            // Each prize table gets a header row followed by one row per prize; isWins is true for
            // run prizes and false for leaderboard prizes, which decides how
            // GauntletInfoRewardRenderer prints the start and end of each tier.
            if (model.tournamentDefinition.Run.HasPrizes())
            {
                rewardList.Add(new GauntletInfoRewardData("arena.rewardsbutton.label"));
                foreach (AsyncTournamentPrize prize in model.tournamentDefinition.Run.PrizeTable)
                {
                    rewardList.Add(new GauntletInfoRewardData(prize.Start, prize.End, prize.Rewards, true, model.tournamentDefinition));
                }
            }

            if (model.tournamentDefinition.HasLeaderboard())
            {
                rewardList.Add(new GauntletInfoRewardData("gauntlet.leaderboard.prize_label"));
                foreach (AsyncTournamentPrize prize in model.tournamentDefinition.Leaderboard.PrizeTable)
                {
                    rewardList.Add(new GauntletInfoRewardData(prize.Start, prize.End, prize.Rewards, false, model.tournamentDefinition));
                }
            }

            //stats
            List<GauntletInfoStatsData> statsList = new List<GauntletInfoStatsData>();
            
            {
                // One formatter built from the current locale's IETF tag serves both dates, so
                // start and end use the same culture's short date and time patterns.
                var formatter = RegionInfoUtil.GetDateTimeFormatInfo(TextLocalization.ToIETF(TextLocalization.CurrentLocale));
                string startPrettyDate = getLocalizedString(model.tournamentDefinition.StartTime, formatter);
                string endPrettyDate = getLocalizedString(model.tournamentDefinition.ResolutionTime, formatter);

                statsList.Add(new GauntletInfoStatsData("gauntlet.header.startTime", startPrettyDate));
                statsList.Add(new GauntletInfoStatsData("gauntlet.header.endTime", endPrettyDate));
            }

            // A MaxRuns of zero or less is shown as unlimited, with the info set to the key
            // gauntlet.header.infinite, which the stats renderer passes through L.Localize like
            // every other info value.
            if (model.tournamentDefinition.MaxRuns > 0)
            {
                statsList.Add(new GauntletInfoStatsData("gauntlet.header.maxRuns", model.tournamentDefinition.MaxRuns.ToString()));
            }
            else
            {
                statsList.Add(new GauntletInfoStatsData("gauntlet.header.maxRuns", "gauntlet.header.infinite"));
            }
            // Wins, losses and games rows appear only for positive limits; a zero or negative
            // limit adds no row at all, unlike MaxRuns.
            if (model.tournamentDefinition.Run.MaxWins > 0)
            {
                statsList.Add(new GauntletInfoStatsData("gauntlet.header.maxWins", model.tournamentDefinition.Run.MaxWins.ToString()));
            }
            if(model.tournamentDefinition.Run.MaxLosses > 0)
            {
                statsList.Add(new GauntletInfoStatsData("gauntlet.header.maxLosses", model.tournamentDefinition.Run.MaxLosses.ToString()));
            }

            if(model.tournamentDefinition.Run.MaxGames > 0)
            {
                statsList.Add(new GauntletInfoStatsData("gauntlet.header.maxGames", model.tournamentDefinition.Run.MaxGames.ToString()));
            }

            //instantiate the prefabs
            CardinalListUtil.GenerateItems(statsList, this, statsParent);
            CardinalListUtil.GenerateItems(rewardList, this, rewardsParent);
        }

        public solnerex.core.data.IView<GauntletInfoRewardData> GetPrefab(GauntletInfoRewardData datum)
        {
            return rewardListPrefab;
        }

        public solnerex.core.data.IView<GauntletInfoStatsData> GetPrefab(GauntletInfoStatsData datum)
        {
            return statsListPrefab;
        }

        /// <summary>
        /// Gets the localized local date and time string from a datetime.
        /// </summary>
        /// <param name="dateTime">Date time.</param>
        /// <param name="formatter">Formatter.</param>
        private string getLocalizedString(solnerex.core.wargServer.WargTime dateTime, DateTimeFormatInfo formatter)
        {
            // Converts the server time to local time, then formats date and time separately with
            // the formatter's ShortDatePattern and ShortTimePattern and joins them with one space,
            // so date always comes before time whatever the culture.
            var localTime = dateTime.AsLocalTime;
            string shortDate = localTime.ToString(formatter.ShortDatePattern, formatter);
            string shortTime = localTime.ToString(formatter.ShortTimePattern, formatter);
            return string.Format("{0} {1}", shortDate, shortTime);
        }
    }
}
