using System;
using System.Collections.Generic;
using System.Reflection;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.commands;

namespace solnerex.core.match.commands
{
    /// <summary>
    /// Turns server sequences into sequence commands: a sequence whose name a constructor marked
    /// with SequenceCommandConstructor claims is built by that constructor (ID, name, children); one constructor may claim several names.
    /// Subclasses decide what Create does with it and what Generic builds for unclaimed names.
    /// The games share one assembly, so where several constructors claim a name, the one whose
    /// namespace shares the longest start with the subclass's own is taken.
    /// </summary>
    public abstract class SequenceCommands : ISequenceToCommandFactory
    {
        private static Dictionary<string, List<ConstructorInfo>> constructors;

        SequenceCommand ISequenceToCommandFactory.Create(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence, bool isRoot)
        {
            return Create(id, name, attributes, sequence, isRoot);
        }

        SequenceCommand ISequenceToCommandFactory.Generic(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence)
        {
            return Generic(id, name, attributes, sequence);
        }

        protected abstract SequenceCommand Create(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence, bool isRoot);

        protected abstract SequenceCommand Generic(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence);

        /// <summary>
        /// The command built by the constructor registered for name, or null when none is.
        /// </summary>
        protected SequenceCommand GetCommand(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence)
        {
            List<ConstructorInfo> candidates;
            if (name == null || !Constructors.TryGetValue(name, out candidates))
                return null;
            ConstructorInfo constructor = candidates[0];
            int best = -1;
            foreach (ConstructorInfo candidate in candidates)
            {
                int shared = sharedStart(candidate.DeclaringType.Namespace ?? "", GetType().Namespace ?? "");
                if (shared > best)
                {
                    best = shared;
                    constructor = candidate;
                }
            }
            return (SequenceCommand)constructor.Invoke(new object[] { id, name, sequence });
        }

        private static int sharedStart(string a, string b)
        {
            int i = 0;
            while (i < a.Length && i < b.Length && a[i] == b[i])
                ++i;
            return i;
        }

        private static Dictionary<string, List<ConstructorInfo>> Constructors
        {
            get
            {
                if (constructors == null)
                {
                    var found = new Dictionary<string, List<ConstructorInfo>>();
                    foreach (Type type in typeof(SequenceCommands).Assembly.GetTypes())
                    {
                        if (type.IsAbstract || !typeof(SequenceCommand).IsAssignableFrom(type))
                            continue;
                        foreach (ConstructorInfo constructor in type.GetConstructors())
                        {
                            foreach (SequenceCommandConstructorAttribute marker in Attribute.GetCustomAttributes(constructor, typeof(SequenceCommandConstructorAttribute)))
                            {
                                if (!found.ContainsKey(marker.Name))
                                    found[marker.Name] = new List<ConstructorInfo>();
                                found[marker.Name].Add(constructor);
                            }
                        }
                    }
                    constructors = found;
                }
                return constructors;
            }
        }
    }
}
