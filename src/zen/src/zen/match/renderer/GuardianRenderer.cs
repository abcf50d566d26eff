/*
 * Shows the guardian meeple in the owning player's color. start caches the match data, which
 * dirtyUpdate needs, and dirtyUpdate activates only the meeple whose array index equals the
 * player's color enum value.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.match;
using zen.data;

namespace zen.src.zen.match.renderer
{
    public class GuardianRenderer : VersionedSubscriber<EntityComponent>
    {
        [SerializeField] private GameObject[] meeples = null;

        private MatchData matchData;

        protected override void start()
        {
            base.start();

            matchData = Finder.FindOrThrow<LotusMatchData>();
        }

        protected override void dirtyUpdate()
        {
            var color = (int)matchData.Entities.PlayersByAccountID[Model.OwningPlayerID].GetOne<PlayerData>().Color;

            for (int i = 0; i < meeples.Length; i++)
            {
                var meeple = meeples[i];
                meeple.SetActive(i == color);
            }
        }
    }
}
