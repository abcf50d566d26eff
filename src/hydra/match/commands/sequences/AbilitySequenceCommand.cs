/*
 * Ability sequence that scans its commands for archetype-creation steps before running them in
 * order, and decides which of those steps play the summon sound. Created archetype IDs go into a
 * set, so duplicates count once. The creation steps themselves go into a list in command order.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.sequences;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;

namespace hydra.match.commands.sequences
{
    public class AbilitySequenceCommand : CardinalSequence
    {
        HashSet<ArchetypeID> createdArchs = new HashSet<ArchetypeID>();
        List<CreateArchetypeSequence> createdArchSequences = new List<CreateArchetypeSequence>();

        [SequenceCommandConstructor("AbilitySequence")]
        public AbilitySequenceCommand(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
        {
        }
        
        /// <summary>
        /// The scan and the sound settings finish before any command runs, so every creation step
        /// already has its flag when it executes.
        /// </summary>
        protected override IEnumerator executeSequence()
        {
            // Prepare the created archs
            for (int i = 0; i < sequence.Count; i++)
            {
                Command command = sequence[i];
                var createArch = command as CreateArchetypeSequence;
                if (createArch != null)
                {
                    createdArchSequences.Add(createArch);
                    createdArchs.Add(createArch.CreatedCardArchID);
                }
            }
            setCreatedArchPlaySFX();
            
            // Execute the sequence
            var serial = new ExecuteSerial(sequence);
            // Runs the whole list serially and passes each yielded value up to the caller.
            while (serial.MoveNext())
            {
                yield return serial.Current;
            }
        }

        private void setCreatedArchPlaySFX()
        {
            for (int i = 0; i < createdArchSequences.Count; i++)
            {
                CreateArchetypeSequence createArch = createdArchSequences[i];
                // The first creation step keeps its own setting. Each later step plays the sound
                // only when at least two distinct archetypes are created. For example, steps
                // creating A, A, A give one distinct ID, so the second and third are silenced,
                // while A, B, A leaves them enabled.
                if (i > 0)
                {
                    createArch.PlayCardShouldPlaySummonSFX = createdArchs.Count > 1; // Only play the sound if there's more than one archetype being created.
                }
            }
        }
    }
}
