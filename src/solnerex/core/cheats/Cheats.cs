using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using solnerex.core.commands;
using UnityEngine;

namespace solnerex.core.cheats
{
    /// <summary>
    /// The cheat console's runner: "name arg1 arg2 ..." is matched against the cheat definitions
    /// (by name or alias, any case), its arguments are paired with the definition's arguments in
    /// order, and the command whose constructor carries that name is built and executed. The last
    /// argument takes the rest of the line.
    /// </summary>
    public class Cheats : MonoBehaviour
    {
        private Dictionary<string, CheatDefinition> definitions;
        private Dictionary<string, ConstructorInfo> constructors;

        public void RunCheat(string text)
        {
            if (definitions == null) load();
            var words = (text ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;

            string name = words[0].ToLowerInvariant();
            CheatDefinition definition;
            ConstructorInfo constructor;
            if (!definitions.TryGetValue(name, out definition) || !constructors.TryGetValue(definition.Name.ToLowerInvariant(), out constructor))
            {
                Debug.LogWarning("Unknown cheat: " + words[0]);
                return;
            }

            var args = new List<Tuple<CheatArgumentDefinition, string>>();
            for (int i = 0; i < definition.Arguments.Length; i++)
            {
                var argument = definition.Arguments[i];
                if (i + 1 >= words.Length)
                {
                    if (argument.Optional) continue;
                    Debug.LogWarning("Cheat " + definition.Name + " needs " + argument.Name);
                    return;
                }
                string value = i == definition.Arguments.Length - 1 ? string.Join(" ", words.Skip(i + 1)) : words[i + 1];
                args.Add(Tuple.Create(argument, value));
            }

            Finder.FindOrThrow<CommandExecutor>().Execute((Command)constructor.Invoke(new object[] { args }));
        }

        /// <summary>
        /// Reads every local definition source and every marked constructor. A name that two
        /// sources define keeps the fuller definition (the one with more arguments).
        /// </summary>
        private void load()
        {
            definitions = new Dictionary<string, CheatDefinition>();
            constructors = new Dictionary<string, ConstructorInfo>();
            foreach (var type in GetType().Assembly.GetTypes())
            {
                if (!type.IsAbstract && typeof(LocalCheatDefinitionSource).IsAssignableFrom(type))
                {
                    var source = (LocalCheatDefinitionSource)Activator.CreateInstance(type, true);
                    foreach (var definition in source.Definitions)
                        foreach (var key in definition.Aliases.Concat(new[] { definition.Name }))
                        {
                            CheatDefinition known;
                            if (!definitions.TryGetValue(key.ToLowerInvariant(), out known) || known.Arguments.Length < definition.Arguments.Length)
                                definitions[key.ToLowerInvariant()] = definition;
                        }
                }
                foreach (var constructor in type.GetConstructors())
                {
                    var marker = constructor.GetCustomAttribute<CheatCommandConstructorAttribute>();
                    if (marker == null) continue;
                    foreach (var key in marker.Aliases.Concat(new[] { marker.Name }))
                        constructors[key.ToLowerInvariant()] = constructor;
                }
            }
        }

        /// <summary>
        /// The game's reading of cheat arguments, set by the game at start.
        /// </summary>
        public ICheatParser CheatParser { get; set; }
    }
}
