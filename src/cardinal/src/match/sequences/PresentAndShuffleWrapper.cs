/*
 * Runs every command other than CreateArchetypeSequence one after another. Then it runs all
 * CreateArchetypeSequence commands in parallel, each wrapped in a growing start delay. Each
 * archetype sequence is switched to multi-present, and only the first one keeps the summon sound.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using cardinal.src.match.sequences;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
namespace cardinal.src.match.sequences
{
    public class PresentAndShuffleWrapper : CardinalSequence
    {
        [SequenceCommandConstructor("PresentAndShuffleWrapper")]
        public PresentAndShuffleWrapper(
            SequenceID id, 
            string name, 
            IList<Command> sequence)
            : base(id, name, sequence)
        {
        }

        protected override IEnumerator executeSequence()
        {
            // Both filters keep the commands' original relative order.
            IEnumerable<Command> serial = sequence.Where(x => !(x is CreateArchetypeSequence));
            IList<Command> parallel = sequence.Where(x => x is CreateArchetypeSequence).ToList();

            float delay = 0.15f;
            for (int i = 0; i < parallel.Count; i++) 
            {
                CreateArchetypeSequence sequence = parallel[i] as CreateArchetypeSequence;
                sequence.UseMultiPresent = true;

                // Only play the SFX for the first card otherwise there gets to be too many being layered ontop of each other and that's annoying
                sequence.PlayCardShouldPlaySummonSFX = i < 1;
                // Delays grow by 0.15 seconds per index. Example: the first runs at once, the
                // second after 0.15 seconds and the third after 0.3 seconds. The wrapped command
                // replaces the original in the list.
                parallel[i] = new DelayCommand(delay * i).Then(sequence).AsCommand();
            }
            
            yield return new ExecuteSerial(serial);
            yield return new ExecuteParallel(parallel);
        }
    }
}
