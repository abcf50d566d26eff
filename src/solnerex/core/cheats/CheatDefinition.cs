namespace solnerex.core.cheats
{
    /// <summary>
    /// A cheat's name, its aliases, its arguments and its tags ("clientOnly" for cheats run here).
    /// </summary>
    public class CheatDefinition
    {
        public string Name { get; private set; }
        public string[] Aliases { get; private set; }
        public CheatArgumentDefinition[] Arguments { get; private set; }
        public string[] Tags { get; private set; }

        public CheatDefinition(string name, string[] aliases, CheatArgumentDefinition[] arguments, params string[] tags)
        {
            Name = name;
            Aliases = aliases;
            Arguments = arguments;
            Tags = tags;
        }
    }
}
