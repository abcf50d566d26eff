/*
 * Plays a particle glow while the watched entity has five or fewer children. The glow is stopped
 * and cleared at start. Each update compares the child count with a cached value and re-evaluates
 * the glow only when the count changes.
 */
using solnerex.core.match;
using UnityEngine;

namespace cardinal.src.match.animations
{
    [RequireComponent(typeof(ParticleSystem))]
    public class DeckMilledWarning : Subscriber<EntityComponent>
    {
        private ParticleSystem glow;
        private const int GLOW_WARN_COUNT = 5;
        /// <summary>
        /// Starting at 0 means a model that has no children never passes the change check, so the
        /// glow stays off.
        /// </summary>
        private int cachedChildCount = 0;

        protected override void start()
        {
            base.start();
            glow = GetComponent<ParticleSystem>();
            glow.Stop();
            glow.Clear();
        }

        protected override void update()
        {
            base.update();
            if (model != null && cachedChildCount != model.Children.Count)
            {
                cachedChildCount = model.Children.Count;
                checkGlow();
            }
        }

        void checkGlow()
        {
            // A count of 5 plays the glow; a count of 6 stops it.
            if (cachedChildCount <= GLOW_WARN_COUNT)
            {
                glow.Play();
            }
            else
            {
                glow.Stop();
            }
        }
    }
}
