using System.Collections.Generic;
using UnityEngine;
using solnerex.core.commands;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.commands;

namespace solnerex.core
{
    /// <summary>
    /// Builds the command for one parsed element: a lone message through the message factory, a
    /// sequence through the sequence factory with its children built first, in order. Children
    /// that give no command are left out; a sequence left with none collapses to no command.
    /// </summary>
    public class SequenceCommandFactory
    {
        private readonly ISequenceToCommandFactory sequences;
        private readonly IMessageToCommandFactory messages;

        public bool WarnOnCollapse = true;
        public bool WarnOnGenericSequence = true;

        public SequenceCommandFactory(ISequenceToCommandFactory sequences, IMessageToCommandFactory messages)
        {
            this.sequences = sequences;
            this.messages = messages;
        }

        public Command Create(SequenceElement element)
        {
            return create(element, true);
        }

        private Command create(SequenceElement element, bool isRoot)
        {
            if (!element.IsSequence)
                return messages.Create(element.AsMessage);

            MatchSequence sequence = element.AsSequence;
            var children = new List<Command>();
            foreach (SequenceElement child in sequence)
            {
                Command command = create(child, false);
                if (command != null)
                    children.Add(command);
            }
            if (children.Count == 0)
            {
                if (WarnOnCollapse)
                    Debug.LogWarning("Sequence collapsed, no commands: " + sequence.Name);
                return null;
            }

            SequenceCommand result = sequences.Create(sequence.SequenceID, sequence.Name, sequence.Attributes, children, isRoot);
            if (result == null)
            {
                if (WarnOnGenericSequence)
                    Debug.LogWarning("Generic sequence for: " + sequence.Name);
                result = sequences.Generic(sequence.SequenceID, sequence.Name, sequence.Attributes, children);
            }
            result.SetAttributes(sequence.Attributes);
            return result;
        }
    }
}
