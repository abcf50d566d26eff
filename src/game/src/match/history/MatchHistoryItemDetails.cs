/*
 * Shows one history item's details: the source entity, an event-type icon, reaction and trap
 * markers, and a capped list of targets. Each refresh passes the item's source to a reused
 * renderer and copies the targets into a private versioned list, which the list renderer shows; a
 * "more" marker appears when targets exceed the cap.
 */
using System;
using System.Linq;
using UnityEngine;

namespace game.src.match.history {
    [RequireComponent(typeof(RectTransform))]
    public class MatchHistoryItemDetails : VersionedView<MatchHistoryItem> {
        [SerializeField]
        private VersionedListRenderer list;

        [SerializeField]
        private MatchHistoryTypeRender typeIcon;

        [SerializeField]
        private TriggeredInstantiator sourceInstantiator;

        [SerializeField]
        private GameObject sourceIsReaction;

        [SerializeField]
        private GameObject sourceIsTrap;

        [SerializeField]
        private int maxTargets;

        [SerializeField]
        private GameObject moreTargets;

        /// <summary>
        /// The list renderer is bound to this list once in Start, so later refreshes only refill it
        /// with Set.
        /// </summary>
        private readonly VersionedList<PlayHistoryEntity> versionedTargets = new VersionedList<PlayHistoryEntity>();

        private MatchHistoryEntityRender source;
        private RectTransform rt;

        public RectTransform RectTransform {
            get {
                // The cast relies on RequireComponent for the RectTransform; the result is cached
                // after the first access.
                if(rt == null) rt = (RectTransform)this.transform;
                return rt;
            }
        }

        private void Awake() {
            // Hidden before the first refresh; setMore tolerates an unassigned marker.
            setMore(false);
        }

        protected override void Start() {
            base.Start();

            list.Model = versionedTargets;
        }

        private void setMore(bool value) {
            if(moreTargets != null) moreTargets.SetActive(value);
        }

        protected override void dirtyUpdate() {
            // The source renderer is created lazily on first refresh and reused afterwards.
            if(source == null) sourceInstantiator.Instantiate(out source);

            int targetCount = Model.Targets.Count;

            source.Data = Model.Source;
            typeIcon.Value = Model.EventType;
            // The type icon appears only when the play has targets.
            typeIcon.gameObject.SetActive(targetCount > 0);

            // Only Prophecy shows the reaction marker and only Trap the trap marker; other event
            // types show neither.
            sourceIsReaction.SetActive(Model.EventType == EventType.Prophecy);
            sourceIsTrap.SetActive(Model.EventType == EventType.Trap);

            // A maxTargets of zero or less means no limit.
            if(maxTargets <= 0 || Model.Targets.Count <= maxTargets) {
                versionedTargets.Set(Model.Targets);
                setMore(false);
            } else {
                // With maxTargets 4 and 6 targets, 3 are shown and the fourth slot holds the
                // "more" marker.
                versionedTargets.Set(Model.Targets.Take(maxTargets - 1));
                setMore(true);
            }
        }
    }
}
