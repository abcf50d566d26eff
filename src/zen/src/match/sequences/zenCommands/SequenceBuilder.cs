/*
 * Holds an editable list of commands that can be prefixed, suffixed or wrapped before Execute runs
 * them one after another. A copy of the starting list stays available for type lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.commands;
using UnityEngine;

namespace zen.src.match.sequences.zenCommands
{
    public class SequenceBuilder : IEnumerable<Command>
    {
        /// <summary>
        /// Never changed after construction, so First still finds the starting commands after they
        /// have been wrapped.
        /// </summary>
        private List<Command> originalSequence = new List<Command>();
        private List<Command> sequence = new List<Command>();
        public SequenceBuilder(IEnumerable<Command> sequence)
        {
            this.sequence.AddRange(sequence);
            originalSequence.AddRange(sequence);
        }
        
        public IEnumerator<Command> GetEnumerator()
        {
            return sequence.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return sequence.GetEnumerator();
        }

        /// <summary>
        /// The list is read only when execution reaches this method, so it runs whatever the list
        /// holds after all edits.
        /// </summary>
        private IEnumerator runInSeries()
        {
            foreach (Command command in sequence)
            {
                yield return command;
            }
        }

        public Coroutine Execute()
        {
            return CommandUtil.Execute(runInSeries());
        }

        public T First<T>() where T : Command
        {
            foreach (Command command in originalSequence)
            {
                T t = command as T;
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }

        public SequenceBuilder Prepend(IEnumerator command)
        {
            sequence.Insert(0, command.AsCommand());
            return this;
        }

        public SequenceBuilder Append(IEnumerator command)
        {
            sequence.Add(command.AsCommand());
            return this;
        }

        public SequenceBuilder WrapEverything(Func<IEnumerable<Command>, IEnumerator> wrapperBuilder)
        {
            // Replaces the whole list with one wrapping command, so later Prepend and Append calls
            // land outside the wrapper.
            sequence = new List<Command>{wrapperBuilder(sequence).AsCommand()};
            return this;
        }
    }
}
