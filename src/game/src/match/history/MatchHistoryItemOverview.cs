/*
 * Presents a summary of one history item. Initialize may run once and needs a non-null model. It
 * binds the source's false entity to the card provider and the event type to the type render, and
 * it can set SkipSpawn on the animator. PlayOutroAndDestroy only sets the Death trigger.
 */
using System;
using hydra.match;
using UnityEngine;
using solnerex.core.layout.itemlist;
using solnerex.core.data.composition;

namespace game.src.match.history {
    public class MatchHistoryItemOverview : MonoBehaviour {
        [SerializeField]
        private SubscriptionProvider card;

        [SerializeField]
        private MatchHistoryTypeRender type;

        [SerializeField]
        private Animator animator;

        public void Initialize(MatchHistoryItem model, bool skipAnimation) {
            if(model == null) throw new ArgumentNullException();
            // A second call throws, so Model cannot be swapped after binding.
            if(Initialized) throw new InvalidOperationException("Already initialized");

            this.Model = model;
            this.Initialized = true;

            this.card.Data = Model.Source.FalseEntity;
            this.type.Value = Model.EventType;

            if(skipAnimation) animator.SetTrigger("SkipSpawn");
        }

        public bool Initialized { get; private set; }

        public MatchHistoryItem Model { get; private set; }

        public void PlayOutroAndDestroy() {
            animator.SetTrigger("Death");
        }
    }
}
