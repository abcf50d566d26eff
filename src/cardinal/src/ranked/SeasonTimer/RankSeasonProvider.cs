/*
 * Caches ranked-season facts from the server's ranks table and serves them to UI code once loaded.
 * One RequestRankedSystemRanksTable is sent after three things have happened: Start has run,
 * IAsyncData.Request has been called and the session is initialized. The reply handler fills the
 * fields and sets initialized. After that every public getter except Initialized returns data, and
 * before that they throw. A session disconnect wipes the cache and the loading flag, so the next
 * Connected event sends a fresh request.
 */
using System;
using System.Collections.Generic;
using cardinal.src.ranked.messages.incoming;
using cardinal.src.ranked.messages.outgoing;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data;
using solnerex.core.data.async;
using solnerex.core.session;
using solnerex.core.wargServer;
using hydra.products;
using UnityEngine;

namespace cardinal.src.ranked.SeasonTimer
{
    class RankSeasonProvider : MonoBehaviour, IAsyncData
    {
        public bool Initialized { get { return initialized; } }
        public int DaysLeftInSeason
        {
            get { assertInitialized(); return daysLeftInSeason; }
        }
        public WargTime SeasonRollover
        {
            get { assertInitialized(); return seasonRollover; }
        }
        public WargTime? PreviewPeriodStart
        {
            get { assertInitialized(); return previewPeriodStart; }
        }

        public ArchetypeID MonthlyReward
        {
            get { assertInitialized(); return monthlyReward; }
        }

        private bool initialized = false;
        private int daysLeftInSeason = 0;
        private WargTime seasonRollover;
        private WargTime? previewPeriodStart = null;
        private ArchetypeID monthlyReward = null;
        /// <summary>
        /// Per-rank count of rewards equal to monthlyReward, keyed by the rank number cast to uint.
        /// </summary>
        private readonly Dictionary<uint, int> rankToMonthlyRewardCount = new Dictionary<uint, int>();

        private SessionProvider session;
        private bool started = false;
        private bool requested = false;
        private bool loading = false;

        /// <summary>
        /// A rank missing from the table gives 0, because TryGetValue leaves count at its default.
        /// </summary>
        public int GetMonthlyRewardCountForRank(IRank rank)
        {
            assertInitialized();

            int count;
            rankToMonthlyRewardCount.TryGetValue((uint)rank.RankToConstellationName(), out count);
            return count;
        }

        private void assertInitialized()
        {
            if (!Initialized)
                throw new System.InvalidOperationException("RankSeasonProvider Not initialized!");
        }

        void Awake()
        {
            clear();
        }

        void Start()
        {
            Finder.FindOrThrow(out session);

            session.AddListener<SessionProvider.Disconnected>(clear);
            session.AddListener<SessionProvider.Connected>(requestIfNeeded);
            session.AddListener<RankedSystemRanksTable>(ranksTableReceived);

            started = true;

            requestIfNeeded();
        }

        private void ranksTableReceived(RankedSystemRanksTable table)
        {
            daysLeftInSeason = RankUtil.CalculateDaysUntilEndOfSeason(session, table.nextRollover);
            seasonRollover = table.nextRollover;
            previewPeriodStart = table.previewPeriodStart;

            // Walking ranks in table order, the first non-null archetype reward becomes the
            // monthly reward, and each rank counts only rewards with that same ID. Example: rank A
            // with rewards [X, X] and rank B with [Y] gives monthlyReward X, A→2 and B→0.
            monthlyReward = null;
            rankToMonthlyRewardCount.Clear();
            foreach (var rankDetails in table.rankDetails)
            {
                int count = 0;

                for (var i = 0; i < rankDetails.rewards.Count; ++i)
                {
                    var archetypeReward = rankDetails.rewards[i] as ArchetypeReward;

                    if (archetypeReward == null)
                        continue;

                    if (archetypeReward.RewardProductID == null)
                        continue;
                    else if (monthlyReward == null)
                    {
                        monthlyReward = archetypeReward.RewardProductID;
                        count = 1;
                    }
                    else if (archetypeReward.RewardProductID == monthlyReward)
                        ++count;
                }

                // Add throws on a repeated rankNum, so the table must list each rank once.
                rankToMonthlyRewardCount.Add((uint)rankDetails.rankNum, count);
            }

            // loading stays true here. The !Initialized guard in requestIfNeeded is what stops
            // further requests until clear() runs.
            initialized = true;
        }

        void IAsyncData.Request()
        {
            request();
        }

        private void clear()
        {
            // Resetting loading lets a reconnect send a new request even if the earlier reply
            // never arrived.
            loading = false;

            initialized = false;
            daysLeftInSeason = -1;
            seasonRollover = WargTime.FromMilliseconds(0);
            monthlyReward = null;
            rankToMonthlyRewardCount.Clear();
        }
        private void request()
        {
            requested = true;

            requestIfNeeded();
        }
        private void requestIfNeeded()
        {
            // Start, the Connected event and request() all re-check these guards, so whichever of
            // them happens last sends the request.
            if (!Initialized && !loading && started && requested && session.Initialized)
            {
                loading = true;
                session.Write(new RequestRankedSystemRanksTable());
            }
        }
    }
}
