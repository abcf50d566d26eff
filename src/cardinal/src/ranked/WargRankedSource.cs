/*
 * Supplies the player's current rank and rank-table lookups for the ranked system. Request, called
 * once the session is up, loads the account's async data and asks the server for the rank table.
 * The table arrives as a RankedSystemRanksTable message and is wrapped in a RankDefinition; a
 * disconnect throws it away. Until both the table and the account are ready, the public queries
 * throw. The current rank is rebuilt only when the account's CurrentRankData version changes, and
 * reading Version runs that check so observers see the change.
 */
using System;
using cardinal.src.ranked.messages.incoming;
using cardinal.src.ranked.messages.outgoing;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.async;
using solnerex.core.data.composition;
using solnerex.core.data;
using solnerex.core.session;
using UnityEngine;

namespace cardinal.src.ranked
{
    public class WargRankedSource : VersionedModel, IAsyncData, IRankDefinitions
    {
        private readonly SessionProvider sessionProvider;
        private readonly AccountProvider accountProvider;
        private IRank rank;
        /// <summary>
        /// Keeps Request from sending a second table request before the table arrives; a disconnect
        /// clears it so the next session asks again.
        /// </summary>
        private bool requested;
        private bool initTable;
        private RankDefinition rankLookup;
        /// <summary>
        /// Version of rankData that rank was last computed from; setting it to 0 makes the next
        /// check recompute unless the data's own Version is also 0.
        /// </summary>
        private ulong cachedRankVersion;
        private CurrentRankData rankData;

        public WargRankedSource(SessionProvider sessionProvider, AccountProvider accountProvider)
        {
            this.sessionProvider = sessionProvider;
            this.accountProvider = accountProvider;
            sessionProvider.AddListener<SessionProvider.Disconnected>(handle);
            sessionProvider.AddListener<RankedSystemRanksTable>(handle);
        }

        public bool Initialized
        {
            get { return initTable && accountProvider.Initialized; }
        }

        public IRank CurrentRank
        {
            get
            {
                assertInitialized();
                updateRankInfo();
                return rank;
            }
        }

        public IRank CalculateRank(uint? legendRank, uint? rankProgress)
        {
            assertInitialized();
            return rankLookup.CalculateRank(legendRank, rankProgress);
        }

        public bool IsLegendaryRank(uint rankProgress)
        {
            assertInitialized();
            return rankLookup.IsLegendaryRank(rankProgress);
        }

        private void handle(RankedSystemRanksTable evt)
        {
            // Each table message replaces the whole lookup, so a resent table overwrites the
            // previous one instead of merging with it.
            rankLookup = new RankDefinition(evt.rankDetails, evt.Map, evt.FirstSerpentRank, evt.nextRollover);
            if (Application.isEditor)
            {
                // Inside the editor the freshly built table is also written out through ToFile.
                rankLookup.ToFile();
            }
            initTable = true;
            markDirty();
        }

        private void handle(SessionProvider.Disconnected evt)
        {
            // Clearing all three fields drops Initialized to false, so queries throw until a new
            // table arrives after another Request.
            rankLookup = null;
            requested = false;
            initTable = false;
            markDirty();
        }

        private void assertInitialized()
        {
            if (!Initialized)
            {
                throw new InvalidOperationException("Ranked system not initialized.");
            }
        }

        private void updateRankInfo()
        {
            // rankData is fetched again when it is missing or when the account's composition has
            // been swapped, because the old instance would then belong to a stale account.
            if (rankData == null || rankData.Composition != accountProvider.Account.Composition)
            {
                cachedRankVersion = 0;
                accountProvider.Account.GetOne(out rankData);
            }
            if (cachedRankVersion != rankData.Version)
            {
                cachedRankVersion = rankData.Version;
                // Marking this model dirty bumps its version, so anything watching the rank source
                // refreshes along with the recomputed rank.
                markDirty();
                rank = rankLookup.CalculateRank(rankData.CachedLegendRank, rankData.RankProgress);
            }
        }

        public void Request()
        {
            // Needs a live session, no pending request and no finished initialization; once the
            // table has arrived, later calls do nothing.
            if (!Initialized && !requested && sessionProvider.Initialized)
            {
                requested = true;
                CommandUtil.Execute(new LoadAsyncData(accountProvider));
                sessionProvider.Write(new RequestRankedSystemRanksTable());
            }
        }

        public override ulong Version
        {
            get
            {
                // The update runs only when initialized, because it dereferences rankLookup and
                // the account, which are not ready before that.
                if (Initialized)
                {
                    updateRankInfo();
                }
                return base.Version;
            }
        }
    }
}
