/*
 * Bundles a reward with its 3D container controller and UI renderer. Its state reads as Destroyed
 * once Destroy has run, and as the container's state otherwise.
 */
using System;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    public class RewardRenderData
    {
        public readonly data.RewardComponent Reward;
        public readonly Reward3DController Container;
        public readonly TriggeredInstantiator UIRenderer;
        private bool destroyed;

        public RewardRenderData(data.RewardComponent reward, Reward3DController container, TriggeredInstantiator uiRenderer)
        {
            Reward = reward;
            Container = container;
            UIRenderer = uiRenderer;
        }

        public RewardStates State
        {
            get { return destroyed ? RewardStates.Destroyed : Container.State; }
        }

        /// <summary>
        /// This relies on the declared order of RewardStates. Any state before Opening counts as
        /// unopened, and Destroyed counts according to its position in that order.
        /// </summary>
        public bool Unopened
        {
            get { return State < RewardStates.Opening; }
        }

        public void PlayIntro()
        {
            // Any state after INIT throws, so the intro can only be requested once, before the
            // container starts dropping.
            if (State > RewardStates.INIT)
            {
                throw new InvalidOperationException("Can't play intro unless in INIT state.");
            }
            Container.PlayIntro(Reward, UIRenderer);
        }

        /// <summary>
        /// Forwards to the container, which either becomes Clickable now or waits until its drop
        /// completes.
        /// </summary>
        public void MarkClickable()
        {
            Container.StingersComplete();
        }

        public void Destroy()
        {
            // A second call does nothing. The null checks use Unity's equality, so objects already
            // destroyed elsewhere are skipped.
            if (!destroyed)
            {
                if (Container != null)
                {
                    UnityEngine.Object.Destroy(Container.gameObject);
                }

                if (UIRenderer != null)
                {
                    UnityEngine.Object.Destroy(UIRenderer.gameObject);
                }

                destroyed = true;
            }
        }
    }
}
