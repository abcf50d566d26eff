/*
 * Waits until EntitiesProvider is initialized and the PlayHistoryTray entity exists, then builds
 * MatchHistoryModel and sets Initialized. Each Update compares Model.Version and the item count
 * with cached values. The first difference lays out every item instantly with no intros. Later
 * differences run animateTray, which plays outros for removed items, slides the survivors into
 * place, then adds renderers for new items. The busy flag allows only one animation at a time;
 * because the cached values are taken when an animation starts, any change made during it is
 * caught after it finishes. itemRenderers maps each model item to its renderer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.layout;
using solnerex.core.match.data;
using hydra.match;

namespace game.src.match.history
{
    // Logical entry point for match history. Owns the MatchHistoryModel and the
    // animation/slide/skip-intro lifecycle for the tray.
    //
    public class MatchHistoryTray : MonoBehaviour
    {
        [SerializeField]
        private MatchHistoryItemOverview itemPrefab;

        [SerializeField]
        private LayoutArea layout;

        [SerializeField]
        private float slideDuration = 0.25f;

        [SerializeField]
        private int maxItems = -1;

        public MatchHistoryModel Model { get; private set; }

        private BoundsEnumerable itemBounds;

        private ulong cachedVersion;
        private int cachedItemCount;

        private bool busy;
        /// <summary>
        /// Stays true until the first change has been handled, so the items already present appear
        /// without intro or animation.
        /// </summary>
        private bool skipIntro = true;

        public bool Initialized { get; private set; }

        private IEnumerator Start()
        {
            var dataProvider = Finder.FindOrThrow<EntitiesProvider>();
            while (false == dataProvider.Initialized)
                yield return null;

            var entities = (HydraEntities) dataProvider.Entities;
            if (null == entities.PlayHistoryTray)
            {
                Debug.LogWarning("PlayHistoryTray is null.");
                // The warning is logged once, and then the loop polls every frame with no time
                // limit.
                while (null == entities.PlayHistoryTray)
                    yield return null;
            }

            Model = new MatchHistoryModel(entities, maxItems);

            // Yields the prefab's bounds once per item, so the layout sees N identical entries,
            // where N is the model's current item count.
            itemBounds = new BoundsEnumerable(itemPrefab.GetComponent<MonoBounds>(), Model.Items);
            Initialized = true;
        }

        private void Update()
        {
            if (null != Model && false == busy)
            {
                // Compares the item count as well as the version, so a change in count alone also
                // triggers a relayout.
                if (cachedVersion != Model.Version || Model.Items.Count != cachedItemCount)
                {
                    cachedVersion = Model.Version;
                    cachedItemCount = Model.Items.Count;

                    if (skipIntro)
                    {
                        firstLayout();
                        skipIntro = false;
                    }
                    else
                    {
                        StartCoroutine(animateTray());
                    }
                }
                else if (Application.isEditor)
                {
                    // In the editor only, items are also repositioned on every frame where nothing
                    // changed.
                    positionItems();
                }
            }
        }

        // Conditionally animate the vertical history tray to accommodate a new match.
        //
        private IEnumerator animateTray()
        {
            busy = true;

            // toRemove is a reused member dictionary. It starts as a copy of every renderer, and
            // then each item still in the model is taken out, leaving only renderers whose items
            // are gone.
            toRemove.Clear();
            foreach (var pair in itemRenderers)
            {
                toRemove.Add(pair.Key, pair.Value);
            }

            foreach (var item in Model.Items)
            {
                toRemove.Remove(item);
            }

            // Animate items out.
            //
            if (toRemove.Count > 0)
            {
                foreach (var pair in toRemove)
                {
                    // Removing these entries before laying out means the slides below only target
                    // surviving renderers.
                    itemRenderers.Remove(pair.Key);
                    pair.Value.PlayOutroAndDestroy();
                }

                if (slideDuration > 0)
                {
                    // The layout is computed for the new item list, so transforms[i] belongs to
                    // Model.Items[i]. New items have no renderer yet and are not slid.
                    layout.SetItems(itemBounds);
                    var transforms = layout.Transforms;

                    for (var i = 0; i < Model.Items.Count; i++)
                    {
                        MatchHistoryItemOverview renderer;
                        if (itemRenderers.TryGetValue(Model.Items[i], out renderer))
                        {
                            StartCoroutine(slide(renderer, transforms[i]));
                        }
                    }

                    // All the slides run in parallel, and this waits for one slide duration before
                    // any new items are added.
                    yield return new WaitForSeconds(slideDuration);
                }
            }

            // Animate new item in.
            //
            var hasNewItem = false;

            foreach (var item in Model.Items)
            {
                if (false == itemRenderers.ContainsKey(item))
                {
                    // Items added after the first layout are created with their intro enabled.
                    itemRenderers.Add(item, createItemRenderer(item, false));
                    hasNewItem = true;
                }
            }

            if (hasNewItem || slideDuration <= 0)
            {
                // Runs when something was added or when there are no slides; after removals alone
                // with slides enabled, the slides have already placed every survivor.
                positionItems();
            }

            busy = false;
        }

        private IEnumerator slide(MatchHistoryItemOverview renderer, LocalTransform target)
        {
            var startTime = Time.time;
            var origin = new LocalTransform(renderer.transform);

            while (Time.time < startTime + slideDuration)
            {
                // Runs from 0 toward 1. For example, with a duration of 0.25, 0.1 seconds in gives
                // 0.4.
                var percent = (Time.time - startTime) / slideDuration;
                var location = LocalTransform.Lerp(origin, target, percent);
                location.ApplyToTransform(renderer.transform);

                yield return null;
            }

            // The loop exits before reaching 100 percent, so the renderer is snapped to the exact
            // target here.
            target.ApplyToTransform(renderer.transform);
        }

        // Instantly reflow the tray to a new state.
        //
        private void firstLayout()
        {
            foreach (var item in Model.Items)
            {
                // Uses Add, so this assumes itemRenderers is empty, which holds while skipIntro is
                // still true.
                itemRenderers.Add(item, createItemRenderer(item, true));
            }

            positionItems();
        }

        private MatchHistoryItemOverview createItemRenderer(MatchHistoryItem item, bool skipIntro)
        {
            var renderer = GameObjectUtil.Instantiate(itemPrefab, transform);
            renderer.Initialize(item, skipIntro);

            return renderer;
        }

        // Apply transforms to rendering objects per layout.
        //
        private void positionItems()
        {
            layout.SetItems(itemBounds);
            var transforms = layout.Transforms;
            var items = Model.Items;

            // Every item in Model.Items must already have a renderer; otherwise the dictionary
            // lookup throws. The count of transforms follows itemBounds, which has one entry per
            // item.
            for (var i = 0; i < transforms.Count; i++)
            {
                var transform = transforms[i];
                var renderer = itemRenderers[items[i]];
                transform.ApplyToTransform(renderer.transform);
            }
        }

        private class BoundsEnumerable : IEnumerable<MonoBounds>
        {
            private readonly MonoBounds bounds;
            private readonly System.Collections.IList items;

            public BoundsEnumerable(MonoBounds bounds, System.Collections.IList items)
            {
                this.bounds = bounds;
                this.items = items;
            }

            public IEnumerator<MonoBounds> GetEnumerator()
            {
                // Reads the list's count each time it is enumerated, so it tracks items added to
                // or removed from the model.
                for (var i = 0; i < items.Count; ++i)
                {
                    yield return bounds;
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        private readonly Dictionary<MatchHistoryItem, MatchHistoryItemOverview> toRemove = new Dictionary<MatchHistoryItem, MatchHistoryItemOverview>();
        private readonly Dictionary<MatchHistoryItem, MatchHistoryItemOverview> itemRenderers = new Dictionary<MatchHistoryItem, MatchHistoryItemOverview>();
    }
}
