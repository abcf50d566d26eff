/*
 * Sets a named Animator bool to true on the cards of an entity's children. It sets it back to
 * false on animators it set last pass that are not set this pass. The entity comes from the
 * nearest SubscriptionProvider above and is read when the component is enabled. Cycle limits
 * narrow the pass to the first bottomCycleLimit and the last topCycleLimit children.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using solnerex.core.data.composition;
using System.Linq;
using src.match.renderManagement.flavoredRenderProvider;

namespace zen.src.zen.match.pile {
    public class LotusEntityChildrenMecanimSetter : global::solnerex.core.rendererManagement.RenderRequester {
        private EntityComponent entityComponent;

        [SerializeField]
        private string property;
        
        [SerializeField]
        private int bottomCycleLimit=0;
        [SerializeField]
        private int topCycleLimit=0;

        /// <summary>
        /// Scratch set rebuilt each pass: animators set last time that have not yet been seen this
        /// time.
        /// </summary>
        private HashSet<Animator> staleAnimators = new HashSet<Animator>();

        /// <summary>
        /// Animators whose property was set true in the latest pass; this becomes the starting
        /// stale set of the next pass.
        /// </summary>
        private HashSet<Animator> previouslySet = new HashSet<Animator>();
        protected IList<EntityComponent> Entities {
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
        
        IEnumerator GetEntity() {
            SubscriptionProvider subscriptionProvider = GetComponentInParent<SubscriptionProvider>();
            
            while (true) {
                if (subscriptionProvider.Data != null) entityComponent = subscriptionProvider.Data.GetOne<EntityComponent>();
                yield return new WaitForSeconds(1f);
                yield break;
            }	
        }

        protected override void updateCards (System.Collections.Generic.IDictionary<DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration> icards)
        {
            // The cast requires a concrete Dictionary; any other IDictionary implementation throws
            // InvalidCastException here.
            var cards = (Dictionary<DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration>)icards;
            
            int i = 0;
            var parent = transform;

            int max;
            if (bottomCycleLimit>0 || topCycleLimit>0) {
                max = Mathf.Min(bottomCycleLimit + topCycleLimit, Entities.Count); 
            } else {
                max = Entities.Count;
            }

            staleAnimators.Clear();
            foreach (Animator animator in previouslySet) {
                staleAnimators.Add(animator);
            }
            previouslySet.Clear();
            
            // With limits, middle indices are skipped: 10 children with bottom 2 and top 3 gives
            // indices 0, 1, 7, 8 and 9. If the limits add up to at least the count, nothing is
            // skipped.
            for (int index = 0; index < Entities.Count; index++) {
                if ((bottomCycleLimit>0 || topCycleLimit>0) &&
                    (index >= bottomCycleLimit && index < Entities.Count-topCycleLimit))
                     continue;

                EntityComponent card = Entities[index];
                solnerex.core.rendererManagement.configData.VisibilityConfiguration vconfig = getConfig(cards, card);

                Animator animator = vconfig.GetOne<GameObjectConfig>().Animator;
                if (animator != null) {
                    animator.SetBool(property, true);
                    previouslySet.Add(animator);
                    // Removing it here keeps an animator that is still in view from being switched
                    // off below.
                    staleAnimators.Remove(animator);
                }

                i++;
            }
            
            foreach (Animator animator in staleAnimators) {
                // Unity animators destroyed since the last pass compare equal to null and are
                // passed over.
                if (animator != null) {
                    animator.SetBool(property, false);
                }
            }
        }
        
        public override int Layer {
            get {
                return 272;
            }
        }
    }
}
