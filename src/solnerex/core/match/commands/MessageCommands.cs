/*
 * Builds the command for a server message by reflection. On first use, Constructors scans this
 * assembly once for concrete Command types with marked public constructors and caches them in a
 * static map keyed by parameter type. Create then walks the message's type up its base types and
 * invokes the first constructor it finds, passing the message.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using solnerex.core.commands;
using solnerex.core.match.sequence.commands;

namespace solnerex.core.match.commands
{
    /// <summary>
    /// Turns a server message into the command whose constructor, marked with
    /// MessageCommandConstructor, takes that message's type (or the nearest base type that one
    /// takes). Messages the ignore test accepts, and messages no constructor takes, give null.
    /// </summary>
    public class MessageCommands : IMessageToCommandFactory
    {
        private static Dictionary<Type, ConstructorInfo> constructors;

        /// <summary>
        /// This test runs before any lookup, so a message it accepts gets no command even when a
        /// constructor takes it.
        /// </summary>
        private readonly Func<object, bool> ignore;

        public MessageCommands(Func<object, bool> ignore)
        {
            this.ignore = ignore;
        }

        public Command Create(object message)
        {
            if (message == null || ignore(message))
                return null;
            // The walk goes from the exact type up to object, so a constructor taking a base class
            // also serves its subclasses. For example, if C derives from B and only B is
            // registered, C misses and B's constructor is invoked.
            for (Type type = message.GetType(); type != null; type = type.BaseType)
            {
                ConstructorInfo constructor;
                if (Constructors.TryGetValue(type, out constructor))
                    return (Command)constructor.Invoke(new[] { message });
            }
            return null;
        }

        private static Dictionary<Type, ConstructorInfo> Constructors
        {
            get
            {
                // The map is filled once and kept in a static field; it is built in a local and
                // only assigned when the scan is complete.
                if (constructors == null)
                {
                    var found = new Dictionary<Type, ConstructorInfo>();
                    foreach (Type type in typeof(MessageCommands).Assembly.GetTypes())
                    {
                        if (type.IsAbstract || !typeof(Command).IsAssignableFrom(type))
                            continue;
                        foreach (ConstructorInfo constructor in type.GetConstructors())
                        {
                            var marker = (MessageCommandConstructorAttribute)Attribute.GetCustomAttribute(constructor, typeof(MessageCommandConstructorAttribute));
                            if (marker == null)
                                continue;
                            ParameterInfo[] parameters = constructor.GetParameters();
                            // Marked constructors without exactly one parameter are skipped.
                            // Without IsOverride, the first constructor found for a type keeps it.
                            // An override replaces it whatever the scan order, but if two
                            // overrides name one type, the later one found wins.
                            if (parameters.Length == 1 && (marker.IsOverride || !found.ContainsKey(parameters[0].ParameterType)))
                                found[parameters[0].ParameterType] = constructor;
                        }
                    }
                    constructors = found;
                }
                return constructors;
            }
        }
    }
}
