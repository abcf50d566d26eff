using System.Collections;
using solnerex.core.commands;
using UnityEngine;

namespace hydra.match.effects
{
    /// <summary>
    /// Waits for a match effect to complete, then destroys it.
    /// </summary>
    public class DestroyEffectOnComplete : Command
    {
        private readonly IPlayEffects effect;

        public DestroyEffectOnComplete(IPlayEffects effect)
        {
            this.effect = effect;
        }

        protected override IEnumerator execute()
        {
            while (!effect.EffectsComplete)
            {
                yield return null;
            }
            Object.Destroy(effect.gameObject);
        }
    }
}
