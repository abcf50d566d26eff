/*
 * Turns the cards collected each pass into scene instances of prefabs chosen by a subclass. The
 * renderers map, keyed by card, holds the prefab and instance of each card drawn in the last pass.
 * ApplyDataToRenderers marks every held card as stale, then reuses or replaces the instance of
 * each shown card and configures and places it. Whatever is still stale afterwards is destroyed.
 * GetBoundsForData measures a prefab's colliders without instantiating it.
 */
using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

namespace solnerex.core.rendererManagement
{
    /// <summary>
    /// Keeps one instance of a prefab per shown card, reused while the card's prefab stays the
    /// same; subclasses choose the prefab and configure the instance.
    /// </summary>
    public abstract class RenderProvider : MonoBehaviour, IRenderProvider
    {
        /// <summary>
        /// Holds only cards that were shown and had a prefab in the last pass.
        /// </summary>
        private readonly Dictionary<DataComposition, RendererInfo> renderers = new Dictionary<DataComposition, RendererInfo>();

        /// <summary>
        /// Reused each pass: it is refilled with every held key, and each key shown this pass is
        /// struck out.
        /// </summary>
        private readonly List<DataComposition> stale = new List<DataComposition>();

        protected struct RendererInfo
        {
            /// <summary>
            /// Kept so that a change in the prefab chosen for a card can be detected.
            /// </summary>
            public readonly SubscriptionProvider Prefab;

            public readonly SubscriptionProvider Instance;

            public RendererInfo(SubscriptionProvider prefab, SubscriptionProvider instance)
            {
                Prefab = prefab;
                Instance = instance;
            }
        }

        /// <summary>
        /// The box of the prefab's box colliders, in the prefab's space. Without a configuration
        /// the factory's fresh one picks the prefab.
        /// </summary>
        public Bounds GetBoundsForData(DataComposition data, VisibilityConfiguration config)
        {
            // A fresh configuration has Show false, so the subclass sees a card that is not shown.
            if (config == null)
            {
                config = RendererManager.Get().ConfigFactory.GetConfiguration();
            }
            SubscriptionProvider prefab = getPrefabForData(data, config);
            Bounds? bounds = null;
            // The true argument includes colliders on inactive children.
            foreach (BoxCollider box in prefab.GetComponentsInChildren<BoxCollider>(true))
            {
                // The center goes to world space and then into prefab space, while the size is
                // only scaled by the collider's world scale. Example: a size of (1,2,1) with a
                // lossy scale of (2,2,2) gives (2,4,2).
                var part = new Bounds(prefab.transform.InverseTransformPoint(box.transform.TransformPoint(box.center)),
                    Vector3.Scale(box.size, box.transform.lossyScale));
                // Bounds is a struct, so it is copied, grown and stored back.
                if (bounds.HasValue)
                {
                    Bounds all = bounds.Value;
                    all.Encapsulate(part);
                    bounds = all;
                }
                else
                {
                    bounds = part;
                }
            }
            // With no box collider the result is a zero-size box at the origin.
            return bounds ?? new Bounds(Vector3.zero, Vector3.zero);
        }

        /// <summary>
        /// Shown cards get their instance, configured and placed; instances of cards no longer
        /// shown are cleaned up.
        /// </summary>
        public void ApplyDataToRenderers(Dictionary<DataComposition, VisibilityConfiguration> dataMap)
        {
            stale.Clear();
            stale.AddRange(renderers.Keys);

            foreach (KeyValuePair<DataComposition, VisibilityConfiguration> pair in dataMap)
            {
                // A hidden card stays in stale, so its instance is destroyed below.
                if (!pair.Value.Show)
                {
                    continue;
                }

                RendererInfo info;
                SubscriptionProvider prefab = getPrefabForData(pair.Key, pair.Value);
                if (prefab == null)
                {
                    // A card with no prefab also stays stale and loses its instance.
                    continue;
                }
                if (renderers.TryGetValue(pair.Key, out info))
                {
                    stale.Remove(pair.Key);
                    // A different prefab means a new instance; the old one is destroyed first.
                    if (info.Prefab != prefab)
                    {
                        cleanupRenderer(info);
                        // fetchRenderer asks getPrefabForData again, so an override of
                        // fetchRenderer decides what is stored.
                        info = fetchRenderer(pair.Key, pair.Value);
                        renderers[pair.Key] = info;
                    }
                }
                else
                {
                    info = fetchRenderer(pair.Key, pair.Value);
                    renderers[pair.Key] = info;
                }

                // Data is set on every pass, on reused instances too.
                info.Instance.Data = pair.Key;
                // Configured first: it may reparent the instance, and the pose is a world pose.
                configureRenderer(pair.Value, info.Instance);
                pair.Value.Transform.ApplyToTransform(info.Instance.transform);
            }

            // The removal runs after the loop, so the renderers map is not changed while dataMap
            // is being walked.
            foreach (DataComposition data in stale)
            {
                cleanupRenderer(renderers[data]);
                renderers.Remove(data);
            }
        }

        protected abstract SubscriptionProvider getPrefabForData(DataComposition data, VisibilityConfiguration config);

        protected virtual void configureRenderer(VisibilityConfiguration config, SubscriptionProvider instance)
        {
        }

        protected virtual RendererInfo fetchRenderer(DataComposition data, VisibilityConfiguration config)
        {
            SubscriptionProvider prefab = getPrefabForData(data, config);
            // The instance is parented to this provider's transform until configureRenderer moves
            // it.
            return new RendererInfo(prefab, GameObjectUtil.Instantiate(prefab, transform));
        }

        protected virtual void cleanupRenderer(RendererInfo info)
        {
            // Unity's null check also catches an instance that was already destroyed, for example
            // together with its parent.
            if (info.Instance != null)
            {
                Destroy(info.Instance.gameObject);
            }
        }
    }
}
