/*
 * Prefab loader over a serialized RankRenderLookup. GetPrefab(IRank) finds a rank's badge prefab
 * through a RankedRenderMatcher.
 */
using solnerex.core.prefabs;
using UnityEngine;

namespace cardinal.src.ranked.renderers
{
    public class RankRenderLoader : PrefabLoader<RankRenderLookup, uint, DialogRank>
    {
        [SerializeField]
        private RankRenderLookup renderLookup;

        protected override RankRenderLookup lookup => renderLookup;

        public DialogRank GetPrefab(IRank rank)
        {
            return GetPrefab(new RankedRenderMatcher(rank));
        }
    }
}
