using System;

namespace solnerex.core.cheats
{
    /// <summary>
    /// Marks the constructor that builds a cheat's command from the typed arguments. Name and
    /// aliases are what the console matches, case-insensitively.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public class CheatCommandConstructorAttribute : Attribute
    {
        public string Name { get; private set; }
        public bool ClientOnly { get; private set; }
        public string[] Aliases { get; private set; }

        public CheatCommandConstructorAttribute(string name, bool clientOnly = false, params string[] aliases)
        {
            Name = name;
            ClientOnly = clientOnly;
            Aliases = aliases;
        }
    }
}
