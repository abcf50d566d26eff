/*
 * Animates a rank badge when the rank changes, by comparing the model's previous and current ranks
 * and starting one coroutine. The coroutine does one of three things: a plain fade-in, a star
 * change within a constellation, or a rank-up that fills and fades the old constellation before
 * showing the new rank. Prefabs come from the required RankRenderLoader. show loads
 * asynchronously, while the other sequences load synchronously. Done turns true when the chosen
 * sequence finishes.
 */
using System.Collections;
using cardinal.src.ranked.renderers;
using solnerex.core;
using solnerex.core.prefabs;
using UnityEngine;

namespace cardinal.src.ranked.renderers
{
    [RequireComponent(typeof(RankRenderLoader))]
    public class RankDataSubscriber : Subscriber<RankData>
    {
        public bool Done { get; private set; }

        private RankRenderLoader loader;
        private DialogRank rankPrefab;

        private void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out loader);
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            IEnumerator step;

            // No previous rank, or an unchanged rank, just shows the current one; the next case
            // does the same when the previous rank was legend.
            if (Model.Previous == null || RankUtil.Compare(Model.Previous, Model.Current) == 0) // same
            {
                step = show(Model.Current);
            }
            else if (Model.Previous.IsLegend)
            {
                step = show(Model.Current);
            }
            else if (Model.Current.IsLegend)
            {
                step = rankUp((ConstellationRank)Model.Previous, Model.Current);
            }
            else
            {
                var prev = (ConstellationRank)Model.Previous;
                var cur = (ConstellationRank)Model.Current;

                if (prev.Constellation == cur.Constellation)
                {
                    step = changeWithinConstellation(prev, cur);
                }
                else if (RankUtil.Compare(prev, cur) < 0)
                {
                    step = rankUp(prev, cur);
                }
                else
                {
                    Debug.LogWarning("Changing Constellation while losing rank is not supported! This was likely caused by a Season reset during a match.", this);

                    step = show(cur);
                }
            }

            StartCoroutine(step);
        }

        private IEnumerator show(IRank rank)
        {
            // Stepping the nested iterator by hand forwards its yields, so this coroutine waits
            // until rankPrefab has been set.
            var async = instantiateAsync(rank);
            while (async.MoveNext())
                yield return async.Current;

            var instance = GameObjectUtil.Instantiate(rankPrefab, transform);
            yield return instance.FadeIn(rank);

            Done = true;
        }
        private IEnumerator instantiateAsync(IRank rank)
        {
            var load = loader.GetPrefabAsync(new RankedRenderMatcher(rank));

            while (!load.isDone)
            {
                yield return null;
            }

            // Stored in a field that show reads right after, so the loaded asset must carry a
            // DialogRank.
            rankPrefab = ((GameObject)load.asset).GetComponent<DialogRank>();
        }


        private DialogRank instantiate(IRank rank)
        {
            var prefab = loader.GetPrefab(rank);
            return GameObjectUtil.Instantiate(prefab, transform);
        }
        private IEnumerator rankUp(ConstellationRank previous, IRank current)
        {
            // Non-legend prefabs must be DialogConstellation for this cast. Example: from 3 of 5
            // stars into a new constellation with 2 stars, the old badge fills from 3 to 5 and
            // fades out, then the new one fades in at 1 and animates to 2.
            var prevInstance = (DialogConstellation)instantiate(previous);
            yield return prevInstance.FadeIn(previous.Stars);
            yield return prevInstance.AnimateTo(previous.MaxStars);
            yield return prevInstance.FadeOut();
            Destroy(prevInstance.gameObject);

            // Reaching legend or the first star needs no star animation
            if (current.IsLegend || ((ConstellationRank)current).Stars == 1)
            {
                var rankInstance = instantiate(current);
                yield return rankInstance.FadeIn(current);
            }
            else
            {
                var constInstance = (DialogConstellation)instantiate(current);
                yield return constInstance.FadeIn(1);
                yield return constInstance.AnimateTo(current);
            }

            Done = true;
        }
        private IEnumerator changeWithinConstellation(ConstellationRank previous, ConstellationRank current)
        {
            // One instance covers both gaining and losing stars, animating from the previous count
            // to the current one.
            var instance = instantiate(previous);

            yield return instance.FadeIn(previous);
            yield return instance.AnimateTo(current);

            Done = true;
        }
    }
}
