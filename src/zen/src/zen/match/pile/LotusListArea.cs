/*
 * Abstract base that lays out a subclass-supplied entity list as cards in a row along step,
 * centred on this transform. Each placed card gets this transform as parent, the configured
 * flavors, a position and the showCard flag. Subclasses only supply Entities, because updateCards
 * and Layer are sealed.
 */
using UnityEngine;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using solnerex.core.data.composition;
using System.Linq;

namespace zen.src.zen.match.pile {
    public abstract class LotusListArea : global::solnerex.core.rendererManagement.RenderRequester {
        protected abstract IList<EntityComponent> Entities {
            get;
        }

        [SerializeField]
        private bool showCard = true;

        [SerializeField]
        private MatchCardLayer layer = MatchCardLayer.PlayAreas;
        
        [SerializeField]
        private int bottomCycleLimit=0;
        [SerializeField]
        private int topCycleLimit=0;

        [SerializeField]
        private Vector3 step;

        [SerializeField]
        private string[] flavors = new string[0];

        protected sealed override void updateCards (System.Collections.Generic.IDictionary<DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration> icards)
        {
            var cards = (System.Collections.Generic.Dictionary<DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration>)icards;

            int i = 0;
            var parent = transform;

            // max is the number of cards placed. With limits it is bottom plus top, capped at the
            // count, which matches the indices the loop keeps: 10 entities with limits 2 and 3
            // give 5.
            int max;
            if (bottomCycleLimit>0 || topCycleLimit>0) {
                max = Mathf.Min(bottomCycleLimit + topCycleLimit, Entities.Count); 
            } else {
                max = Entities.Count;
            }

            for (int index = 0; index < Entities.Count; index++) {
                if ((bottomCycleLimit>0 || topCycleLimit>0) &&
                    (index >= bottomCycleLimit && index < Entities.Count-topCycleLimit))
                     continue;

                EntityComponent card = Entities[index];
                // getConfig must return a LotusConfiguration here, or the cast throws.
                var vconfig = (LotusConfiguration)getConfig(cards, card);

                vconfig.hierarchyData.Parent = transform;
                vconfig.flavorConfig.AddFlavors(flavors);

                // Slot i is offset by (i - (max/2 - 0.5)) steps. For max 4 that gives -1.5, -0.5,
                // 0.5 and 1.5 steps, so the row is centred on the transform.
                vconfig.Transform = new LocalTransform((i - (max/2f-0.5f)) * step, Vector3.one, Quaternion.identity).ToGlobal(transform);
                vconfig.Show = showCard;

                i++;
            }
        }

        /// <summary>
        /// Marks the span of one step centred on the transform, showing the spacing between
        /// neighbouring cards in the editor.
        /// </summary>
        void OnDrawGizmos() {
            Gizmos.color = Color.cyan;
            Vector3 p1 = new LocalTransform(-step / 2, Vector3.one, Quaternion.identity).ToGlobal(transform).position;
            Vector3 p2 = new LocalTransform(step / 2, Vector3.one, Quaternion.identity).ToGlobal(transform).position;
            Gizmos.DrawCube(p1, Vector3.one/16f);
            Gizmos.DrawCube(p2, Vector3.one/16f);
            Gizmos.DrawLine(p1, p2);
        }

        public sealed override int Layer {
            get {
                return (int)layer;
            }
        }
    }
}
