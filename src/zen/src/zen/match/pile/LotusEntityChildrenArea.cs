/*
 * A list area whose cards are the children of an entity read from the nearest SubscriptionProvider
 * up the hierarchy. LotusListArea does the layout through Entities.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using solnerex.core.data.composition;
using src.match.renderManagement.flavoredRenderProvider;

namespace zen.src.zen.match.pile {
    public class LotusEntityChildrenArea : global::zen.src.zen.match.pile.LotusListArea {
        private EntityComponent entityComponent;
        /// <summary>
        /// Until an entity is found this yields an empty list, so the base layout loop places no
        /// cards.
        /// </summary>
        protected override IList<EntityComponent> Entities {
            get {
                return entityComponent == null ? empty : entityComponent.Children;
            }
        }

        private IList<EntityComponent> empty = new List<EntityComponent>();

        protected override void start ()
        {
            base.start ();
        }

        void OnEnable() {
            StartCoroutine(GetEntity());
        }


        /// <summary>
        /// Runs once per enable. It reads the provider's entity if Data is set and otherwise keeps
        /// the previous value, then ends after a one-second wait.
        /// </summary>
        IEnumerator GetEntity() {
            SubscriptionProvider subscriptionProvider = GetComponentInParent<SubscriptionProvider>();

            while (true) {
                if (subscriptionProvider.Data != null) entityComponent = subscriptionProvider.Data.GetOne<EntityComponent>();
                yield return new WaitForSeconds(1f);
                yield break;
            }
        }
    }
}
