/*
 * Feeds each game message to a SequenceParser, turns each element the parser completes into a
 * command through the factory, and queues those commands on the shared command queue in the
 * parser's order. Commands the blockage judges to be blockers are remembered, unless their message
 * is of a non-blocking type. Blocking prunes the completed ones and stays true while any remain,
 * which is how Delorean holds back the next message.
 */
using System;
using System.Collections.Generic;

using solnerex.core.commands;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.messages;

namespace solnerex.core.match.delorean
{
    /// <summary>
    /// Parses incoming messages into sequences and queues each finished one's command, in order, on
    /// the match command queue. It blocks while a blocker's command has not completed; messages of
    /// the non-blocking types never block.
    /// </summary>
    public class SequenceQueue : IDeloreanExecutionQueue
    {
        private readonly SequenceCommandFactory factory;
        private readonly CommandQueue commandQueue;
        private readonly ISequenceBlockage blockage;
        private readonly Type[] nonBlockingTypes;
        private readonly SequenceParser parser = new SequenceParser();
        /// <summary>
        /// Commands that are still counted as blocking; entries leave the list only in Blocking,
        /// once they have completed.
        /// </summary>
        private readonly List<Command> blockers = new List<Command>();

        public SequenceQueue(SequenceCommandFactory factory, CommandQueue commandQueue, ISequenceBlockage blockage, Type[] nonBlockingTypes)
        {
            this.factory = factory;
            this.commandQueue = commandQueue;
            this.blockage = blockage;
            this.nonBlockingTypes = nonBlockingTypes;
        }

        public bool Blocking
        {
            get
            {
                // Completed commands are removed only when Blocking is polled, so the list can
                // hold finished commands between polls.
                blockers.RemoveAll(command => command.Completed);
                return blockers.Count > 0;
            }
        }

        public void Enqueue(IGameMessage message)
        {
            ErrorInfo error;
            Enqueue(message, out error);
            if (error.Exception != null)
                throw error.Exception;
        }

        /// <summary>
        /// A message outside any sequence is parsed as a top-level one.
        /// </summary>
        public void Enqueue(IGameMessage message, out ErrorInfo error)
        {
            // A bare message is wrapped so that the parser only ever receives SequenceMessage.
            var sequenceMessage = message as SequenceMessage ?? new SequenceMessage(new SequenceID(Guid.Empty), message);
            parser.Enqueue(sequenceMessage, out error);
            // After a parse error, no element is taken out of the parser on this call.
            if (error.Exception != null)
                return;
            // Drains every element the parser has completed so far; a message may complete none.
            while (parser.Count > 0)
            {
                SequenceElement element = parser.Dequeue();
                Command command = factory.Create(element);
                // Elements the factory builds no command for are dropped, so they are never queued
                // and never block.
                if (command == null)
                    continue;
                commandQueue.Enqueue(command);
                if (blockage.IsBlocker(element) && !isNonBlocking(element))
                    blockers.Add(command);
            }
        }

        private bool isNonBlocking(SequenceElement element)
        {
            // A sequence blocks whenever the blockage says so; the non-blocking type list applies
            // to single messages only.
            if (element.IsSequence)
                return false;
            Type type = element.AsMessage.GetType();
            foreach (Type nonBlocking in nonBlockingTypes)
            {
                // IsAssignableFrom also matches subclasses and implementers of a listed type.
                if (nonBlocking.IsAssignableFrom(type))
                    return true;
            }
            return false;
        }
    }
}
