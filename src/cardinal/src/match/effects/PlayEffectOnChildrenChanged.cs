/*
 * Replays the ParticleSystem on this object when the watched entity's child count changes in the
 * configured direction: on a drop, on a rise, or on either.
 */
using System;
using solnerex.core.match;
using UnityEngine;

namespace cardinal.src.match.effects
{
    public class PlayEffectOnChildrenChanged : VersionedSubscriber<EntityComponent>
    {
        [SerializeField]
        Operator onOperator = Operator.OnDecreased;

        int cacheCount = 0;

        protected override void dirtyUpdate() {
            // cacheCount starts at 0, so the first update that sees children counts as an
            // increase.
            if (cacheCount != model.Children.Count) {
                bool condition;
                switch (onOperator) {
                    case Operator.OnDecreased:
                        condition = cacheCount > model.Children.Count;
                        break;

                    case Operator.OnIncreased:
                        condition = cacheCount < model.Children.Count;
                        break;

                    case Operator.Both:
                    default:
                        condition = true;
                        break;
                }

                // The cache updates on every change, including ones that do not fire, so each
                // change is compared against the last count seen.
                cacheCount = model.Children.Count;
                
                if (condition) {
                    var effects = GetComponent<ParticleSystem>();
                    effects.Clear();
                    effects.Play();
                }
            }
        }

        private enum Operator {
            OnDecreased,
            OnIncreased,
            Both
        }
    }
}
