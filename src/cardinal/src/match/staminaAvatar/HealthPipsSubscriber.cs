/*
 * Keeps a RadialPips row in step with health: Awake preloads preloadAmount pips, and each model
 * change reinitializes the row from Max and the current Value. Dirty updates add or burst pips one
 * at a time until the count equals the new health.
 */
using solnerex.core;
using UnityEngine;

namespace cardinal.src.match.staminaAvatar
{
    [RequireComponent(typeof(RadialPips))]
    public class HealthPipsSubscriber : VersionedSubscriber<HydraHealth>
    {
        [SerializeField]
        private HealthPip pipPrefab;

        [SerializeField]
        private int preloadAmount = 30;

        private RadialPips pips;
        private int cachedHealth;

        private void Awake()
        {
            pips = gameObject.GetComponentOrThrow<RadialPips>();
            pips.Initialize(pipPrefab, preloadAmount, preloadAmount);
        }

        protected override void modelChanged()
        {
            pips.Initialize(pipPrefab, model.Max, model.Value ?? 0);
        }

        protected override void dirtyUpdate()
        {
            var newHealth = (model.Value ?? 0);
            if(cachedHealth != newHealth)
            {
                cachedHealth = newHealth;
                // The zero guards stop both loops at zero; for example, 7 pips and health 4 make
                // three BurstPip calls, and health -2 bursts down to 0.
                while(pips.Current < newHealth && newHealth > 0)
                {
                    pips.AddPip();
                }

                while(pips.Current > newHealth && pips.Current > 0)
                {
                    pips.BurstPip();
                }
            }
        }
    }
}
