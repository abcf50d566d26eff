/*
 * One entry of a MatchSequence, holding either a nested sequence or a single game message;
 * IsSequence tells which. Asking for the kind it does not hold throws InvalidCastException, so
 * check IsSequence before using AsSequence or AsMessage.
 */
using solnerex.core.match.sequence.messages;
using System;

namespace solnerex.core.match.sequence
{
    public class SequenceElement
    {
        public readonly bool IsSequence;

        private readonly MatchSequence sequence;
        private readonly IGameMessage message;

        public SequenceElement(MatchSequence sequence)
        {
            this.IsSequence = true;
            this.sequence = sequence;
            this.message = null;
        }

        public SequenceElement(IGameMessage message)
        {
            this.IsSequence = false;
            this.sequence = null;
            this.message = message;
        }

        public MatchSequence AsSequence
        {
            get
            {
                if (this.IsSequence)
                {
                    return this.sequence;
                }
                else
                {
                    throw new InvalidCastException();
                }
            }
        }

        public IGameMessage AsMessage
        {
            get
            {
                if (this.IsSequence)
                {
                    throw new InvalidCastException();
                }
                else
                {
                    return this.message;
                }
            }
        }
    }
}
