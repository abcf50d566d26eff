/*
 * Abstract command that owns a list of child commands. Subclasses decide how to run them through
 * executeSequence. The sealed execute runs that coroutine step by step, then logs a warning naming
 * any child that never started. Attribute access is passed to an IHasAttributes object given
 * through SetAttributes. It is null until then, so SetAttributes must come before any attribute
 * read or enumeration. LogMessage and Logging render the command tree as indented text or as a
 * CommandLogging tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using solnerex.core.commands;
using solnerex.core.match.sequence;
using solnerex.core.attributes;

namespace solnerex.core.match.sequence.commands
{
    public abstract class SequenceCommand : Command, IHasAttributes
    {
        public readonly SequenceID ID;
        public readonly string Name;

        /// <summary>
        /// The child list as passed in, shared with subclasses and exposed through Sequence.
        /// </summary>
        protected readonly IList<Command> sequence;

        private IHasAttributes attributes;

        protected SequenceCommand(SequenceID id, string name, IList<Command> sequence)
        {
            this.ID = id;
            this.Name = name;
            this.sequence = sequence;
        }

        public IEnumerable<Command> Sequence
        {
            get { return sequence; }
        }

        #region IHasAttributes

        IEnumerator<IAttribute> IEnumerable<IAttribute>.GetEnumerator()
        {
            return attributes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return attributes.GetEnumerator();
        }

        public IAttribute GetAttribute(int key)
        {
            return attributes.GetAttribute(key);
        }

        public IAttribute<V> GetAttribute<V>(AttributeDefinition<V> definition)
        {
            return attributes.GetAttribute<V>(definition);
        }

        public void SetAttributes(IHasAttributes attributes)
        {
            this.attributes = attributes;
        }
        #endregion

        protected abstract IEnumerator executeSequence();

        /// <summary>
        /// Sealed so subclasses customize only executeSequence. Each value that coroutine yields is
        /// forwarded one at a time before the started-check runs.
        /// </summary>
        protected sealed override IEnumerator execute()
        {
            IEnumerator enumerator = executeSequence();
            while (enumerator.MoveNext())
            {
                yield return enumerator.Current;
            }

            // Two passes, one to count and one to fill an array of exactly that size. For example,
            // 5 children with 2 unstarted give an array of length 2 and a warning beginning "2
            // Child commands".
            int notStartCount = 0;
            foreach (Command command in this.sequence)
            {
                if (!command.Started)
                {
                    notStartCount++;
                }
            }

            if (notStartCount > 0)
            {
                var notStarted = new string[notStartCount];
                int idx = 0;
                foreach (Command command in this.sequence)
                {
                    if (!command.Started)
                    {
                        notStarted[idx++] = command.GetType().ToString();
                    }
                }

                // Argument {3} is the count, so it appears first in the text, ahead of the name
                // and list.
                Debug.LogWarningFormat(
                    "{3} Child commands have not begun executing in {0} sequence{1}{2}",
                    this.Name,
                    Environment.NewLine,
                    string.Join(Environment.NewLine, notStarted),
                    notStartCount);
            }
        }

        public string LogMessage()
        {
            var builder = new System.Text.StringBuilder();

            LogMessage(builder, 0);

            return builder.ToString();
        }

        /// <summary>
        /// Indents two spaces per depth level. Nested SequenceCommands recurse with depth + 1, and
        /// leaf commands are written one level deeper than this command's own line.
        /// </summary>
        public void LogMessage(System.Text.StringBuilder builder, int depth)
        {
            for (int i = 0; i < depth; i++)
            {
                builder.Append("  ");
            }

            builder.AppendLine(this.ToString());

            foreach (var command in this.sequence)
            {
                SequenceCommand sequence = command as SequenceCommand;
                if (sequence != null)
                {
                    sequence.LogMessage(builder, depth + 1);
                }
                else
                {
                    for (int i = 0; i < depth + 1; i++)
                    {
                        builder.Append("  ");
                    }

                    builder.AppendLine(command.ToString());
                }
            }
        }

        /// <summary>
        /// Builds a new tree on every read, recursing into nested SequenceCommands; leaf commands
        /// become nodes with empty child lists.
        /// </summary>
        public CommandLogging Logging
        {
            get
            {
                var logging = new CommandLogging
                {
                    Output = this.ToString(),
                    Children = new List<CommandLogging>(),
                };

                foreach (var command in this.sequence)
                {
                    if (command is SequenceCommand)
                    {
                        logging.Children.Add(((SequenceCommand)command).Logging);
                    }
                    else
                    {
                        logging.Children.Add(new CommandLogging
                        {
                            Output = command.ToString(),
                            Children = new List<CommandLogging>(),
                        });
                    }
                }

                return logging;
            }
        }
    }
}
