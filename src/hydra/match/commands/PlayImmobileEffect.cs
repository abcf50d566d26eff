/*
 * Command that spawns a copy of a named match effect at an entity's current transform in the given
 * card layer, waits five seconds, then destroys the copy. The copy is placed once and is not moved
 * after that.
 */
using System.Collections;
using solnerex.core.commands;
using solnerex.core.match;
using UnityEngine;

namespace hydra.match.commands {
    public class PlayImmobileEffect : Command
    {
        private readonly string effectName;
        private readonly MatchCardLayer layer;
        private readonly EntityComponent entity;
        
        public PlayImmobileEffect(string effectName, MatchCardLayer layer, EntityComponent entity)
        {
            this.effectName = effectName;
            this.layer = layer;
            this.entity = entity;
        }

        protected override IEnumerator execute()
        {
            var config = MatchEffects.GetConfig(effectName);

            var cards = SampleUtil.GetCards(layer);
            var element = cards[entity];
            
            var effect = Object.Instantiate(config);
            element.Transform.ApplyToTransform(effect.transform);

            // The wait is a fixed five seconds, whatever the effect's own length, and the command
            // stays running for all of it.
            yield return new WaitForSeconds(5);
            
            Object.Destroy(effect.gameObject);
        }
    }
}
