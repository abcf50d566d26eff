/*
 * Plays a stop-presenting-clone sequence in order. The constructor first finds the first command
 * that modifies the IsPresentingClone attribute. When playback reaches that command, it runs in
 * parallel with a cleanup of the clone at the match's center presentation point. Every other
 * command runs alone to completion before the next one starts.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.messages.effects;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.sequence;
using hydra.attributes;
using UnityEngine;

namespace cardinal.src.match.sequences.commands
{
    public class StopPresentingCloneSequence : CardinalSequence
    {
        private readonly AttributeModifiedCommand presentCloneMod;

        [SequenceCommandConstructor("StopPresentingClone")]
        public StopPresentingCloneSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
        {
            for (int i = 0; i < sequence.Count; i++)
            {
                var c = sequence[i];
                // Only the first matching attribute command is kept, and any later ones play
                // unchanged.
                if (presentCloneMod == null)
                {
                    var presentCloneCmd = c as AttributeModifiedCommand;
                    if (presentCloneCmd != null && presentCloneCmd.Attribute.Name == HydraAttributes.IsPresentingClone.Key)
                    {
                        presentCloneMod = presentCloneCmd;
                    }
                }
            }
        }

        protected override IEnumerator executeSequence()
        {
            for (int i = 0; i < sequence.Count; ++i)
            {
                var command = sequence[i];
                // Compares by reference. If no match was found the field stays null, so no
                // ordinary command gets wrapped.
                if (command == presentCloneMod)
                {
                    var matchData = HydraMatchData.Find();
                    EntityComponent entity = matchData.Entities[presentCloneMod.EntityID];
                    command = new solnerex.core.commands.ExecuteParallel(
                        command, 
                        new cardinal.src.match.commands.misc.CleanupPresentedClone(matchData.PresentCenter));
                }

                while (command.MoveNext())
                {
                    yield return command.Current;
                }
            }
            yield break;
        }
    }
}
