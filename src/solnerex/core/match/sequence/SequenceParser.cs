/*
 * Rebuilds nested MatchSequence trees from a flat stream of SequenceMessages. A stack holds the
 * sequences still open. StartSequence pushes one, ordinary messages join the innermost one, and a
 * matching StopSequence pops it. The popped sequence goes into its enclosing sequence, or into the
 * output queue if it was the outermost. Messages outside any sequence go straight to the queue.
 * Consumers poll Count and Dequeue.
 */
using System;
using System.Collections.Generic;

using solnerex.core.match.sequence.messages;
using solnerex.core.attributes;

namespace solnerex.core.match.sequence
{
    public class SequenceParser
    {
        /// <summary>
        /// Gathers elements until its StopSequence arrives; Export then copies them into an
        /// immutable-shaped MatchSequence.
        /// </summary>
        private class InProgressSequence : List<SequenceElement>
        {
            public readonly IHasAttributes Attributes;
            public readonly string Name;
            public readonly SequenceID SequenceID;

            public InProgressSequence(SequenceID sequenceID, string name, IHasAttributes attributes)
            {
                this.SequenceID = sequenceID;
                this.Name = name;
                this.Attributes = attributes;
            }

            public MatchSequence Export()
            {
                return new MatchSequence(this.SequenceID, this.Name, this.Attributes, this);
            }
        }

        private readonly bool logging;
        /// <summary>
        /// Holds only top-level results. Messages inside an open sequence stay hidden until the
        /// outermost sequence closes.
        /// </summary>
        private readonly Queue<SequenceElement> queue = new Queue<SequenceElement>();


        /// <summary>
        /// The top of the stack is the innermost open sequence.
        /// </summary>
        private readonly Stack<InProgressSequence> sequences = new Stack<InProgressSequence>();

        public SequenceParser()
            : this(false)
        {
        }

        public SequenceParser(bool logging)
        {
            this.logging = logging;
        }

        public int Count
        {
            get { return queue.Count; }
        }

        /// <summary>
        /// Throws whatever exception the reporting overload recorded.
        /// </summary>
        public void Enqueue(SequenceMessage message)
        {
            ErrorInfo error;
            Enqueue(message, out error);
            if (error.Exception != null)
            {
                throw error.Exception;
            }
        }

        public void Enqueue(SequenceMessage message, out ErrorInfo error)
        {
            // Every error path replaces this. When an error occurs, the message is dropped and the
            // open-sequence stack is left unchanged.
            error = ErrorInfo.NONE;

           InProgressSequence inProgress;
            SequenceID currentSequenceID;
            if (this.sequences.Count > 0)
            {
                inProgress = this.sequences.Peek();
                currentSequenceID = inProgress.SequenceID;
            }
            else
            {
                inProgress = null;
                currentSequenceID = null;
            }

            // Handled before the membership check below. What must match the innermost sequence is
            // the StopSequence's own SequenceID field, not the wrapper's ID.
            if (message.Msg is StopSequence)
            {
                if (inProgress == null)
                {
                    error = new ErrorInfo
                    {
                        Code = 3000020,
                        Exception = new InvalidOperationException("StopSequence received but no sequences in progress."),
                    };
                }
                else
                {
                    var stopMessage = (StopSequence)message.Msg;
                    // Only the innermost open sequence may be closed, so stops that arrive out of
                    // order are errors.
                    if (stopMessage.SequenceID != currentSequenceID)
                    {
                        error = new ErrorInfo
                        {
                            Code = 3000020,
                            Exception = new InvalidOperationException("Unexpected StopSequence: " + message.SequenceID)
                        };
                    }
                    else
                    {
                        this.sequences.Pop();

                        if (this.logging)
                        {
                            UnityEngine.Debug.Log("Ending Sequence: " + inProgress.Name);
                        }

                        // For the stream Start A, m1, Start B, m2, Stop B, Stop A, stopping B adds
                        // sequence B to A. Stopping A then queues one element: A[m1, B[m2]].
                        if (this.sequences.Count == 0)
                        {
                            this.queue.Enqueue(new SequenceElement(inProgress.Export()));
                        }
                        else
                        {
                            this.sequences.Peek().Add(new SequenceElement(inProgress.Export()));
                        }
                    }
                }
            }
            else if (message.SequenceID != currentSequenceID
                     && (Guid)message.SequenceID != Guid.Empty
                     && !(message.Msg is StartSequence))
            {
                // Reached when a message carries a non-empty sequence ID other than the innermost
                // open one and is not a StartSequence. A message with an empty ID passes this
                // check and joins any open sequence.
                error = new ErrorInfo
                {
                    Code = 3000020,
                    Exception = new InvalidOperationException("SequenceMessage received before StartSequence: " + message.SequenceID)
                };
            }
            else if (message.Msg is StartSequence)
            {
                // Pushed even while another sequence is open, which is how sequences nest.
                var startMessage = (StartSequence)message.Msg;
                var sequence = new InProgressSequence(startMessage.SequenceID, startMessage.Name, startMessage.Attributes);

                this.sequences.Push(sequence);

                if (this.logging)
                {
                    UnityEngine.Debug.Log("Starting Sequence: " + startMessage.Name);
                }
            }
            else if (inProgress != null)
            {
                inProgress.Add(new SequenceElement(message.Msg));
            }
            else
            {
                this.queue.Enqueue(new SequenceElement(message.Msg));
            }
        }

        public SequenceElement Dequeue()
        {
            // Queue.Dequeue throws on an empty queue, so check Count first.
            return this.queue.Dequeue();
        }
    }
}
