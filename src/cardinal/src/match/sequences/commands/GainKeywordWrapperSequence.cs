/*
 * Runs a keyword-gain sequence. Non-keyword commands play at once in list order, and each
 * random-keyword gain is held back until all the other commands have finished. The held-back gains
 * then run serially.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.commands.effectCommands;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;

namespace cardinal.src.match.sequences.commands
{
    public class GainKeywordWrapperSequence : CardinalSequence
    {
        [SequenceCommandConstructor("GainKeywordWrapper")]
        public GainKeywordWrapperSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
        {
        }

        protected override IEnumerator executeSequence()
        {
            HashSet<string> shownKeywords = new HashSet<string>();
            List<IEnumerator> keywordCommands = new List<IEnumerator>();
            foreach (Command command in sequence)
            {
                var keywordGainCommand = command as GainRandomKeywordEffectCommand;
                if (keywordGainCommand != null)
                {
                    // HashSet.Add returns false for a repeat, so only the first gain of each
                    // keyword is shown; for example, keywords A, B, A give Show values true, true,
                    // false.
                    keywordGainCommand.Show = shownKeywords.Add(keywordGainCommand.Keyword);
                    keywordCommands.Add(command);
                }
                else
                {
                    while (command.MoveNext())
                    {
                        yield return command.Current;
                    }
                }
            }

            // Keyword gains run after every other command, including commands that came later in
            // the list.
            Command serial = new ExecuteSerial(keywordCommands);
            while (serial.MoveNext())
            {
                yield return serial.Current;
            }
        }
    }
}
